/*
 * Opens a wardrobe from an inner button: Button_On swaps the off image for the on image, and only
 * after that does Use_Buttom report success step 0, once, guarded by m_isOpen.
 */
using COMMON;
using UnityEngine;

/// <summary>
/// S2_Popup_2. 옷장
/// </summary>
public class S2_Popup_2 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_OffButton;       //옷장 내부의 버튼이미지
	[SerializeField]
	private GameObject m_OnButton;        //옷장 내부의 버튼이미지

	private bool m_isOpen;

	public void Use_Buttom()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_WardrobeOpen);
		if (m_OnButton.activeSelf && !m_isOpen)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
			m_SuccessFunc(0);
			m_isOpen = true;
		}
	}

	public void Button_On()
	{
		m_OffButton.SetActive(false);
		m_OnButton.SetActive(true);
	}
}
