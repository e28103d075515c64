/*
 * Handles taps on a spike trap whose Spine animation name holds its state. In trapani1 the trap
 * takes the bucket item and plays through to trapani3. In trapani3 it gives the red ball and moves
 * to trapani4. Taps in any other state do nothing.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S12_Popup_7 : UI_Popup_Base
{
    [SerializeField] private SkeletonAnimation m_SpineSpike;

    public void Touch_Spike()
    {
        if(m_SpineSpike.AnimationName.Equals("trapani1"))
        {
            // Without the bucket in use, tapping the armed trap causes damage and leaves it in
            // trapani1.
            if(Inventory.Shared.IsUsingItem("s2_bucket"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();
                m_SuccessFunc(0);
                Common.Shared.m_isPopupAni = true;
                m_SpineSpike.AnimationName = "trapani2";
                Invoke("aniEnd", 2.467f);
            }
            else
                Select_Damage();
        }
        else if (m_SpineSpike.AnimationName.Equals("trapani3"))
        {
            Hint_Controller.GetInstance().Set_HintClear(6);
            UI_GetItem.GetInstance().Set_Get_Item("s2_redball");
            m_SpineSpike.AnimationName = "trapani4";
        }
   }

    void aniEnd()
    {
        m_SpineSpike.AnimationName = "trapani3";
        Common.Shared.m_isPopupAni = false;
    }

    void Select_Damage()
    {
        // Damage is shown only when none is already showing, so rapid taps don't stack it.
        if (DamageController.IsDamage == false)
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
    }

    void DamageEnd()
    {
    }
}
