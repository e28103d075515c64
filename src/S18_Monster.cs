/*
 * Touching the monster while the first affected object is inactive plays the monster's ani_2
 * animation with a damage effect. When the effect ends, DamageEnd returns the skeleton to ani_1.
 * Touches are ignored during popup animations.
 */
using UnityEngine;
using COMMON;

public class S18_Monster : Obj_ExistHidedItem
{
	[SerializeField] Spine.Unity.SkeletonAnimation m_Spine_Monster;

	protected override bool IsCanFind()
	{
		if(Common.Shared.m_isPopupAni) return false;

		// affectedObjs needs at least one entry; once its first object is active, touches do
		// nothing.
		if(!affectedObjs[0].activeSelf)
		{
			Select_Damage();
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

	private void Select_Damage()
	{
		if(!DamageController.IsDamage)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassOpen);
			m_Spine_Monster.state.SetAnimation(0, "ani_2", false);
			DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
		}
	}
	private void DamageEnd()
	{
		m_Spine_Monster.state.SetAnimation(0, "ani_1", false);
	}
}
