using UnityEngine;
using System.Collections.Generic;
using System;
using COMMON;

/// <summary>
/// S2_PuzzlePopup_3 팝업 숫자맞추기
/// </summary>
public class S2_PuzzlePopup_3 : UI_Popup_Base
{
    /// <summary>
    /// 숫자 솔루션
    /// </summary>
    const string m_Solution = "7739";

    /// <summary>
    /// 자물쇠 위로향하는 버튼
    /// </summary>
    [SerializeField]
    private GameObject m_ButtonUp = null;

    /// <summary>
    /// 자물쇠 아래로향하는 버튼 (눌려진 모양)
    /// </summary>
    [SerializeField]
    private GameObject m_ButtonDown = null;

    /// <summary>
    /// 자물쇠 활짝 오픈
    /// </summary>
    [SerializeField]
    private GameObject m_CoverLock = null;

    /// <summary>
    /// 자물쇠 열림
    /// </summary>
    [SerializeField]
    private GameObject m_CoverOpen = null;

    /// <summary>
    /// 누르는 숫자 리스트
    /// </summary>
    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    /// <summary>
    /// 숫자 이미지 리스트
    /// </summary>
    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    /// <summary>
    /// 누르는 숫자 세는 리스트
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    /// <summary>
    /// 솔루션 스트링 빌더
    /// </summary>
    private System.Text.StringBuilder m_SolutionString = new System.Text.StringBuilder();

    /// <summary>
    /// 초기화
    /// </summary>
    void Start()
    {
        // Four dial values, each 0-9, in the same order as m_NumList and the solution digits.
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }

    /// <summary>
    /// 숫자 패드
    /// </summary>
    public void Touch_NumPad_1()
    {
        // Dials lock once the cover is open.
        if (m_CoverOpen.activeSelf)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);

        m_NumCountList[0]++;

        // Wraps 9 back to 0; m_NumImageList needs at least ten sprites indexed by digit.
        if (m_NumCountList[0] > 9)
            m_NumCountList[0] = 0;

        m_NumList[0].sprite2D = m_NumImageList[m_NumCountList[0]];
    }

    /// <summary>
    /// 숫자 패드
    /// </summary>
    public void Touch_NumPad_2()
    {
        if (m_CoverOpen.activeSelf)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);

        m_NumCountList[1]++;

        if (m_NumCountList[1] > 9)
            m_NumCountList[1] = 0;

        m_NumList[1].sprite2D = m_NumImageList[m_NumCountList[1]];
    }

    /// <summary>
    /// 숫자 패드
    /// </summary>
    public void Touch_NumPad_3()
    {
        if (m_CoverOpen.activeSelf)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);

        m_NumCountList[2]++;

        if (m_NumCountList[2] > 9)
            m_NumCountList[2] = 0;

        m_NumList[2].sprite2D = m_NumImageList[m_NumCountList[2]];
    }

    /// <summary>
    /// 숫자 패드
    /// </summary>
    public void Touch_NumPad_4()
    {
        if (m_CoverOpen.activeSelf)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);

        m_NumCountList[3]++;

        if (m_NumCountList[3] > 9)
            m_NumCountList[3] = 0;

        m_NumList[3].sprite2D = m_NumImageList[m_NumCountList[3]];
    }

    /// <summary>
    /// 자물쇠 오픈
    /// </summary>
    public void SolutionCheck()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        // Clears the builder so digits from an earlier check are not kept.
        m_SolutionString.Remove(0, m_SolutionString.Length);

        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            // Each dial is a single digit, so four appends give exactly four characters, e.g.
            // 7,7,3,9 -> "7739".
            m_SolutionString.Append(m_NumCountList[i]);
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);

        // A wrong code gives only the sound above, with no damage or reset.
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);

            Hint_Controller.GetInstance().Set_HintClear(4);

            m_SuccessFunc(0);

            Hint_Controller.GetInstance().Set_HintClear(1);

            // Hides the whole button group through the parent of m_ButtonUp.
            m_ButtonUp.transform.parent.gameObject.SetActive(false);

            m_CoverLock.SetActive(false);

            m_CoverOpen.SetActive(true);
        }
    }

    /// <summary>
    /// 버튼 누른 이미지가 나오며 버튼 감지하지 못함
    /// </summary>
    public void Press_Lock()
    {
        if (m_ButtonUp.activeSelf)
        {
            m_ButtonUp.SetActive(false);
            m_ButtonDown.SetActive(true);
        }
    }

    /// <summary>
    /// 다시 초기상태로 돌아오는 놓을 수 있는 버튼 모양
    /// </summary>
    public void Release_Lock()
    {
        if (m_ButtonDown.activeSelf)
        {
            m_ButtonUp.SetActive(true);
            m_ButtonDown.SetActive(false);
        }
    }
}
