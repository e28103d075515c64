/*
 * Deals damage when this object is tapped during one Spine animation; the object's name decides
 * which animation counts.
 */
using System;
using UnityEngine;

public class S16_PoisonDoor : Obj_ExistHidedItem
{
    [SerializeField]
    private Spine.Unity.SkeletonAnimation m_SpinePoison;

    protected override bool IsCanFind()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
        {
            return false;
        }
        if (base.name.Equals("Spine_PosionDoor"))
        {
            if (this.m_SpinePoison.AnimationName.Equals("ani_1_2"))
            {
                this.Select_Damage();
            }
        }
        else if (base.name.Equals("Spine_Posion") && this.m_SpinePoison.AnimationName.Equals("ani_1"))
        {
            this.Select_Damage();
        }
        return true;
    }

    /// <summary>
    /// Find runs IsCanFind only for its effects; the returned value changes nothing.
    /// </summary>
    public override void Find()
    {
        if (this.IsCanFind())
        {
        }
    }

    private void Select_Damage()
    {
        // The call is skipped while IsDamage is set, so a tap during running damage starts no
        // second one; DamageEnd, the callback, is empty.
        if (!DamageController.IsDamage)
        {
            DamageController.GetInstance().Show_DamageType_1(2, new vv_Handler(this.DamageEnd));
        }
    }

    private void DamageEnd()
    {
    }
}
