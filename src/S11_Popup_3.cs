/*
 * A bowl that cycles between two animations. In ani_3_1, using fish_1 consumes it, switches to
 * ani_3_2 and reports step 0. In ani_3_2, using friednet grants fish_2, returns to ani_3_1, clears
 * hint 0 and reports step 1. Any other item causes damage.
 */
using System;
using COMMON;
using Spine.Unity;
using UnityEngine;

public class S11_Popup_3 : UI_Popup_Base
{
	[SerializeField]
	private SkeletonAnimation m_SkeletonAnimation;

	private void OnEnable()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassLock);
	}

	/// <summary>
	/// If the animation is in any other state, the touch does nothing.
	/// </summary>
	public void Use_Bowl()
	{
		if (m_SkeletonAnimation.AnimationName.Equals("ani_3_1"))
		{
			if (Inventory.Shared.IsUsingItem("s1_fish_1"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassOpen);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				Inventory.Shared.RemoveUsingItem();
				m_SkeletonAnimation.AnimationName = "ani_3_2";
				m_SuccessFunc(0);
			}
			else
			{
				Select_Damage();
			}
		}
		else if (m_SkeletonAnimation.AnimationName.Equals("ani_3_2"))
		{
			// The net is not removed, so it can be used again on later cycles.
			if (Inventory.Shared.IsUsingItem("s1_friednet"))
			{
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				UI_GetItem.GetInstance().Set_Get_Item("s1_fish_2");
				m_SkeletonAnimation.AnimationName = "ani_3_1";
				Hint_Controller.GetInstance().Set_HintClear(0);
				m_SuccessFunc(1);
			}
			else
			{
				Select_Damage();
			}
		}
	}

	/// <summary>
	/// Skips starting a new damage effect while one is already showing; the callback does nothing.
	/// </summary>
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
