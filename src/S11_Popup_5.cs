/*
 * A bowl whose stage lives in which objects are active. The egg shows p_1 (step 0). The whisk
 * swaps p_1 for p_2 (step 1). Fish_2 swaps p_2 for p_3 and shows the fish (step 2). The next touch
 * gives fish_3, hides the fish and clears hint 1 (step 3).
 */
using COMMON;
using UnityEngine;

public class S11_Popup_5 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_bowl_1_p_1;

	[SerializeField]
	private GameObject m_bowl_1_p_2;

	[SerializeField]
	private GameObject m_bowl_1_p_3;

	[SerializeField]
	private GameObject m_Fish;

	public void Use_Bowl()
	{
		if (!m_bowl_1_p_1.activeSelf)
		{
			if (Inventory.Shared.IsUsingItem("s1_egg"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				Inventory.Shared.RemoveUsingItem();
				m_bowl_1_p_1.SetActive(true);
				m_SuccessFunc(0);
			}
			// After the egg is placed in this same call, p_2 is still hidden, so nothing here
			// fires until p_1 has been swapped out.
			if (!m_Fish.activeSelf)
			{
				if (m_bowl_1_p_2.activeSelf && Inventory.Shared.IsUsingItem("s1_fish_2"))
				{
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);
					TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
					Inventory.Shared.RemoveUsingItem();
					m_bowl_1_p_2.SetActive(false);
					m_bowl_1_p_3.SetActive(true);
					m_Fish.SetActive(true);
					m_SuccessFunc(2);
				}
			}
			else
			{
				Hint_Controller.GetInstance().Set_HintClear(1);
				UI_GetItem.GetInstance().Set_Get_Item("s1_fish_3");
				m_Fish.SetActive(false);
				m_SuccessFunc(3);
			}
		}
		else if (!m_bowl_1_p_2.activeSelf && Inventory.Shared.IsUsingItem("s1_whisk"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			m_bowl_1_p_1.SetActive(false);
			m_bowl_1_p_2.SetActive(true);
			m_SuccessFunc(1);
		}
	}
}
