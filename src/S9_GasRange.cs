/*
 * Gas range toggle that only reacts while m_GasOnCheck is active, tracking the flame in m_isOn and
 * in its Spine animation. A range that is off turns on and clears hint 1. A range that is on turns
 * off on a plain tap; with totem 1 in use, it instead consumes the totem and gives totem 2 while
 * staying lit.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S9_GasRange : Obj_ExistHidedItem {

    [SerializeField] private SkeletonAnimation m_GasRangeFire;
    [SerializeField] private GameObject m_GasOnCheck;
    private bool m_isOn;

    protected override bool IsCanFind() {

        if ( m_GasOnCheck.activeSelf ) {

            if ( m_isOn ) {

                if ( Inventory.Shared.IsUsingItem("s9_totem_1") ) {

                    if ( m_isOn ) {
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_33_s204);
                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                        Inventory.Shared.RemoveUsingItem();
                        UI_GetItem.GetInstance().Set_Get_Item("s9_totem_2");
                    }
                } else {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
                    m_isOn = false;
                    m_GasRangeFire.AnimationName = "ani1_1";
                }

            } else {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);
                m_isOn = true;
                m_GasRangeFire.AnimationName = "ani1_2";
                Hint_Controller.GetInstance().Set_HintClear(1);
            }
        }

        // Always returns true and Find adds nothing, so every effect happens inside this method.
        return true;
    }

    public override void Find() {
        if ( IsCanFind() ) {
        }
    }
}
