/*
 * A panel puzzle. Six Hey objects are hidden one per touch. The third touch turns on the egg
 * collider and reports step 0; the sixth turns on every screw collider, turns off this collider
 * and reports step 2. Each screw is removed with the coin item, and once no screw object is active
 * the panel collider turns on. Open_Panel removes the panel, reports step 3, clears hint 6 and
 * shows the secret item only when no saved flag exists.
 */
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S11_Popup_2 : UI_Popup_Base
{
	[SerializeField]
	private List<GameObject> m_Hey = new List<GameObject>();

	/// <summary>
	/// How many Hey objects have been hidden. It indexes m_Hey, which therefore needs at least six
	/// entries.
	/// </summary>
	private int m_HeyIndex;

	[SerializeField]
	private List<Collider2D> m_ScrewList = new List<Collider2D>();

	[SerializeField]
	private Collider2D m_EggCollider;

	[SerializeField]
	private Collider2D m_PanelCollider;

	[SerializeField]
	private GameObject m_Item;

	public void Touch_Hey()
	{
		// Touches count only while the egg object is active and its collider is off. Once the
		// third touch turns that collider on, touches are rejected until the collider is off
		// again.
		if (m_HeyIndex < 6 && m_EggCollider.gameObject.activeSelf && !m_EggCollider.enabled)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
			m_Hey[m_HeyIndex].SetActive(false);
			m_HeyIndex++;
			// Example: the third touch moves the index from 2 to 3 and reports step 0.
			if (m_HeyIndex == 3)
			{
				m_SuccessFunc(0);
				m_EggCollider.enabled = true;
			}
			else if (m_HeyIndex == 6)
			{
				for (int i = 0; i < m_ScrewList.Count; i++)
				{
					m_ScrewList[i].enabled = true;
				}
				GetComponent<Collider2D>().enabled = false;
				m_SuccessFunc(2);
			}
		}
	}

	public void UnLock_Screw_1()
	{
		// The coin is not removed from the inventory, so one coin serves all four screws.
		if (m_ScrewList[0].gameObject.activeSelf && Inventory.Shared.IsUsingItem("s1_coin"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			m_ScrewList[0].gameObject.SetActive(false);
			Set_Enable_PanelCollider();
		}
	}

	public void UnLock_Screw_2()
	{
		if (m_ScrewList[1].gameObject.activeSelf && Inventory.Shared.IsUsingItem("s1_coin"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			m_ScrewList[1].gameObject.SetActive(false);
			Set_Enable_PanelCollider();
		}
	}

	public void UnLock_Screw_3()
	{
		if (m_ScrewList[2].gameObject.activeSelf && Inventory.Shared.IsUsingItem("s1_coin"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			m_ScrewList[2].gameObject.SetActive(false);
			Set_Enable_PanelCollider();
		}
	}

	public void UnLock_Screw_4()
	{
		if (m_ScrewList[3].gameObject.activeSelf && Inventory.Shared.IsUsingItem("s1_coin"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			m_ScrewList[3].gameObject.SetActive(false);
			Set_Enable_PanelCollider();
		}
	}

	/// <summary>
	/// Scans every screw. The panel opens up only when the last screw object is hidden.
	/// </summary>
	private void Set_Enable_PanelCollider()
	{
		bool screwLeft = false;
		for (int i = 0; i < m_ScrewList.Count; i++)
		{
			if (m_ScrewList[i].gameObject.activeSelf)
			{
				screwLeft = true;
			}
		}
		if (screwLeft)
		{
			return;
		}
		m_PanelCollider.enabled = true;
	}

	public void Open_Panel()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_Off);
		m_PanelCollider.gameObject.SetActive(false);
		m_PanelCollider.enabled = false;
		m_SuccessFunc(3);
		Hint_Controller.GetInstance().Set_HintClear(6);
		// A null result means the flag was never saved, and only then is the item shown.
		if (DataManager.Shard.Load_Data("Chapter_2_Stage_1_GetSecretItem") == null)
		{
			m_Item.SetActive(true);
		}
		else
		{
			m_Item.SetActive(false);
		}
	}

	public void Get_EggItem()
	{
		m_SuccessFunc(1);
	}

	public void Get_SecretItem()
	{
		m_SuccessFunc(4);
	}
}
