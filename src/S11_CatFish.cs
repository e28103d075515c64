/*
 * A cat that is fed six fish items. Fish 1 to 5 each consume the item, show that fish, tell it to
 * Reset_Item and play ani_1_2. Fish 6 plays ani_1_3 once, clears hint 3 and blocks input. After
 * 3.6 seconds, CatMoveEnd loops ani_1_4, turns on the cat collider and unblocks input. Get_Fish
 * and Get_Key only switch the cat's animation for outside callers.
 */
using COMMON;
using Spine.Unity;
using UnityEngine;

public class S11_CatFish : Obj_ExistHidedItem
{
	[SerializeField]
	private SkeletonAnimation m_Spine_Cat;

	[SerializeField]
	private Collider2D m_CatCollider;

	[SerializeField]
	private GameObject m_Fish_1;

	[SerializeField]
	private GameObject m_Fish_2;

	[SerializeField]
	private GameObject m_Fish_3;

	[SerializeField]
	private GameObject m_Fish_4;

	[SerializeField]
	private GameObject m_Fish_5;

	[SerializeField]
	private GameObject m_Fish_6;

	/// <summary>
	/// Only the first matching item in the chain is handled per touch. The method returns true
	/// whether or not any item matched.
	/// </summary>
	protected override bool IsCanFind()
	{
		if (Inventory.Shared.IsUsingItem("s1_fish_1"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_Fish_1.SetActive(true);
			// SendMessage with default options logs an error if nothing on the fish object has a
			// Reset_Item method.
			m_Fish_1.SendMessage("Reset_Item");
			m_Spine_Cat.AnimationName = "ani_1_2";
		}
		else if (Inventory.Shared.IsUsingItem("s1_fish_2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_Fish_2.SetActive(true);
			m_Fish_2.SendMessage("Reset_Item");
			m_Spine_Cat.AnimationName = "ani_1_2";
		}
		else if (Inventory.Shared.IsUsingItem("s1_fish_3"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_Fish_3.SetActive(true);
			m_Fish_3.SendMessage("Reset_Item");
			m_Spine_Cat.AnimationName = "ani_1_2";
		}
		else if (Inventory.Shared.IsUsingItem("s1_fish_4"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_Fish_4.SetActive(true);
			m_Fish_4.SendMessage("Reset_Item");
			m_Spine_Cat.AnimationName = "ani_1_2";
		}
		else if (Inventory.Shared.IsUsingItem("s1_fish_5"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_Fish_5.SetActive(true);
			m_Fish_5.SendMessage("Reset_Item");
			m_Spine_Cat.AnimationName = "ani_1_2";
		}
		else if (Inventory.Shared.IsUsingItem("s1_fish_6"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_Fish_6.SetActive(true);
			// Turning looping off makes ani_1_3 play once before CatMoveEnd replaces it.
			m_Spine_Cat.loop = false;
			m_Spine_Cat.AnimationName = "ani_1_3";
			Hint_Controller.GetInstance().Set_HintClear(3);
			Common.Shared.m_isPopupAni = true;
			// Invoke looks up CatMoveEnd by name. Until it runs, m_isPopupAni stays true.
			Invoke("CatMoveEnd", 3.6f);
		}
		return true;
	}

	/// <summary>
	/// Puts looping back for ani_1_4 and makes the cat touchable, which Get_Fish and Get_Key likely
	/// follow.
	/// </summary>
	private void CatMoveEnd()
	{
		m_Spine_Cat.loop = true;
		m_Spine_Cat.AnimationName = "ani_1_4";
		m_CatCollider.enabled = true;
		Common.Shared.m_isPopupAni = false;
	}

	public void Get_Fish()
	{
		m_Spine_Cat.AnimationName = "ani_1_1";
	}

	public void Get_Key()
	{
		m_Spine_Cat.AnimationName = "ani_1_5";
	}

	/// <summary>
	/// All the work happens inside IsCanFind; its return value changes nothing here.
	/// </summary>
	public override void Find()
	{
		if (IsCanFind())
		{
		}
	}
}
