/*
 * Drives a two-stage oil cask: the first touch with the cask item uses it up, shows the cask
 * animation object and reports success 0. A later touch plays a three-second animation, after
 * which Use_OilCask enables the item collider and reports success 1. Picking up the result reports
 * success 2.
 */
using COMMON;
using Spine.Unity;
using UnityEngine;

public class S3_Popup_3 : UI_Popup_Base
{
	[SerializeField]
	private SkeletonAnimation m_ItemOilCask;

	[SerializeField]
	private Collider2D m_Collider;

	[SerializeField]
	private Collider2D m_ItemCollider;

	public void Set_OilCask()
	{
		if (!this.m_ItemOilCask.gameObject.activeSelf)
		{
			if (Inventory.Shared.IsUsingItem("s3_cask_2"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
				Inventory.Shared.RemoveUsingItem();
				this.m_ItemOilCask.gameObject.SetActive(true);
				this.m_SuccessFunc(0);
			}
		}
		else
		{
			// Stays raised until Use_OilCask clears it; code such as the keypad checks this flag
			// and ignores input meanwhile.
			COMMON.Common.Shared.m_isPopupAni = true;
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_35_s212);
			// With the collider off, a second touch cannot restart the animation during the
			// three-second wait.
			this.m_Collider.enabled = false;
			this.m_ItemOilCask.AnimationName = "ani_2_2";
			base.Invoke("Use_OilCask", 3f);
		}
	}

	public void Use_OilCask()
	{
		this.m_ItemCollider.enabled = true;
		this.m_ItemOilCask.AnimationName = "ani_2_3";
		COMMON.Common.Shared.m_isPopupAni = false;
		this.m_SuccessFunc(1);
	}

	public void Get_OilCask()
	{
		this.m_SuccessFunc(2);
	}
}
