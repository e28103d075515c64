/*
 * Runs a five-bone sliding puzzle. Each tap moves one bone one notch up or down across five fixed
 * heights, turning back at either end, and a tail tap checks all five notches. A wrong setting
 * wiggles the tail and unlocks input. The right one slides the tail, swaps the head, disables the
 * tail collider and reports step 0. Get_BlueBall then reports step 1 and shows the last head.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S12_Popup_6 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Head_1;
    [SerializeField] private GameObject m_Head_2;
    [SerializeField] private GameObject m_Head_3;
    [SerializeField] private Transform m_Tail;

    [SerializeField] private AnimationCurve m_AnimationCurve;

    [SerializeField] private List<Transform> m_BoneList = new List<Transform>();
    /// <summary>
    /// Local Y heights for notches 0 to 4, filled in Start; each bone's notch count indexes this
    /// list.
    /// </summary>
    List<float> m_BonePosYList = new List<float>();
    /// <summary>
    /// Current notch of each bone; every bone starts at notch 2, the middle height 14.
    /// </summary>
    List<int> m_BoneIndexCountList = new List<int>();
    /// <summary>
    /// Per bone, true while taps move it upward. It flips to false at notch 4 and back to true at
    /// notch 0.
    /// </summary>
    List<bool> m_Bone_TopChcekList = new List<bool>();

    float m_ErrorTimer;
    float m_ErrorTime = 0.6f;

    float m_SuccessTimer;
    float m_SuccessTime = 1.0f;

    void Start()
    {
        m_BonePosYList.Add(-26f);
        m_BonePosYList.Add(-7.5f);
        m_BonePosYList.Add(14f);
        m_BonePosYList.Add(32.6f);
        m_BonePosYList.Add(53.2f);

        m_BoneIndexCountList.Add(2);
        m_BoneIndexCountList.Add(2);
        m_BoneIndexCountList.Add(2);
        m_BoneIndexCountList.Add(2);
        m_BoneIndexCountList.Add(2);

        m_Bone_TopChcekList.Add(true);
        m_Bone_TopChcekList.Add(true);
        m_Bone_TopChcekList.Add(true);
        m_Bone_TopChcekList.Add(true);
        m_Bone_TopChcekList.Add(true);
    }

    void Use_Bone(int _index)
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);

        // The count steps first, then the height is set, then the direction flips at an end. From
        // the start: notch 2 goes up to 3 (Y 32.6), then 4 (Y 53.2, flip), then down through 3, 2,
        // 1 and 0 (flip again). The count therefore stays within 0 to 4.
        if(m_Bone_TopChcekList[_index] == true)
            m_BoneIndexCountList[_index] += 1;
        else
            m_BoneIndexCountList[_index] -= 1;

        m_BoneList[_index].localPosition = new Vector3(m_BoneList[_index].localPosition.x, m_BonePosYList[m_BoneIndexCountList[_index]], 0);

        if(m_Bone_TopChcekList[_index] == true)
        {
            if (m_BoneIndexCountList[_index] == 4)
                m_Bone_TopChcekList[_index] = false;
        }
        else
        {
            if (m_BoneIndexCountList[_index] == 0)
                m_Bone_TopChcekList[_index] = true;
        }
    }

    public void Touch_Bone_1() { Use_Bone(0); }

    public void Touch_Bone_2() { Use_Bone(1); }

    public void Touch_Bone_3() { Use_Bone(2); }

    public void Touch_Bone_4() { Use_Bone(3); }

    public void Touch_Bone_5() { Use_Bone(4); }

    public void Touch_Tail()
    {
        if (Common.Shared.m_isPopupAni)
            return;
        // The answer is notches 1, 4, 0, 3 and 0 for bones one to five. Both outcomes set
        // m_isPopupAni, so tail taps are ignored until the coroutine clears it.
        if (m_BoneIndexCountList[0] == 1 && m_BoneIndexCountList[1] == 4 && m_BoneIndexCountList[2] == 0 && m_BoneIndexCountList[3] == 3 && m_BoneIndexCountList[4] == 0)
        {
            Common.Shared.m_isPopupAni = true;
            StartCoroutine("SuccessLoop");
        }
        else
        {
            Common.Shared.m_isPopupAni = true;
            StartCoroutine("ErrorLoop");
        }
    }

    IEnumerator ErrorLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_WateringPot);
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            // The curve is evaluated at elapsed time divided by 0.6, and its value blends the tail
            // between X 269.9 and 279, so the curve's shape decides the wiggle.
            m_Tail.localPosition = Vector3.Lerp(new Vector3(269.9f, 14f, 0), new Vector3(279, 14f, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        // Both values are reset at the end so the next wrong tap replays the full motion.
        m_ErrorTime = 0.6f;
        m_ErrorTimer = 0;
        Common.Shared.m_isPopupAni = false;
    }

    IEnumerator SuccessLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);

        while (m_SuccessTimer <= m_SuccessTime)
        {
            yield return null;
            // The timer itself is the blend factor. Because it grows at twice real time, the tail
            // reaches X 298.7 in about half a second.
            m_Tail.localPosition = Vector3.Lerp(new Vector3(269.9f, 14f, 0), new Vector3(298.7f, 14f, 0), m_SuccessTimer);
            m_SuccessTimer += Time.deltaTime * 2;
        }

        m_SuccessTime = 1.0f;
        m_SuccessTimer = 0;
        m_Head_2.SetActive(true);
        m_Head_1.SetActive(false);
        // Turning off the tail's BoxCollider2D stops it taking touch hits once the puzzle is
        // solved.
        m_Tail.GetComponent<BoxCollider2D>().enabled = false;
        m_SuccessFunc(0);
        Hint_Controller.GetInstance().Set_HintClear(8);
        Common.Shared.m_isPopupAni = false;
    }

    public void Get_BlueBall()
    {
        m_SuccessFunc(1);
        m_Head_2.SetActive(false);
        m_Head_3.SetActive(true);
    }
}
