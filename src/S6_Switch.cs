/*
 * Trap switch that first needs the s6_spanner item. Tapping without it triggers the trap damage,
 * while using it changes the trap animation and unlocks later taps. Once unlocked, the first tap
 * flips the lever on, shows the tablet, changes the m_Wifi animation and clears hint 3.
 */
using UnityEngine;

public class S6_Switch : Obj_ExistHidedItem
{
    [SerializeField] private Spine.Unity.SkeletonAnimation m_Trap;
    [SerializeField] private Spine.Unity.SkeletonAnimation m_Wifi;

    [SerializeField] private GameObject m_Lever_Off;
    [SerializeField] private GameObject m_Lever_On;

    [SerializeField] private GameObject m_Tablet;

    bool m_SpannerOn;
    protected override bool IsCanFind()
    {
        if (!m_SpannerOn)
        {
            if (Inventory.Shared.IsUsingItem("s6_spanner"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);
                Inventory.Shared.RemoveUsingItem();

                m_Trap.AnimationName = "ani1_3";
                m_SpannerOn = true;
            }
            else
            {
                Select_Damage();
            }
            // Returns false even on the tap that uses the spanner, so the lever needs one more
            // tap.
            return false;
        }
        return true;
    }

    public override void Find()
    {
        if (IsCanFind())
        {
            // The lever stays on, so later taps do nothing.
            if (!m_Lever_On.activeSelf)
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);

                m_Lever_Off.SetActive(false);
                m_Lever_On.SetActive(true);
                m_Tablet.SetActive(true);
                m_Wifi.AnimationName = "ani2_2";
                Hint_Controller.GetInstance().Set_HintClear(3);
            }
        }
    }

    public void Select_Damage()
    {
        // Skipped while a damage is already playing; otherwise DamageEnd later restores the idle
        // trap animation.
        if (!DamageController.IsDamage)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
            m_Trap.AnimationName = "ani1_2";
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }
    void DamageEnd()
    {
        m_Trap.AnimationName = "ani1_1";
    }
}
