/*
 * Handles touches on a water spot. Using s9_bottle_3 while the steam is at ani2_1 swaps it for
 * s9_bottle_2 and sets ani2_2. If the heater is at ani1_2, it plays ani2_3 instead and, 2.333 s
 * later, loops ani2_4 and shows the linked object.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using COMMON;

public class S9_Water : Obj_ExistHidedItem {
	[SerializeField]
	SkeletonAnimation m_Heater = null;
	[SerializeField]
	SkeletonAnimation m_Steam = null;
	protected override bool IsCanFind()
	{
		if(m_Steam.AnimationName.Equals("ani2_1")) {
			if(Inventory.Shared.IsUsingItem("s9_bottle_3")) {
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_WateringPot);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				Inventory.Shared.RemoveUsingItem();
				UI_GetItem.GetInstance().Set_Get_Item("s9_bottle_2");
				m_Steam.AnimationName = "ani2_2";
				if(m_Heater.AnimationName.Equals("ani1_2")) {
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
					m_Steam.AnimationName = "ani2_3";
					Invoke("WaterAniEnd", 2.333f);
				}
			}
		}
		return true;
	}

	void WaterAniEnd() {
		m_Steam.loop = true;
		m_Steam.AnimationName = "ani2_4";
		affectedObjs[0].SetActive(true);
	}

	public override void Find()
	{	
		if(IsCanFind()) {

		}
	}
}
