/*
 * Runs a monster that blocks the way until the mask is used. In ani_3_1 the mask moves it to
 * ani_3_3, and a tap without it causes damage and a return to ani_3_1. In ani_3_3 a tap gives the
 * yellow ticket that S13_Popup_1 accepts and moves to ani_3_4, where taps do nothing.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S13_Monster : Obj_ExistHidedItem
{
    [SerializeField] private SkeletonAnimation m_Spine_Monster;

    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        if (m_Spine_Monster.AnimationName.Equals("ani_3_1"))
        {
            if(Inventory.Shared.IsUsingItem("s3_mask"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                Inventory.Shared.RemoveUsingItem();
                Hint_Controller.GetInstance().Set_HintClear(2);
                m_Spine_Monster.AnimationName = "ani_3_3";
            }
            else
            {
                m_Spine_Monster.AnimationName = "ani_3_2";
                Select_Damage();
            }
        }
        else if (m_Spine_Monster.AnimationName.Equals("ani_3_3"))
        {
            UI_GetItem.GetInstance().Set_Get_Item("s3_ticket_yellow");
            m_Spine_Monster.AnimationName = "ani_3_4";
        }

        return true;
    }

    void Select_Damage()
    {
        // Damage shows only when none is already showing.
        if (DamageController.IsDamage == false)
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
    }

    void DamageEnd()
    {
        m_Spine_Monster.AnimationName = "ani_3_1";
    }

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }
}
