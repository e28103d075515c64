/*
 * Runs a repeating saw cycle while the popup is enabled. A 4.667-second animation plays with the
 * damage collider on, then a 0.666-second looping idle with only the item collider on, and then
 * the cycle repeats. Touching the saw while no damage is showing plays the damage effect.
 * Set_PopupSuccess reports success 0.
 */
using COMMON;
using Spine.Unity;
using UnityEngine;

public class S3_PuzzlePopup_2 : UI_Popup_Base
{
	[SerializeField]
	private SkeletonAnimation m_SkeletonAnimation;

	[SerializeField]
	private Collider2D m_DamageCollider;

	[SerializeField]
	private Collider2D m_ItemCollider;

	private int _SE_Loop_Index = -1;

	private void OnEnable()
	{
		this.m_SkeletonAnimation.AnimationName = "<None>";
		// Cancelling pending Invokes first stops a cycle left from an earlier enable from running
		// alongside the new one.
		base.CancelInvoke();
		base.Invoke("PlayAni", 0.1f);
		// The returned index is kept so that OnDisable can stop this looping sound.
		this._SE_Loop_Index = SoundManager.GetInstance().Play_Stage_SE_Loop(eSE_InGame.eSE_S1_WardrobeOpen);
	}

	private void OnDisable()
	{
		// Stops the loop sound only if one was started and the SoundManager instance still exists.
		if (this._SE_Loop_Index != -1 && SoundManager.GetInstance() != null)
		{
			SoundManager.GetInstance().Play_Stage_SE_LoopEndStop(this._SE_Loop_Index);
		}
	}

	private void PlayAni()
	{
		this.m_DamageCollider.enabled = true;
		this.m_ItemCollider.enabled = false;
		this.m_SkeletonAnimation.loop = false;
		this.m_SkeletonAnimation.AnimationName = "ani_2_1";
		base.Invoke("IdleAni", 4.667f);
	}

	private void IdleAni()
	{
		this.m_DamageCollider.enabled = false;
		this.m_ItemCollider.enabled = true;
		this.m_SkeletonAnimation.loop = true;
		this.m_SkeletonAnimation.AnimationName = "ani_2_2";
		base.Invoke("PlayAni", 0.666f);
	}

	public void Select_SawDamage()
	{
		if (!DamageController.IsDamage)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_39_s109);
			DamageController.GetInstance().Show_DamageType_1(0, new vv_Handler(this.DamageEnd));
		}
	}

	private void DamageEnd()
	{
	}

	public void Set_PopupSuccess()
	{
		this.m_SuccessFunc(0);
	}
}
