/*
 * Runs a bucket puzzle popup that advances in a fixed order. Driving a nail into each of two slots
 * reveals the hammer spot. The hammer hides the broken bucket and reports step 0. Water then fills
 * the bucket and reports step 1, and taking the bucket reports step 2. Water taps lock input
 * through the shared m_isPopupAni flag until an Invoke callback clears it.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S12_Popup_5 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Nail_1_Collider;
    [SerializeField] private GameObject m_Nail_2_Collider;
    [SerializeField] private GameObject m_Nail_1_Obj;
    [SerializeField] private GameObject m_Nail_2_Obj;
    [SerializeField] private GameObject m_BucketBroken_Obj;
    [SerializeField] private GameObject m_HammerCollider;
    [SerializeField] private Collider2D m_BucketCollider;
    [SerializeField] private SkeletonAnimation m_Water;

    /// <summary>
    /// Set by Get_Bucket; once true, Use_Water returns at once, so the water can't be animated
    /// again after the bucket is taken.
    /// </summary>
    bool m_isGetBucketItem;

    public void Use_Water()
    {
        if (Common.Shared.m_isPopupAni || m_isGetBucketItem)
            return;

        // While the broken bucket is still shown, the water plays woff_ani and returns to w1_ani
        // with no step reported. Only after Use_Hammer hides that object does the filling branch
        // run.
        if (m_BucketBroken_Obj.activeSelf)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);
            Common.Shared.m_isPopupAni = true;
            m_Water.AnimationName = "woff_ani";
            Invoke("woffAniEnd", 3.333f);
        }
        else
        {
            // A bucket already in wfull_ani ignores more water, so step 1 is reported once.
            if (m_Water.AnimationName.Equals("wfull_ani"))
                return;

            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);
            Common.Shared.m_isPopupAni = true;
            m_Water.AnimationName = "won_ani";
            Invoke("wonAniEnd", 3.167f);
        }
    }

    void woffAniEnd()
    {
        m_Water.AnimationName = "w1_ani";
        Common.Shared.m_isPopupAni = false;
    }

    void wonAniEnd()
    {
        // The bucket collider is enabled only here, so the bucket can be picked up only once it is
        // full.
        m_BucketCollider.enabled = true;
        m_Water.AnimationName = "wfull_ani";
        Common.Shared.m_isPopupAni = false;
        m_SuccessFunc(1);
    }

    public void Use_Nail_1()
    {
        if(m_Nail_1_Collider.activeSelf && Inventory.Shared.IsUsingItem("s2_nail"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Nail_1_Obj.SetActive(true);
            m_Nail_1_Collider.SetActive(false);
            // Both nail handlers share this check: the hammer spot appears once both nail
            // colliders are hidden, whichever nail went in last.
            HammerColliderCheck();
        }
    }

    public void Use_Nail_2()
    {
        if (m_Nail_2_Collider.activeSelf && Inventory.Shared.IsUsingItem("s2_nail"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Nail_2_Obj.SetActive(true);
            m_Nail_2_Collider.SetActive(false);
            HammerColliderCheck();
        }
    }

    void HammerColliderCheck()
    {
        if (!m_Nail_1_Collider.activeSelf && !m_Nail_2_Collider.activeSelf)
        {
            m_HammerCollider.SetActive(true);
        }
    }

    public void Use_Hammer()
    {
        if (m_HammerCollider.activeSelf && Inventory.Shared.IsUsingItem("s2_hammer"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            // Hiding the broken bucket is what switches Use_Water to its filling branch. Unlike
            // the nails, the hammer is not removed from the inventory.
            m_BucketBroken_Obj.SetActive(false);
            m_HammerCollider.SetActive(false);
            m_SuccessFunc(0);
            Hint_Controller.GetInstance().Set_HintClear(5);
        }
    }

    public void Get_Bucket()
    {
        m_Water.AnimationName = "w1_ani";
        m_isGetBucketItem = true;
        // Both nails are hidden along with the bucket. Their colliders stay hidden, so the nail
        // steps can't run again.
        m_Nail_1_Obj.SetActive(false);
        m_Nail_2_Obj.SetActive(false);
        m_SuccessFunc(2);
    }
}
