/*
 * Drives a cover-and-switch sequence through the inherited m_SuccessFunc. Step 0 is the axe use, 1
 * opens the first cover once the broken lock is showing, and 2 is the wire. Step 3 comes when both
 * screws are removed with s4_driver_3 and the third cover becomes clickable, and step 4 opens it
 * to show the switch. Steps 5 and 6 are reported on every switch toggle.
 */
using System.Collections.Generic;
using UnityEngine;

public class S4_Popup_5 : UI_Popup_Base {
	[SerializeField] private GameObject m_LockBrokenObj;

	[SerializeField] private UI2DSprite m_Cover_1;
	private Collider2D m_Cover_1_Collider;
	[SerializeField] private GameObject m_Cover_2;
	[SerializeField] private Collider2D m_Cover_3;

	[SerializeField] private GameObject m_Switch_On;
	[SerializeField] private GameObject m_Switch_Off;


	public List<GameObject> m_ScrewList = new List<GameObject>();

	private void Start() {
		// Cached here because Open_Cover_1 disables this collider along with the sprite.
		m_Cover_1_Collider = m_Cover_1.gameObject.GetComponent<Collider2D>();
	}

	/// <summary>
	/// Only records the hint and reports step 0. Nothing in this class activates m_LockBrokenObj,
	/// which Open_Cover_1 waits on.
	/// </summary>
	public void Broken_Lock() {
		if (Inventory.Shared.IsUsingItem("s4_axe")) {
			Hint_Controller.GetInstance().Set_HintClear(5);
			m_SuccessFunc(0);
		}
	}

	public void Open_Cover_1() {
		if (m_LockBrokenObj.activeSelf) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);
			m_LockBrokenObj.transform.parent.gameObject.SetActive(false);
			m_Cover_1.enabled = false;
			m_Cover_1_Collider.enabled = false;
			m_Cover_2.SetActive(true);
			// Cover 3 becomes visible here, but its collider stays as it was until
			// Set_Enable_Cover_3_Collider enables it.
			m_Cover_3.gameObject.SetActive(true);
			m_SuccessFunc(1);
		}
	}

	public void Get_Wire() {
		m_SuccessFunc(2);
	}

	public void UnLock_Screw_1() {
		if (m_ScrewList[0].activeSelf && Inventory.Shared.IsUsingItem("s4_driver_3")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			m_ScrewList[0].SetActive(false);
			Set_Enable_Cover_3_Collider();
		}
	}

	public void UnLock_Screw_2() {
		if (m_ScrewList[1].activeSelf && Inventory.Shared.IsUsingItem("s4_driver_3")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			m_ScrewList[1].SetActive(false);
			Set_Enable_Cover_3_Collider();
		}
	}

	private void Set_Enable_Cover_3_Collider() {
		bool _isPop = false;
		// Every entry in m_ScrewList is checked, so step 3 is reported only after the last screw
		// is removed.
		for (int i = 0; i < m_ScrewList.Count; i++) {
			if (m_ScrewList[i].activeSelf) {
				_isPop = true;
			}
		}

		if (!_isPop) {
			m_Cover_3.enabled = true;
			m_SuccessFunc(3);
		}
	}

	public void Open_Cover_3() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);
		m_Cover_3.gameObject.SetActive(false);
		m_Cover_3.enabled = false;
		m_Switch_On.SetActive(true);

		m_SuccessFunc(4);
	}

	public void Set_Switch_Off() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
		m_Switch_On.SetActive(false);
		m_Switch_Off.SetActive(true);

		m_SuccessFunc(5);
	}

	public void Set_Switch_On() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
		m_Switch_On.SetActive(true);
		m_Switch_Off.SetActive(false);

		m_SuccessFunc(6);
	}
}
