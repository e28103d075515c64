/*
 * The same two-state bowl with ani_4_2 and ani_4_3. Fish_4 is consumed for step 0, and the net
 * yields fish_5, clears hint 2 and reports step 1. A wrong item causes damage.
 */
using System;
using COMMON;
using Spine.Unity;
using UnityEngine;

public class S11_Popup_4 : UI_Popup_Base
{
	[SerializeField]
	private SkeletonAnimation m_SkeletonAnimation;

	/// <summary>
	/// If the animation is in any state other than ani_4_2 or ani_4_3, the touch is ignored.
	/// </summary>
	public void Use_Bowl()
	{
		if (m_SkeletonAnimation.AnimationName.Equals("ani_4_2"))
		{
			if (Inventory.Shared.IsUsingItem("s1_fish_4"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_WardrobeOpen);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				Inventory.Shared.RemoveUsingItem();
				m_SkeletonAnimation.AnimationName = "ani_4_3";
				m_SuccessFunc(0);
			}
			else
			{
				Select_Damage();
			}
		}
		else if (m_SkeletonAnimation.AnimationName.Equals("ani_4_3"))
		{
			if (Inventory.Shared.IsUsingItem("s1_friednet"))
			{
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				UI_GetItem.GetInstance().Set_Get_Item("s1_fish_5");
				m_SkeletonAnimation.AnimationName = "ani_4_2";
				Hint_Controller.GetInstance().Set_HintClear(2);
				m_SuccessFunc(1);
			}
			else
			{
				Select_Damage();
			}
		}
	}

	private void Select_Damage()
	{
		if (!DamageController.IsDamage)
		{
			DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
		}
	}

	private void DamageEnd()
	{
	}
}
