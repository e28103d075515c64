/*
 * Heater that only reacts in its "ani1_1" state: using totem 2 switches it to "ani1_2". If the
 * steam is in "ani2_2" at that moment, the steam plays "ani2_3", and 2.333 s later WaterAniEnd
 * loops "ani2_4" and shows affectedObjs[0].
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S9_Heater : Obj_ExistHidedItem {

    [SerializeField] private SkeletonAnimation m_Heater; 
    [SerializeField] private SkeletonAnimation m_Steam; 

    protected override bool IsCanFind() {

        if ( m_Heater.AnimationName.Equals("ani1_1") ) {
            if ( Inventory.Shared.IsUsingItem("s9_totem_2") ) {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                m_Heater.AnimationName = "ani1_2";

                // The steam is only checked in the same tap that changes the heater, because after
                // that tap the heater is no longer in "ani1_1".
                if ( m_Steam.AnimationName.Equals("ani2_2") ) {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
                    m_Steam.AnimationName = "ani2_3";
                    Invoke("WaterAniEnd", 2.333f);
                }

            }
        }
        return true;
    }

    private void WaterAniEnd() {
        m_Steam.loop = true;
        m_Steam.AnimationName = "ani2_4";

        affectedObjs[0].SetActive(true);
    }

    public override void Find() {
        if ( IsCanFind() ) {
        }
    }
}
