/*
 * Using the s8_bead item here consumes it, shows the bead, swaps the closed cover for the open one
 * and clears hint 9. IsCanFind returns true on every path, and Find does nothing more with the
 * result.
 */
using UnityEngine;
using COMMON;

public class S18_BlueRobot : Obj_ExistHidedItem
{
	[SerializeField] GameObject m_bead;
	[SerializeField] GameObject m_CoverClose;
	[SerializeField] GameObject m_CoverOpen;

	protected override bool IsCanFind()
	{
		if(Inventory.Shared.IsUsingItem("s8_bead"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();

			m_bead.SetActive(true);

			m_CoverClose.SetActive(false);
			m_CoverOpen.SetActive(true);

			Hint_Controller.GetInstance().Set_HintClear(9);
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
