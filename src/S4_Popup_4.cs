/*
 * Removes four screws with the s4_driver_2 item, then opens a panel to reveal a pendant. Each
 * stage is reported through the inherited m_SuccessFunc: step 0 when the last screw is gone and
 * the panel collider is enabled, step 1 when the panel opens, step 2 when the pendant is taken.
 */
using System.Collections.Generic;
using UnityEngine;

public class S4_Popup_4 : UI_Popup_Base {
	public Collider2D m_PanelCollider;
	public GameObject m_Pendant_B;

	public List<GameObject> m_ScrewList = new List<GameObject>();

	public void UnLock_Screw_1() {
		// The driver is not removed from the inventory. The activeSelf guard stops a screw from
		// being undone twice, so step 0 is reported once. UnLock_Screw_2..4 repeat this for their
		// own screws.
		if (m_ScrewList[0].activeSelf && Inventory.Shared.IsUsingItem("s4_driver_2")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			m_ScrewList[0].SetActive(false);
			Set_Enable_PanelCollider();
		}
	}

	public void UnLock_Screw_2() {
		if (m_ScrewList[1].activeSelf && Inventory.Shared.IsUsingItem("s4_driver_2")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			m_ScrewList[1].SetActive(false);
			Set_Enable_PanelCollider();
		}
	}

	public void UnLock_Screw_3() {
		if (m_ScrewList[2].activeSelf && Inventory.Shared.IsUsingItem("s4_driver_2")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			m_ScrewList[2].SetActive(false);
			Set_Enable_PanelCollider();
		}
	}

	public void UnLock_Screw_4() {
		if (m_ScrewList[3].activeSelf && Inventory.Shared.IsUsingItem("s4_driver_2")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			m_ScrewList[3].SetActive(false);
			Set_Enable_PanelCollider();
		}
	}

	private void Set_Enable_PanelCollider() {
		bool _isPop = false;
		// Every entry in m_ScrewList is checked, so the panel stays locked while any screw is
		// still active.
		for (int i = 0; i < m_ScrewList.Count; i++) {
			if (m_ScrewList[i].activeSelf) {
				_isPop = true;
			}
		}

		if (!_isPop) {
			m_SuccessFunc(0);
			m_PanelCollider.enabled = true;
		}
	}

	public void Open_Panel() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
		m_PanelCollider.gameObject.SetActive(false);
		m_PanelCollider.enabled = false;
		m_SuccessFunc(1);
		m_Pendant_B.SetActive(true);
	}

	public void Get_Pendant() {
		Hint_Controller.GetInstance().Set_HintClear(3);
		m_SuccessFunc(2);
	}
}
