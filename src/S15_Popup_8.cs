/*
 * Runs a timed pin lock. Each pin, when used, turns to 90 degrees, counts as set and loses its
 * collider. Then Invoke resets it after its own delay of 3, 1, 2 or 4 seconds. Cover_Open opens
 * the cover only while all four pins are set at the same moment, and then cancels the pending
 * resets so the pins stay set. After opening, Use_Item accepts coal, changes the fire animation
 * and reports the second step.
 */
using UnityEngine;
using System.Collections.Generic;
using COMMON;
using Spine.Unity;

public class S15_Popup_8 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Cover_Close;
    [SerializeField]
    private GameObject m_Cover_Open;
    [SerializeField]
    private Collider2D m_Use_ItemAreaCollider;
    [SerializeField]
    private SkeletonAnimation m_Spine_Fire;
    [SerializeField]
    private GameObject m_Coal;
    [SerializeField]
    private List<Transform> m_PinList = new List<Transform>();
    [SerializeField]
    private List<Collider2D> m_PinColliderList = new List<Collider2D>();

    /// <summary>
    /// One flag per pin, parallel to m_PinList and m_PinColliderList. Start adds all four, so the
    /// Use_Pin methods must not run before it.
    /// </summary>
    private List<bool> m_PinCheckList = new List<bool>();

    private void Start()
    {
        m_PinCheckList.Add(false);
        m_PinCheckList.Add(false);
        m_PinCheckList.Add(false);
        m_PinCheckList.Add(false);
    }

    public void Cover_Open()
    {
        if (m_IsSuccess)
            return;

        bool check = true;

        // Every flag must be true at once. For example, pins used in the order 4, 1, 3, 2 within
        // about a second are all still set, because each delay outlasts the ones used after it.
        for (int i = 0; i < m_PinCheckList.Count; i++)
        {
            if (!m_PinCheckList[i])
            {
                check = false;
                break;
            }
        }


        if (check)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_WateringPot);
            // Stops every pending Pin_N_End call on this component, so the pins are not reset
            // after the cover opens.
            CancelInvoke();
            m_Cover_Close.SetActive(false);
            m_Cover_Open.SetActive(true);
            m_Use_ItemAreaCollider.enabled = true;
            m_Spine_Fire.gameObject.SetActive(true);
            m_IsSuccess = true;
            m_SuccessFunc(0);
        }
    }

    public void Use_Pin_1()
    {
        // A pin that is already set ignores use until its reset runs, so its timer cannot be
        // restarted early.
        if (m_PinCheckList[0])
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
        m_PinList[0].eulerAngles = new Vector3(0, 0, 90f);
        m_PinCheckList[0] = true;
        m_PinColliderList[0].enabled = false;
        // The reset is called by method name after 3 seconds. Renaming Pin_1_End breaks it without
        // an error.
        Invoke("Pin_1_End", 3.0f);
    }

    private void Pin_1_End()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
        // Resets pins 1 and 2 to 180 degrees and pins 3 and 4 to 0 degrees, and enables their
        // colliders again.
        m_PinList[0].eulerAngles = new Vector3(0, 0, 180f);
        m_PinCheckList[0] = false;
        m_PinColliderList[0].enabled = true;
    }

    public void Use_Pin_2()
    {
        if (m_PinCheckList[1])
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
        m_PinList[1].eulerAngles = new Vector3(0, 0, 90f);
        m_PinCheckList[1] = true;
        m_PinColliderList[1].enabled = false;
        Invoke("Pin_2_End", 1.0f);
    }

    private void Pin_2_End()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
        m_PinList[1].eulerAngles = new Vector3(0, 0, 180f);
        m_PinCheckList[1] = false;
        m_PinColliderList[1].enabled = true;
    }

    public void Use_Pin_3()
    {
        if (m_PinCheckList[2])
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
        m_PinList[2].eulerAngles = new Vector3(0, 0, 90f);
        m_PinCheckList[2] = true;
        m_PinColliderList[2].enabled = false;
        Invoke("Pin_3_End", 2.0f);
    }

    private void Pin_3_End()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
        m_PinList[2].eulerAngles = new Vector3(0, 0, 0);
        m_PinCheckList[2] = false;
        m_PinColliderList[2].enabled = true;
    }

    public void Use_Pin_4()
    {
        if (m_PinCheckList[3])
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
        m_PinList[3].eulerAngles = new Vector3(0, 0, 90f);
        m_PinCheckList[3] = true;
        m_PinColliderList[3].enabled = false;
        Invoke("Pin_4_End", 4.0f);
    }

    private void Pin_4_End()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
        m_PinList[3].eulerAngles = new Vector3(0, 0, 0);
        m_PinCheckList[3] = false;
        m_PinColliderList[3].enabled = true;
    }

    public void Use_Item()
    {
        // This method does not check m_IsSuccess. It acts whenever coal is the item in use.
        if (Inventory.Shared.IsUsingItem("s5_coal"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            // Replaces the animation on track 0 with the looping ani_2.
            m_Spine_Fire.state.SetAnimation(0, "ani_2", true);
            m_Coal.SetActive(true);
            m_SuccessFunc(1);
            Hint_Controller.GetInstance().Set_HintClear(3);
        }
    }
}
