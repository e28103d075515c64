/*
 * Treats the bottle's Spine animation name as its state. In the idle ani_1_1 state, the taser item
 * plays ani_1_3 and passes interaction to the item's collider. Any other held item plays ani_1_2
 * and starts a damage sequence, whose callback loops ani_1_1 again. Taps in any other animation
 * state change nothing.
 */
using UnityEngine;
using Spine.Unity;

public class S19_Bottle : Obj_ExistHidedItem
{
    [ SerializeField ] private SkeletonAnimation m_Spine_Bottle;
    [ SerializeField ] private Collider2D m_Item_Bottle;

    protected override bool IsCanFind()
    {
        if(COMMON.Common.Shared.m_isPopupAni) return false;

        if(m_Spine_Bottle.AnimationName.Equals("ani_1_1"))
        {
            if(Inventory.Shared.IsUsingItem("s9_taser_2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                m_Spine_Bottle.state.SetAnimation(0, "ani_1_3", false);
                // Turning off this collider and turning on the item's collider makes later taps
                // reach the item instead of repeating this logic.
                GetComponent<Collider2D>().enabled = false;
                m_Item_Bottle.enabled = true;
            }
            else 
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
    #region Func
    private void Select_Damage()
    {
        if(!DamageController.IsDamage)
        {
            m_Spine_Bottle.state.SetAnimation(0, "ani_1_2", false);
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }

    private void DamageEnd()
    {
        m_Spine_Bottle.state.SetAnimation(0, "ani_1_1", true);
    }
    #endregion
}
