/*
 * Makes a dog hurt the player when it is found. While the looping clip "ani_1_1" plays, a find
 * starts damage with a one-shot "ani_1_2", and the damage callback DamageEnd restores the loop.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using COMMON;

public class S20_Dog : Obj_ExistHidedItem
{
    [SerializeField]
    private SkeletonAnimation m_Spine_Dog = null;

    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        if (m_Spine_Dog.AnimationName.Equals("ani_1_1"))
        {
            Select_Damage();
        }

        return true;
    }

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }

    void Select_Damage()
    {
        // Skipped while damage is already showing, so repeated finds neither stack damage nor
        // restart the clip.
        if (!DamageController.IsDamage)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_Spine_Dog.state.SetAnimation(0, "ani_1_2", false);

                // 데미지 입히기
                DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }

    void DamageEnd()
    {
        m_Spine_Dog.state.SetAnimation(0, "ani_1_1", true);
    }
}
