/*
 * Compass popup: using the magnet consumes it, switches the compass animation, shows the magnet
 * and reports success; with any other item the call does nothing.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S9_Popup_5 : UI_Popup_Base {

    [SerializeField] private SkeletonAnimation m_Compass;
    [SerializeField] private GameObject m_Magnet;

    public void Set_Magnet() {
        if ( Inventory.Shared.IsUsingItem("s9_magnet") ) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Compass.AnimationName = "ani_p_2_2";
            m_Magnet.SetActive(true);
            m_SuccessFunc(0);
        }
    }
}
