/*
 * Runs a puzzle of four frames, each of which tilts through three positions when tapped. Every tap
 * advances that frame's index, sets its world Z rotation and calls SolutionCheck, which succeeds
 * when the four indices read 1, 2, 2, 1. Success sets m_IsSuccess, after which taps are ignored,
 * and reports step 0.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * S8_Popup_1.cs
 * 스테이지 8 에서 1번 패널
 */
public class S8_Popup_1 : UI_Popup_Base
{
    [SerializeField] List<Transform> m_FrameList = new List<Transform>();
    /// <summary>
    /// One index per frame in m_FrameList; it is serialized, so the starting indices come from the
    /// inspector.
    /// </summary>
    [SerializeField] List<int> m_FrameRotationIndexList = new List<int>();

    public void Set_Frame_1()
    {
        if(m_IsSuccess)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton); // #006_2;
        m_FrameRotationIndexList[0]++;
        // The index cycles 0 → 1 → 2 → 0, mapped to 0, +10 and -10 degrees, so three taps bring a
        // frame back to level.
        if(m_FrameRotationIndexList[0] > 2)
            m_FrameRotationIndexList[0] = 0;

        // eulerAngles sets the world rotation, overriding any rotation inherited from parent
        // objects.
        if(m_FrameRotationIndexList[0] == 1)
            this.m_FrameList[0].eulerAngles = new Vector3(0f, 0f, 10f);
        else if(m_FrameRotationIndexList[0] == 0)
            this.m_FrameList[0].eulerAngles = new Vector3(0f, 0f, 00f);
        else if(m_FrameRotationIndexList[0] == 2)
            this.m_FrameList[0].eulerAngles = new Vector3(0f, 0f, -10f);

        // Checked after each tap, so the tap that completes the pattern triggers success at once.
        SolutionCheck();
    }

    public void Set_Frame_2()
    {
        // Once the puzzle is solved, the frames stop responding and keep the winning tilt.
        if(m_IsSuccess)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton); // #006_2;

        m_FrameRotationIndexList[1]++;
        if(m_FrameRotationIndexList[1] > 2)
            m_FrameRotationIndexList[1] = 0;

        if(m_FrameRotationIndexList[1] == 1)
            this.m_FrameList[1].eulerAngles = new Vector3(0f, 0f, 10f);
        else if(m_FrameRotationIndexList[1] == 0)
            this.m_FrameList[1].eulerAngles = new Vector3(0f, 0f, 00f);
        else if(m_FrameRotationIndexList[1] == 2)
            this.m_FrameList[1].eulerAngles = new Vector3(0f, 0f, -10f);

        SolutionCheck();
    }

    public void Set_Frame_3()
    {
        if(m_IsSuccess)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton); // #006_2;

        m_FrameRotationIndexList[2]++;
        if(m_FrameRotationIndexList[2] > 2)
            m_FrameRotationIndexList[2] = 0;

        if(m_FrameRotationIndexList[2] == 1)
            this.m_FrameList[2].eulerAngles = new Vector3(0f, 0f, 10f);
        else if(m_FrameRotationIndexList[2] == 0)
            this.m_FrameList[2].eulerAngles = new Vector3(0f, 0f, 00f);
        else if(m_FrameRotationIndexList[2] == 2)
            this.m_FrameList[2].eulerAngles = new Vector3(0f, 0f, -10f);

        SolutionCheck();
    }

    public void Set_Frame_4()
    {
        if(m_IsSuccess)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton); // #006_2;

        m_FrameRotationIndexList[3]++;
        if(m_FrameRotationIndexList[3] > 2)
            m_FrameRotationIndexList[3] = 0;

        if(m_FrameRotationIndexList[3] == 1)
            this.m_FrameList[3].eulerAngles = new Vector3(0f, 0f, 10f);
        else if(m_FrameRotationIndexList[3] == 0)
            this.m_FrameList[3].eulerAngles = new Vector3(0f, 0f, 00f);
        else if(m_FrameRotationIndexList[3] == 2)
            this.m_FrameList[3].eulerAngles = new Vector3(0f, 0f, -10f);

        SolutionCheck();
    }

    void SolutionCheck()
    {
        bool isCheck = true;;
        // The solved pattern is +10, -10, -10, +10 degrees. Every frame is checked, and any
        // mismatch leaves the puzzle open.
        if(m_FrameRotationIndexList[0] != 1)
            isCheck = false;
        if(m_FrameRotationIndexList[1] != 2)
            isCheck = false;
        if(m_FrameRotationIndexList[2] != 2)
            isCheck = false;
        if(m_FrameRotationIndexList[3] != 1)
            isCheck = false;

        if(isCheck) // #006_6
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off); // #006_6
            m_IsSuccess = true;
            this.m_SuccessFunc(0);
        }
    }
}
