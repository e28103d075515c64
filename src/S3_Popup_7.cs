/*
 * Touching with the hidden pendant item reveals the key and reports success 0. Once the key is
 * active, the activeSelf check makes later touches do nothing.
 */
using COMMON;
using UnityEngine;

public class S3_Popup_7 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Key;

	public void Use_SecretKey()
	{
		if (!this.m_Key.activeSelf && Inventory.Shared.IsUsingItem("c1_hidden_pandent"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_38_s50);
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_40_s237);
			this.m_Key.SetActive(true);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			this.m_SuccessFunc(0);
		}
	}
}
