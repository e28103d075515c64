/*
 * Runs a panel held by four screws. Each UnLock_Screw handler removes its screw only while that
 * screw is shown and the s4_driver_1 item is in use. After each removal, Set_Enable_PanelCollider
 * scans the list, and once no screw is active it reports success code 0 and enables the panel
 * collider. Open_Panel then hides the panel, reports code 1 and shows the bulb and lightning.
 * Damage reports code 2 when the glove is in use and otherwise shows a damage effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class S4_Popup_1 : UI_Popup_Base
{

	#region 변수들

	public Collider2D m_PanelCollider;
	public GameObject m_Bulb;
	public GameObject m_SpineLightning;
	/// <summary>
	/// Must hold at least four entries, since the handlers index 0 to 3 directly.
	/// </summary>
	public List<GameObject> m_ScrewList = new List<GameObject>();

	#endregion

	public void UnLock_Screw_1()
	{
		if (m_ScrewList [0].activeSelf == true) {
			if (Inventory.Shared.IsUsingItem ("s4_driver_1")) {
				/* 사운드 */
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				m_ScrewList [0].SetActive (false);
				Set_Enable_PanelCollider ();
			}
		}
	}

	public void UnLock_Screw_2()
	{
		if (m_ScrewList [1].activeSelf == true) {
			if (Inventory.Shared.IsUsingItem ("s4_driver_1")) {
				/* 사운드 */
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				m_ScrewList [1].SetActive (false);
				Set_Enable_PanelCollider ();
			}
		}
	}

	public void UnLock_Screw_3()
	{
		if (m_ScrewList [2].activeSelf == true) {
			if (Inventory.Shared.IsUsingItem ("s4_driver_1")) {
				/* 사운드 */
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				m_ScrewList [2].SetActive (false);
				Set_Enable_PanelCollider ();
			}
		}
	}

	public void UnLock_Screw_4()
	{
		if (m_ScrewList [3].activeSelf == true) {
			if (Inventory.Shared.IsUsingItem ("s4_driver_1")) {
				/* 사운드 */
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				m_ScrewList [3].SetActive (false);
				Set_Enable_PanelCollider ();
			}
		}
	}

	private void Set_Enable_PanelCollider()
	{
		bool isScrewCheck = false;

		// 나사들이 잠겨있는 체크
		for (int i = 0; i < m_ScrewList.Count; i++)
		{
			// Any single active screw keeps the panel locked.
			if (m_ScrewList [i].activeSelf == true)
				isScrewCheck = true;
		}

		// 잠겨있는 나사들이 없으면
		if (isScrewCheck == false)
		{
			// 패널을 열어준다.
			m_SuccessFunc.Invoke (0);
			m_PanelCollider.enabled = true;
		}
	}

	public void Open_Panel() {
		/* 사운드 */
		SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_TV_On);

		m_PanelCollider.gameObject.SetActive (false);
		m_PanelCollider.enabled = false;
		m_SuccessFunc.Invoke (1);

		m_Bulb.SetActive (true);
		m_SpineLightning.SetActive (true);
	}

	public void Damage()
	{
		// 장갑을 꼈을때
		if (Inventory.Shared.IsUsingItem ("s4_glove")) {
			m_SuccessFunc.Invoke (2);
		} 
		else {
			// Skipped while a damage effect is already showing, so repeated touches do not stack
			// it.
			if (DamageController.IsDamage == false)
				DamageController.GetInstance ().Show_DamageType_1 (1, DamageEnd);
		}
	}

	private void DamageEnd()
	{
	}
}
