/*
 * When the s7_torch_2 item is in use on touch, the item is consumed, the soot object appears and
 * step 0 is reported through m_SuccessFunc.
 */
using UnityEngine;
using COMMON;

public class S17_Popup_5 : UI_Popup_Base
{
	[SerializeField] GameObject m_Soot;

	public void Use_Item()
	{
		if(Inventory.Shared.IsUsingItem("s7_torch_2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_29_s19);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
	
			m_Soot.SetActive(true);
	
			m_SuccessFunc(0);
		}
	}
}
