/*
 * A bowl where fish_3 is consumed to show the fish (step 0) and the next touch takes fish_4 back
 * (step 1).
 */
using COMMON;
using UnityEngine;

public class S11_Popup_6 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Fish;

	public void Use_Bowl()
	{
		if (!m_Fish.activeSelf)
		{
			if (Inventory.Shared.IsUsingItem("s1_fish_3"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				Inventory.Shared.RemoveUsingItem();
				m_Fish.SetActive(true);
				m_SuccessFunc(0);
			}
		}
		else
		{
			// Collecting needs no held item; any touch while the fish shows grants it.
			UI_GetItem.GetInstance().Set_Get_Item("s1_fish_4");
			m_Fish.SetActive(false);
			m_SuccessFunc(1);
		}
	}
}
