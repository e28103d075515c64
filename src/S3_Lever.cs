/*
 * A lever whose Find plays a pull animation, locks input for two seconds and then sets the gear's
 * resting animation. When gear parts are fitted through Set_UseGearParts, the lever end also acts
 * on the door in affectedObjs[0], but only if that door's puzzle check passes.
 */
using Spine.Unity;
using UnityEngine;

public class S3_Lever : Obj_ExistHidedItem
{
    [SerializeField] 
    SkeletonAnimation m_Gear;

    private bool m_isUseGearParts = false;

    #region Override
    override protected bool IsCanFind()
    {
        return true;
    }

    override public void Find()
    {
        // Ignored while another animation holds the shared input lock.
        if (COMMON.Common.Shared.m_isPopupAni)
            return;

        if (IsCanFind())
        {
            // Paired with the Sprite_OnOff in UseLeverEnd, so the sprite returns to its earlier
            // state after the pull.
            Sprite_OnOff();

            COMMON.Common.Shared.m_isPopupAni = true;
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);

            if (m_isUseGearParts)
                m_Gear.AnimationName = "ani_1_4";
            else
                m_Gear.AnimationName = "ani_1_2";

            Invoke("UseLeverEnd", 2.0f);
        }
    }
    #endregion // Override

    private void UseLeverEnd()
    {
        Sprite_OnOff();

        if (m_isUseGearParts)
        {
            m_Gear.AnimationName = "ani_1_3";

            // Expects affectedObjs[0] to carry an Obj_Door component.
            var door = affectedObjs[0].GetComponent<Obj_Door>();
            
            // Only when this returns true are the unlock call, the two Find calls, the sound and
            // hint 3 applied.
            if (door.Get_IsPuzzle_UnLock())
            {
                door.Set_IsPuzzle_UnLock();
                door.Find();
                door.Find();

                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);

                Hint_Controller.GetInstance().Set_HintClear(3);
            }

        }
        else
        {
            m_Gear.AnimationName = "ani_1_1";
        }

        COMMON.Common.Shared.m_isPopupAni = false;
    }

    public void Set_UseGearParts()
    {
        m_isUseGearParts = true;
        m_Gear.AnimationName = "ani_1_3";
    }

    public void Set_UseNotGearParts()
    {
        m_isUseGearParts = false;
        m_Gear.AnimationName = "ani_1_1";
    }
}
