/*
 * Drives a Dracula encounter whose state lives in the Spine animation name and in whether the iron
 * ball object is shown. Placing the second iron ball comes first. After that, a tap plays ani_2_4
 * and, one second later, ani_2_5. Tapping in ani_2_5 gives the second lever and moves to ani_2_6,
 * where taps do nothing. Taps are refused while m_isPopupAni is set.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S13_Dracula : Obj_ExistHidedItem
{
    [SerializeField] private GameObject m_Spine_Ironball;
    [SerializeField] private SkeletonAnimation m_Spine_Dracula;

    protected override bool IsCanFind()
    {
        if (Common.Shared.m_isPopupAni)
            return false;

        // Before the iron ball is placed, any state other than ani_2_5 or ani_2_6 plays ani_2_2
        // and damage, and DamageEnd then returns Dracula to ani_2_1.
        if (m_Spine_Ironball.activeSelf == false)
        {
            if (Inventory.Shared.IsUsingItem("s3_ironball_2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_29_s19);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                Inventory.Shared.RemoveUsingItem();
                Hint_Controller.GetInstance().Set_HintClear(3);
                m_Spine_Ironball.SetActive(true);
            }
            else
            {
                if(m_Spine_Dracula.AnimationName.Equals("ani_2_5"))
                {
                    UI_GetItem.GetInstance().Set_Get_Item("s3_lever_2");
                    m_Spine_Dracula.AnimationName = "ani_2_6";                  
                }
                else if(m_Spine_Dracula.AnimationName.Equals("ani_2_6"))
                {
                }
                else
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
                    m_Spine_Dracula.AnimationName = "ani_2_2";
                    Select_Damage();
                }              
            }
        }
        else
        {
            // Example: iron ball placed and Dracula in ani_2_1. A tap plays ani_2_4 and locks
            // input; one second later ani_2_5 plays and input unlocks; the next tap gives the
            // lever and plays ani_2_6.
            if (m_Spine_Dracula.AnimationName.Equals("ani_2_5"))
            {
                UI_GetItem.GetInstance().Set_Get_Item("s3_lever_2");
                m_Spine_Dracula.loop = true;
                m_Spine_Dracula.AnimationName = "ani_2_6";
            }
            else if(m_Spine_Dracula.AnimationName.Equals("ani_2_6"))
            {

            }
            else
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_30_s4);
                m_Spine_Dracula.AnimationName = "ani_2_4";
                // Locking input keeps a second tap from landing during ani_2_4; DraculaDamageEnd
                // clears the lock.
                Common.Shared.m_isPopupAni = true;
                Invoke("DraculaDamageEnd", 1f);
            }
        }

        return true;
    }

    void DraculaDamageEnd()
    {
        m_Spine_Dracula.loop = true;
        m_Spine_Dracula.AnimationName = "ani_2_5";
        Common.Shared.m_isPopupAni = false;
    }

    void Select_Damage()
    {
        if (DamageController.IsDamage == false)
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
    }

    void DamageEnd()
    {
        m_Spine_Dracula.AnimationName = "ani_2_1";
    }

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }
}
