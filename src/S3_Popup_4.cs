/*
 * Handles a fish that is killed with the battery item or hurts the player when touched without it.
 * With the battery, a non-looping death animation plays, and FishDie, 1.667 seconds later, enables
 * the item collider and reports success 0. Without it, a damage effect plays and DamageEnd
 * restores the looping idle. Taking the bottle reports success 1.
 */
using COMMON;
using Spine.Unity;
using UnityEngine;

public class S3_Popup_4 : UI_Popup_Base
{
	[SerializeField]
	private SkeletonAnimation m_Fish;

	[SerializeField]
	private Collider2D m_Collider;

	[SerializeField]
	private Collider2D m_ItemCollider;

	public void Set_Touch_Fish()
	{
		if (Inventory.Shared.IsUsingItem("s3_battery_2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_34_s112);
			Hint_Controller.GetInstance().Set_HintClear(5);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			COMMON.Common.Shared.m_isPopupAni = true;
			this.m_Collider.enabled = false;
			this.m_Fish.loop = false;
			this.m_Fish.AnimationName = "ani_4_3";
			base.Invoke("FishDie", 1.667f);
		}
		else if (!DamageController.IsDamage)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
			this.m_Fish.loop = false;
			this.m_Fish.AnimationName = "ani_4_2";
			DamageController.GetInstance().Show_DamageType_1(0, new vv_Handler(this.DamageEnd));
		}
	}

	/// <summary>
	/// Clears the animation flag raised in Set_Touch_Fish, so popup input resumes once the death
	/// pose is set.
	/// </summary>
	private void FishDie()
	{
		COMMON.Common.Shared.m_isPopupAni = false;
		this.m_Fish.AnimationName = "ani_4_4";
		this.m_ItemCollider.enabled = true;
		this.m_SuccessFunc(0);
	}

	private void DamageEnd()
	{
		this.m_Fish.loop = true;
		this.m_Fish.AnimationName = "ani_4_1";
	}

	public void Get_Bottle()
	{
		this.m_SuccessFunc(1);
	}
}
