/*
 * Wall driven through its Spine animation name. In "ani2_1", bamboo 3 in use is consumed and the
 * wall moves to "ani2_2". In "ani2_2", totem 2 in use starts "ani2_3". The shared popup animation
 * flag stays set until BoomEnd runs 3.167 s later, which disables this collider and shows the
 * door.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S9_Wall : Obj_ExistHidedItem {

    [SerializeField] private SkeletonAnimation m_Wall;
    [SerializeField] private GameObject m_Door;

    protected override bool IsCanFind() {
        
        if ( m_Wall.AnimationName.Equals("ani2_1") ) {
            if ( Inventory.Shared.IsUsingItem("s9_bamboo_3") ) {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                Inventory.Shared.RemoveUsingItem();
                m_Wall.AnimationName = "ani2_2";
            }
        } else if ( m_Wall.AnimationName.Equals("ani2_2") ) {
            if ( Inventory.Shared.IsUsingItem("s9_totem_2") ) {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Pliers);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                Common.Shared.m_isPopupAni = true;
                Hint_Controller.GetInstance().Set_HintClear(2);
                m_Wall.AnimationName = "ani2_3";
                Invoke("BoomEnd", 3.167f);
            }
        }

        // Always returns true, so every effect happens here and Find adds nothing. In any other
        // state, or with any other item, a tap does nothing.
        return true;
    }

    private void BoomEnd() {
        Common.Shared.m_isPopupAni = false;

        GetComponent<Collider2D>().enabled = false;
        m_Door.SetActive(true);
    }

    public override void Find() {
        if ( IsCanFind() ) {
        }
    }
}
