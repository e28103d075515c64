/*
 * Drives a dragon puzzle in which the s5_gem item is placed into the dragon head or taken back
 * out, and the handle succeeds only while the gem is in place. A handle press without the gem
 * triggers damage. With the gem, the shared popup animation flag is held for half a second while
 * ani_2_3 plays, which makes S5_Popup_1 ignore Show_Popup in the meantime.
 */
using UnityEngine;

public class S5_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    Spine.Unity.SkeletonAnimation m_Spine_DragonHead;
    [SerializeField]
    Spine.Unity.SkeletonAnimation m_Spine_Dragon;

    bool m_IsGem = false;

    /// <summary>
    /// Toggles the gem. With no gem it needs s5_gem as the using item, consumes it and reports
    /// stage 0. With a gem in place it gives the item back and reports stage 1.
    /// </summary>
    public void Set_Gem()
    {
        if (m_IsGem == false)
        {
            if (Inventory.Shared.IsUsingItem("s5_gem"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);

                m_Spine_DragonHead.AnimationName = "ani_1_2";

                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();

                m_IsGem = true;

                m_SuccessFunc(0);
            }
        }
        else
        {            
            m_Spine_DragonHead.AnimationName = "ani_1_1";

            UI_GetItem.GetInstance().Set_Get_Item("s5_gem");

            m_SuccessFunc(1);

            m_IsGem = false;
        }
    }
    /// <summary>
    /// Further presses are ignored once solved. AniEnd must run to clear m_isPopupAni again.
    /// </summary>
    public void Set_Handle()
    {
        if (m_IsSuccess)
        {
            return;
        }

        if (m_IsGem)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);

            m_Spine_Dragon.AnimationName = "ani_2_3";

            COMMON.Common.Shared.m_isPopupAni = true;

            Invoke("AniEnd", 0.5f);

            m_SuccessFunc(2);
            m_IsSuccess = true;

            Hint_Controller.GetInstance().Set_HintClear(2);
        }
        else
        {
            Select_Damage();
        }
    }

    void AniEnd()
    {
        m_Spine_Dragon.AnimationName = "ani_2_4";

        COMMON.Common.Shared.m_isPopupAni = false;
    }

    void Select_Damage()
    {
        if (DamageController.IsDamage == false)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);

            m_Spine_Dragon.AnimationName = "ani_2_2";
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }
    void DamageEnd()
    {
        m_Spine_Dragon.AnimationName = "ani_2_1";
    }
}
