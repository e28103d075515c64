/*
 * Runs a ghost encounter driven by the Spine animation name. The first tap plays ani_4_2 and locks
 * input for 1.333 seconds, then ShowEnd sets ani_4_3. In ani_4_3 the sword ends the encounter,
 * while a tap without it causes damage and DamageEnd restores ani_4_3.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S13_GirlGhost : Obj_ExistHidedItem
{
    [SerializeField] private SkeletonAnimation m_Spine_GirlGhost;
    [SerializeField] private Collider2D m_ClearDoorCollider;

    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        // In any other state, such as ani_4_2 or ani_4_5, a tap falls through with no effect.
        if (m_Spine_GirlGhost.AnimationName.Equals("ani_4_1"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);
            m_Spine_GirlGhost.AnimationName = "ani_4_2";
            Common.Shared.m_isPopupAni = true;
            Invoke("ShowEnd", 1.333f);
        }
        else if(m_Spine_GirlGhost.AnimationName.Equals("ani_4_3"))
        {
            if (Inventory.Shared.IsUsingItem("s3_sword"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_34_s112);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                Inventory.Shared.RemoveUsingItem();
                Hint_Controller.GetInstance().Set_HintClear(5);
                m_Spine_GirlGhost.AnimationName = "ani_4_5";
                // On success the clear door collider is enabled, and this object's own Collider2D
                // is turned off so it stops taking touch hits.
                m_ClearDoorCollider.enabled = true;
                GetComponent<Collider2D>().enabled = false;
            }
            else
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_33_s204);
                m_Spine_GirlGhost.AnimationName = "ani_4_4";
                Select_Damage();
            }
        }

        return true;
    }

    void Select_Damage()
    {
        if (DamageController.IsDamage == false)
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
    }

    void DamageEnd()
    {
        m_Spine_GirlGhost.AnimationName = "ani_4_3";
    }

    void ShowEnd()
    {
        m_Spine_GirlGhost.AnimationName = "ani_4_3";
        Common.Shared.m_isPopupAni = false;
    }

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }
}
