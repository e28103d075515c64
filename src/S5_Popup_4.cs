/*
 * Tracks the lighter puzzle through the name of m_Spine_PopupLighter's current animation. It is
 * ani_3_2 after the lighter is used, ani_3_3 after the pen, and ani_3_4 once Set_Gimic has
 * revealed the key. Set_Gimic advances from ani_3_3 to ani_3_4, shows the key and starts damage,
 * and the end of that damage hides the lighter.
 */
using System;

using UnityEngine;

public class S5_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    Spine.Unity.SkeletonAnimation m_Spine_PopupLighter;
    [SerializeField]
    GameObject m_Key;

    public void Set_Lighter()
    {
        if (Inventory.Shared.IsUsingItem("s5_lighter_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);

            m_Spine_PopupLighter.AnimationName = "ani_3_2";

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_SuccessFunc(0);
        }

        // Checked after the lighter branch within the same call, so a later press with s5_pen_1 on
        // an already lit lighter reports stage 1. There is no RemoveUsingItem call for the pen
        // here.
        if (m_Spine_PopupLighter.AnimationName.Equals("ani_3_2"))
        {
            if (Inventory.Shared.IsUsingItem("s5_pen_1"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);

                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);

                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

                m_Spine_PopupLighter.AnimationName = "ani_3_3";

                m_SuccessFunc(1);
            }
        }
    }

    void Lighter_Ani()
    {
        m_Spine_PopupLighter.AnimationName = "ani_3_4";
        m_Key.SetActive(true);

        Select_Damage();
    }

    void Select_Damage()
    {
        // Damage only starts when this popup is active and no other damage is running.
        if (gameObject.activeSelf)
        {
            if (DamageController.IsDamage == false)
            {
                DamageController.GetInstance().Show_DamageType_1(4, DamageEnd);
            }
        }
    }
    void DamageEnd()
    {
        m_Spine_PopupLighter.gameObject.SetActive(false);
    }

    public override void Set_Gimic(int _index = 0)
    {
        if (m_Spine_PopupLighter.AnimationName.Equals("ani_3_3"))
        {
            Lighter_Ani();
        }
        else if (m_Spine_PopupLighter.AnimationName.Equals("ani_3_4"))
        {
            m_Spine_PopupLighter.gameObject.SetActive(false);
        }
    }

    public void Get_Key()
    {
        Hint_Controller.GetInstance().Set_HintClear(3);
    }
}
