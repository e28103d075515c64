/*
 * Drives a plant's Spine animation through two uses of a taser item: at ani_1_1 a use plays
 * ani_1_2 and then moves to ani_1_3, and at ani_1_3 a use plays ani_1_4, ends on ani_1_5 and hands
 * taps over to m_SecretCollider. Common.Shared.m_isPopupAni is held for the half second between
 * each pair of steps so taps in between are ignored.
 */
using COMMON;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// S19_Secret_Plant
/// </summary>
public class S19_Secret_Plant : Obj_ExistHidedItem
{
	[SerializeField]
	private SkeletonAnimation	m_Spine_Secret_Plant;
	[SerializeField]
	private Collider2D			m_SecretCollider;

	protected override bool IsCanFind()
	{
		if (Common.Shared.m_isPopupAni == true)
			return false;

		if (m_Spine_Secret_Plant.AnimationName.Equals("ani_1_1") == true)
		{
			if (Inventory.Shared.IsUsingItem("s9_taser_2"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
				m_Spine_Secret_Plant.state.SetAnimation(0, "ani_1_2", false);
				Common.Shared.m_isPopupAni = true;
				Invoke("Ani_2_End", 0.5F);
			}
		}
		else if (m_Spine_Secret_Plant.AnimationName.Equals("ani_1_3") == true)
		{
			if (Inventory.Shared.IsUsingItem("s9_taser_2"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
				m_Spine_Secret_Plant.state.SetAnimation(0, "ani_1_4", false);
				Common.Shared.m_isPopupAni = true;
				Invoke("Ani_4_End", 0.5F);
			}
		}

		// Returns true in every state except a running popup animation; Find ignores the result,
		// so the work happens inside this check.
		return true;
	}

	public override void Find()
	{
		if (IsCanFind())
		{
		}
	}

	private void Ani_2_End()
	{
		m_Spine_Secret_Plant.state.SetAnimation(0, "ani_1_3", false);
		Common.Shared.m_isPopupAni = false;
	}

	private void Ani_4_End()
	{
		m_Spine_Secret_Plant.state.SetAnimation(0, "ani_1_5", false);
		GetComponent<Collider2D>().enabled = false;
		m_SecretCollider.enabled = true;
		Common.Shared.m_isPopupAni = false;
	}
}
