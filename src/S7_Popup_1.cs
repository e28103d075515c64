/*
 * Runs a mouse puzzle. Set_Cheese checks which cheese item is in use and plays a one-shot Spine
 * eat clip, and a timed Invoke then calls EatAniEnd to return to a looping clip. Any other item
 * goes to Select_Damage. The local m_IsEatAni flag and the shared Common.Shared.m_isPopupAni flag
 * stay true while the eat clip runs, and m_isWineCheese carries the cheese kind from Set_Cheese to
 * EatAniEnd.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;
using static COMMON.Common;

public class S7_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    SkeletonAnimation m_Mouse;
    [SerializeField]
    Collider2D m_ItemCollider;

    bool m_IsEatAni = false;
    bool m_isWineCheese = false;

# region << Public Method >>
    public S7_Popup_1()
    {



    }

    public void Set_Cheese()
    {
        // Ignores taps while an eat clip is running, so the timer below is never scheduled twice.
        if (m_IsEatAni) return;

        // This cheese is not removed from the inventory and ends back on the idle clip, so it can
        // be fed again with no lasting effect.
        if (Inventory.Shared.IsUsingItem("s7_sheese_1"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_Mouse.loop = false;
            m_Mouse.AnimationName = "ani_1_3";
            m_isWineCheese = false;
            m_IsEatAni = true;

            Common.Shared.m_isPopupAni = true;

            // Invoke looks up EatAniEnd by its name string, so renaming that method silently
            // breaks this call; the fixed 1.033 s delay alone decides when eating ends.
            Invoke("EatAniEnd",1.033f);
        }
        else if (Inventory.Shared.IsUsingItem("s7_sheese_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Mouse.loop = false;
            m_Mouse.AnimationName = "ani_1_3";
            m_isWineCheese = true;
            m_IsEatAni = true;

            Common.Shared.m_isPopupAni = true;
            
            Invoke("EatAniEnd", 1.033f);

            Hint_Controller.GetInstance().Set_HintClear(0);
        }
        else
        {
            Select_Damage();
        }
    }

    void EatAniEnd()
    {
        m_Mouse.loop = true;
        if (m_isWineCheese == false)
        {
            m_Mouse.AnimationName = "ani_1_1";
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);

            m_Mouse.AnimationName = "ani_1_2";
            // Moves input from the popup's own collider to m_ItemCollider, so the cheese slot can
            // no longer be tapped and the revealed item can.
            GetComponent<Collider2D>().enabled = false;
            m_ItemCollider.enabled = true;
        }
        m_IsEatAni = false;

        Common.Shared.m_isPopupAni = false;
    }

    public void Select_Damage()
    {
        if (DamageController.IsDamage) return;
        
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_Off);

        m_Mouse.loop = false;
        m_Mouse.AnimationName = "ani_1_4";
        DamageController.GetInstance().Show_DamageType_1(0,DamageEnd);
    }

    void DamageEnd()
    {
        m_Mouse.loop = true;
        m_Mouse.AnimationName = "ani_1_1";
    }

#endregion

}
