/*
 * Using the s8_hoover item plays the hoover's ani_2 Spine animation while
 * Common.Shared.m_isPopupAni blocks other input. HooverEnd runs 2.333 seconds later, grants the
 * s8_coin item, releases the lock and clears hint 3.
 */
using UnityEngine;
using COMMON;

public class S18_Popup_2 : UI_Popup_Base
{
	[SerializeField] Spine.Unity.SkeletonAnimation m_Spin_Hoover;

	public void Use_Hoover()
	{
		if(Inventory.Shared.IsUsingItem("s8_hoover"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();

			Common.Shared.m_isPopupAni = true;
			m_Spin_Hoover.state.SetAnimation(0, "ani_2", false);
			// Invoke calls the method by name, so this string must match HooverEnd.
			Invoke("HooverEnd", 2.333f);
		}
	}

	private void HooverEnd()
	{
		UI_GetItem.GetInstance().Set_Get_Item("s8_coin");

		Common.Shared.m_isPopupAni = false;

		Hint_Controller.GetInstance().Set_HintClear(3);
	}
}
