/*
 * Combines three uses in one popup. Placing the gear reports success 1 and taking it reports 2.
 * Using the key reports 3. Pouring the oil cask starts an animation that Set_OilEnd finishes two
 * seconds later with success 0. Hint 6 is cleared once both the key and the oil have been used, in
 * either order, and the two flags track this.
 */
using COMMON;
using Spine.Unity;
using UnityEngine;

public class S3_Popup_5 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_ItemGear;

	[SerializeField]
	private SkeletonAnimation m_Oil;

	/// <summary>
	/// Set by Set_Key and Set_Oil respectively and never reset here, so hint 6 clears on the second
	/// of the two uses.
	/// </summary>
	private bool m_IsUseKey;

	private bool m_IsUseOil;

	public void Set_Gear()
	{
		if (Inventory.Shared.IsUsingItem("s3_gear"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Pliers);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			this.m_ItemGear.SetActive(true);
			this.m_ItemGear.SendMessage("Reset_Item");
			this.m_SuccessFunc(1);
		}
	}

	public void Get_Gear()
	{
		this.m_SuccessFunc(2);
	}

	/// <summary>
	/// Restores the state in which the gear has already been taken: it hides the gear and reports
	/// success 2 again.
	/// </summary>
	public override void Set_Gimic(int _index = 0)
	{
		this.m_ItemGear.SetActive(false);
		this.m_SuccessFunc(2);
	}

	public void Set_Key()
	{
		// Unlike the gear and oil, the key is not removed from the inventory and no sound or item
		// sprite is triggered.
		if (Inventory.Shared.IsUsingItem("s3_key3"))
		{
			this.m_IsUseKey = true;
			if (this.m_IsUseKey && this.m_IsUseOil)
			{
				Hint_Controller.GetInstance().Set_HintClear(6);
			}
			this.m_SuccessFunc(3);
		}
	}

	public void Set_Oil()
	{
		if (Inventory.Shared.IsUsingItem("s3_cask_3"))
		{
			this.m_IsUseOil = true;
			if (this.m_IsUseKey && this.m_IsUseOil)
			{
				Hint_Controller.GetInstance().Set_HintClear(6);
			}
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_33_s204);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			COMMON.Common.Shared.m_isPopupAni = true;
			this.m_Oil.AnimationName = "6_2";
			base.Invoke("Set_OilEnd", 2f);
		}
	}

	private void Set_OilEnd()
	{
		this.m_Oil.AnimationName = "6_3";
		COMMON.Common.Shared.m_isPopupAni = false;
		this.m_SuccessFunc(0);
	}
}
