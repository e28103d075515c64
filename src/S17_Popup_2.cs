/*
 * Checks a four-digit code lock. Each of the four wheels cycles through 0 to 9 when tapped and
 * shows a matching sprite. SolutionCheck joins the digits into a string and compares it with
 * m_Solution. A match opens the cover and stops further input.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S17_Popup_2 : UI_Popup_Base {
    // 정답.
    private const string m_Solution = "9145";
    // 숫자 바꿔치기 할 스프라이트 리스트.
    [SerializeField] private List<Sprite> m_NumImageList = new List<Sprite>();
    // 내 숫자 리스트.
    [SerializeField] private List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    // 몇번째 이미지인지 숫자로 체크.
    private List<int> m_NumCountList = new List<int>();
    /// <summary>
    /// Reused for each check and cleared before the digits are joined.
    /// </summary>
    private StringBuilder m_SolutionString = new StringBuilder();
    // 표지판 덮는거.
    [SerializeField] private GameObject m_CoverClose = null;
    // 표지판 여는거.
    [SerializeField] private GameObject m_CoverOpen = null;




    // Use this for initialization
    void Start () {
        // All four wheels start at 0, and Touch_NumPad needs these entries to exist.
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }




    private void Touch_NumPad(int _index)
    {
        // 정답이면 리턴.
        if (m_IsSuccess) {
            return;
        }

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
        m_NumCountList[_index]++;
        // Wraps 9 back to 0, so m_NumImageList needs sprites for indexes 0 to 9.
        if(m_NumCountList[_index] > 9) {
            m_NumCountList[_index] = 0;
        }
        m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];
    }

    public void Touch_NumPad_1()
    {
        Touch_NumPad(0);
    }
    public void Touch_NumPad_2()
    {
        Touch_NumPad(1);
    }
    public void Touch_NumPad_3()
    {
        Touch_NumPad(2);
    }
    public void Touch_NumPad_4()
    {
        Touch_NumPad(3);
    }


    public void SolutionCheck()
    {
        // The press sound plays even when the lock is already open.
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
        // 정답이면 리턴.
        if (m_IsSuccess) {
            return;
        }

        m_SolutionString.Remove(0, m_SolutionString.Length);

        for(int i = 0; i < m_NumCountList.Count; i++) {
            // Each digit is appended as text in wheel order. For example, wheels at 9, 1, 4 and 5
            // give "9145", which matches m_Solution.
            m_SolutionString.Append(m_NumCountList[i]);
        }

        if (m_Solution.Equals(m_SolutionString.ToString())) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
            m_CoverClose.SetActive(false);
            m_CoverOpen.SetActive(true);
            m_IsSuccess = true;
        }
    }
}
