/*
 * Runs a panel held by four screws. Touching a screw while the s8_driver item is in use hides it.
 * Once every screw is hidden, the cover collider is enabled so Set_CoverClose can open the cover
 * and report step 0. Separately, using the s8_nipper item on the wire consumes it, swaps the wire
 * objects, reports step 1 and clears hint 2.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S18_Popup_1 : UI_Popup_Base
{
	[SerializeField] Collider2D			m_CoverCollider;
	[SerializeField] GameObject			m_CoverOpen;

	[SerializeField] GameObject			m_Wire_1;
	[SerializeField] GameObject			m_Wire_2;

	[SerializeField] List<GameObject>	m_ScrewList = new List<GameObject>();

	// 스크류 드라이버 사용
	private void Use_Screw(int _index)
	{
		// The driver is not removed from the inventory here, so it stays in use for all four
		// screws.
		if(Inventory.Shared.IsUsingItem("s8_driver"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			m_ScrewList[_index].SetActive(false);
			ScrewCheck();
		}
	}
	public void Use_Screw_1()
	{
		Use_Screw(0);
	}
	public void Use_Screw_2()
	{
		Use_Screw(1);
	}
	public void Use_Screw_3()
	{
		Use_Screw(2);
	}
	public void Use_Screw_4()
	{
		Use_Screw(3);
	}

	private void ScrewCheck()
	{
		bool _IsScrewZero = true;
		// Any screw still showing keeps the cover collider disabled.
		for(int i = 0; i < m_ScrewList.Count; ++i)
		{
			if(m_ScrewList[i].activeSelf)
			{
				_IsScrewZero = false;
				break;
			}
		}

		if(_IsScrewZero)
		{
			m_CoverCollider.enabled = true;
		}
	}

	public void Set_CoverClose()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

		m_CoverCollider.gameObject.SetActive(false);
		m_CoverOpen.SetActive(true);

		m_SuccessFunc(0);
	}

	// 전선줄 사용(뚫기)
	public void Use_Wire_1()
	{
		if(Inventory.Shared.IsUsingItem("s8_nipper"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();

			m_SuccessFunc(1);

			m_Wire_1.SetActive(false);
			m_Wire_2.SetActive(true);

			Hint_Controller.GetInstance().Set_HintClear(2);
		}
	}
	
}
