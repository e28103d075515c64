/*
 * Implements a four-digit combination lock. Each of four buttons cycles its digit from 0 to 9 and
 * swaps that slot's sprite. SolutionCheck joins the digits into a string and compares it with the
 * stored code; on a match it shows the blue object and calls m_SuccessFunc(0). m_IsSuccess freezes
 * the wheels and the check once the lock is solved.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class S18_Popup_7 : UI_Popup_Base
{
    private const string m_Solution = "4732";
    [ SerializeField ] private GameObject m_Blue;
    [ SerializeField ] private List<Sprite> m_NumImageList = new List< Sprite >();
    [ SerializeField ] private List< UI2DSprite > m_NumList = new List< UI2DSprite >();

    /// <summary>
    /// Current digit of each wheel, filled with four zeros in Start, so the lock starts at 0000.
    /// </summary>
    private List<int> m_NumCountList = new List< int >();
    private StringBuilder m_SolutionString = new StringBuilder();

    void Start()
    {
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }
    #region Func
    private void Touch_NumPad(int _index)
    {
        if(m_IsSuccess) return;
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
        m_NumCountList[_index]++;

        if (m_NumCountList[_index] > 9) m_NumCountList[_index] = 0;
        // The digit doubles as the sprite index, so m_NumImageList needs ten sprites ordered 0 to
        // 9; after 9 the digit wraps to 0.
        m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];
    }

    #endregion
    #region Input_Func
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
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
        if(m_IsSuccess) return;
        // The builder is reused for every check, so it is emptied first; wheels showing 4, 7, 3, 2
        // produce the string "4732".
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for(int i = 0; i < m_NumCountList.Count; i++)
        {
            m_SolutionString.Append(m_NumCountList[i]);
        }

        if(m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
            m_Blue.SetActive(true);
            m_IsSuccess = true;
            m_SuccessFunc(0);
            Hint_Controller.GetInstance().Set_HintClear(8);
        }
    }
    #endregion
}
