/*
 * Treats the lever's Spine animation name as its state. From idle ani_1_1, the taser item plays
 * ani_1_3, while any other item plays ani_1_2 and starts a damage sequence that returns the lever
 * to looping ani_1_1. A later tap while ani_1_3 is current plays ani_1_4, changes the affected
 * objects and clears hint 6.
 */
using UnityEngine;
using Spine.Unity;

public class S19_Lever : Obj_ExistHidedItem
{
    [ SerializeField ] private SkeletonAnimation m_Spine_Lever;

    protected override bool IsCanFind()
    {
        if(COMMON.Common.Shared.m_isPopupAni) return false;

        if(m_Spine_Lever.AnimationName.Equals("ani_1_1"))
        {
            if(Inventory.Shared.IsUsingItem("s9_taser_2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                m_Spine_Lever.state.SetAnimation(0, "ani_1_3", false);
            }
            else 
                Select_Damage();
        }
        else if(m_Spine_Lever.AnimationName.Equals("ani_1_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
            // Once ani_1_4 is current, neither branch matches, so further taps do nothing.
            m_Spine_Lever.state.SetAnimation(0, "ani_1_4", false);
            // affectedObjs must hold at least five entries: the first gets its collider enabled,
            // the second is hidden and the other three are shown.
            affectedObjs[0].GetComponent<Collider2D>().enabled = true;
            affectedObjs[1].SetActive(false);
            affectedObjs[2].SetActive(true);
            affectedObjs[3].SetActive(true);
            affectedObjs[4].SetActive(true);
            Hint_Controller.GetInstance().Set_HintClear(6);
        }
        return true;
    }

    public override void Find()
    {
        if (IsCanFind())
        {

        }
    }
    #region Func
    private void Select_Damage()
    {
        if(!DamageController.IsDamage)
        {
            m_Spine_Lever.state.SetAnimation(0, "ani_1_2", false);
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }

    private void DamageEnd()
    {
        m_Spine_Lever.state.SetAnimation(0, "ani_1_1", true);
    }
    #endregion
}
