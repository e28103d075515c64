/*
 * Unlocks a passage when the hidden card item is used: it reports success step 0 and swaps the red
 * light for the green one, and the green light's state keeps it from firing twice.
 */
using COMMON;
using UnityEngine;

/// <summary>
/// S2_Popup_1. 지하실 지하로 내려가는 통로
/// </summary>
public class S2_Popup_1 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_RedLight;
	[SerializeField]
	private GameObject m_GreenLight;

	/// <summary>
	/// 히든카드 사용
	/// </summary>
	public void Use_SecretKey()
	{
		if (m_GreenLight.activeSelf == false &&
				Inventory.Shared.IsUsingItem("c1_hidden_card"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			m_SuccessFunc(0);
			m_RedLight.SetActive(false);
			m_GreenLight.SetActive(true);
		}
	}
}
