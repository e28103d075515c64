/*
 * Each touch with "s2_hark" in use moves the hay one stage forward, from m_Hay_1 to m_Hay_2 to
 * m_Hay_3. The touch after the third stage hides the hay, opens m_Popup_Spike, clears hint 4 and
 * disables this object's collider.
 */
using UnityEngine;

public class S12_Hay : Obj_ExistHidedItem
{
	[SerializeField] private GameObject m_Hay_1;
	[SerializeField] private GameObject m_Hay_2;
	[SerializeField] private GameObject m_Hay_3;

	[SerializeField] private GameObject m_Popup_Spike;

	protected override bool IsCanFind()
	{
		if (Inventory.Shared.IsUsingItem ("s2_hark")) 
		{
			SoundManager.GetInstance ().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);

			// The item is not removed from the inventory, so it stays in use for every stage.
			TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), false);

			if (m_Hay_1.activeSelf)
			{
				m_Hay_1.SetActive (false);
				m_Hay_2.SetActive (true);
			}
			else if (m_Hay_2.activeSelf)
			{
				m_Hay_2.SetActive (false);
				m_Hay_3.SetActive (true);
			}
			else if (m_Hay_3.activeSelf)
			{
				m_Hay_3.SetActive (false);
				m_Popup_Spike.SetActive (true);

				Hint_Controller.GetInstance ().Set_HintClear (4);

				GetComponent<Collider2D> ().enabled = false;
			}
		}
		return true;
	}

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }
}
