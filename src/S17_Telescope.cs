/*
 * Lets the player mount a telescope on a scene object and take it back. While no telescope is
 * shown, using s7_telescope_1 just shows it. Using s7_telescope_2 also shows the lens and disables
 * this collider, so the object can't be touched again. Touching a shown telescope gives
 * s7_telescope_1 back and hides it. IsCanFind returns true on every path, and Find does nothing
 * more.
 */
using UnityEngine;
using COMMON;

public class S17_Telescope : Obj_ExistHidedItem
{
	[SerializeField] GameObject m_Telescope;
	[SerializeField] GameObject m_Lens;

	protected override bool IsCanFind()
	{
		if(!m_Telescope.activeSelf)
		{
			if(Inventory.Shared.IsUsingItem("s7_telescope_1"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				Inventory.Shared.RemoveUsingItem();

				m_Telescope.SetActive(true);
			}
			else if(Inventory.Shared.IsUsingItem("s7_telescope_2"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				Inventory.Shared.RemoveUsingItem();

				m_Telescope.SetActive(true);

				m_Lens.SetActive(true);
				GetComponent<Collider2D>().enabled = false;
			}
		}
		else
		{
			// This hands back s7_telescope_1 even if the telescope was shown by another path.
			UI_GetItem.GetInstance().Set_Get_Item("s7_telescope_1");

			m_Telescope.SetActive(false);
		}

		return true;
	}

	// 실제로 찾는 동작
	public override void Find()
	{
		if(IsCanFind())
		{
		}
	}
}
