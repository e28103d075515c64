/*
 * Handles touches on a wall fire with four Spine states. In ani3_1, using the s9_totem_2 item
 * moves it to ani3_3 and swaps the linked objects. In ani3_3 or ani3_4, using s9_bottle_3 gives
 * back s9_bottle_2, plays a dust effect and returns to ani3_1 or ani3_2. Touching there without
 * the bottle deals fire damage. A touch in ani3_2 grants a hidden key and sets ani3_1.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using COMMON;

public class S9_WallFire : Obj_ExistHidedItem {
	[SerializeField]
	SkeletonAnimation m_WallFire = null;
	[SerializeField]
	SkeletonAnimation m_Dust = null;
	protected override bool IsCanFind()
	{
		// A touch in ani3_2 gives the secret key, returns to ani3_1 and ends this touch.
		if(m_WallFire.AnimationName.Equals("ani3_2")) {
			Common.Shared.m_IsGetSecretItem = true;
			UI_GetItem.GetInstance().Set_Get_SecretItem("c1_hidden_key", 3);
			m_WallFire.AnimationName = "ani3_1";
			return false;
		}
		
		if(m_WallFire.AnimationName.Equals("ani3_1") || m_WallFire.AnimationName.Equals("ani3_2")) {
			if(Inventory.Shared.IsUsingItem("s9_totem_2")) {
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);
				if(m_WallFire.AnimationName.Equals("ani3_1")) {
					m_WallFire.AnimationName = "ani3_3";
				}
				else if(m_WallFire.AnimationName.Equals("ani3_2")) {
					m_WallFire.AnimationName = "ani3_4";
				}
				// The sound plays only while object 0 is still shown, before it is hidden.
				if(affectedObjs[0].activeSelf) {
					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_29_s19);
				}
				affectedObjs[0].SetActive(false);
				affectedObjs[1].SetActive(true);
				affectedObjs[2].SetActive(true);
			}
		}
		else if(m_WallFire.AnimationName.Equals("ani3_3") || m_WallFire.AnimationName.Equals("ani3_4")) {
			if(Inventory.Shared.IsUsingItem("s9_bottle_3")) {
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_34_s112);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
				Inventory.Shared.RemoveUsingItem();
				UI_GetItem.GetInstance().Set_Get_Item("s9_bottle_2");
				m_Dust.gameObject.SetActive(true);
				m_Dust.AnimationName = "ani4_1";
				Common.Shared.m_isPopupAni = true;
				Invoke("DustAniEnd", 1f);
				if(m_WallFire.AnimationName.Equals("ani3_3")) {
					m_WallFire.AnimationName = "ani3_1";
				}
				else if(m_WallFire.AnimationName.Equals("ani3_4")) {
					m_WallFire.AnimationName = "ani3_2";
				}
			}
			else {
				// No damage while another popup animation, including an earlier damage, is
				// running.
				if(Common.Shared.m_isPopupAni) {
					return false;
				}
				Select_Damage();
			}
		}

		return true;
	}

	void DustAniEnd() {
		Common.Shared.m_isPopupAni = false;
		m_Dust.AnimationName = "<None>";
		m_Dust.gameObject.SetActive(false);
	}

	public void Select_Damage()
	{
		if(!DamageController.IsDamage) {
			// Type 4 is the fire effect and removes one life.
			DamageController.GetInstance().Show_DamageType_1(4, DamageEnd);
		}
	}
	void DamageEnd()
	{

	}
	
	public override void Find()
	{	
		if(IsCanFind()) {

		}
	}
}
