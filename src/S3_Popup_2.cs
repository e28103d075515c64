/*
 * Lets the held gear item be placed into this popup, reporting success index 0, while picking the
 * shown gear up again reports success index 1.
 */
using COMMON;
using UnityEngine;

public class S3_Popup_2 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_ItemGear;

	public void Set_Gear()
	{
		if (Inventory.Shared.IsUsingItem("s3_gear"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Pliers);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			this.m_ItemGear.SetActive(true);
			this.m_ItemGear.SendMessage("Reset_Item");
			this.m_SuccessFunc(0);
		}
	}

	public void Get_Gear()
	{
		this.m_SuccessFunc(1);
	}
}
