/*
 * A six-button order lock. Each press pushes a button down and records its index, and the sixth
 * press compares the recorded order with m_Button_SolutionList. A match shows the success screen,
 * sets m_IsSuccess, reports step 0 and clears hint 7. A miss runs ErrorLoop, which blocks input
 * through Common.Shared.m_isPopupAni, fades the error image, then raises every button and restarts
 * entry.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class S20_Popup_8 : UI_Popup_Base
{
    [SerializeField]
    GameObject m_ScreenSuccess;
    [SerializeField]
    UI2DSprite m_ScreenError;

    [SerializeField]
    List<GameObject> m_Button_Up_List = new List<GameObject>();
    [SerializeField]
    List<GameObject> m_Button_Down_List = new List<GameObject>();
    /// <summary>
    /// Required order by index. Touch_Button_N passes N-1, so the buttons must be pressed as 4, 6,
    /// 2, 1, 3, 5.
    /// </summary>
    private List<int> m_Button_SolutionList = new List<int>();
    private List<int> m_ButtonCountList = new List<int>();
    private int m_ButtonCountIndex = 0;
    private int m_ButtonListIndex = 0;

    [SerializeField]
    AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer = 0.0f;
    private float m_ErrorTime = 1.0f;

    void Start()
    {
        m_Button_SolutionList.Add(3);
        m_Button_SolutionList.Add(5);
        m_Button_SolutionList.Add(1);
        m_Button_SolutionList.Add(0);
        m_Button_SolutionList.Add(2);
        m_Button_SolutionList.Add(4);

        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
    }

    #region Button_Touch_Func
    private void Set_Button(int _index)
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);

        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        // Presses after the sixth are ignored until ErrorLoop resets the index.
        if (m_ButtonCountIndex + 1 <= 6)
        {
            m_Button_Up_List[_index].SetActive(false);
            m_Button_Down_List[_index].SetActive(true);
            m_ButtonCountList[m_ButtonCountIndex] = _index;
            m_ButtonCountIndex++;

            // The check runs only once all six slots hold a press.
            if (m_ButtonCountIndex >= 6)
                SolutionCheck_Button();
        }
    }

    public void Touch_Button_1()
    {
        Set_Button(0);
    }

    public void Touch_Button_2()
    {
        Set_Button(1);
    }

    public void Touch_Button_3()
    {
        Set_Button(2);
    }

    public void Touch_Button_4()
    {
        Set_Button(3);
    }

    public void Touch_Button_5()
    {
        Set_Button(4);
    }

    public void Touch_Button_6()
    {
        Set_Button(5);
    }
    #endregion // Button_Touch_Func

    public void SolutionCheck_Button()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
            return;

        bool isSuccess = true;

        for (int i = 0; i < m_Button_SolutionList.Count; i++)
        {
            if (m_Button_SolutionList[i] != m_ButtonCountList[i])
            {
                isSuccess = false;
                break;
            }
        }

        if (isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);

            m_IsSuccess = true;
            m_ScreenSuccess.SetActive(true);
            m_SuccessFunc(0);

            Hint_Controller.GetInstance().Set_HintClear(7);
        }
        else //실패 시.
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);

            StartCoroutine("ErrorLoop");
        }
    }

    IEnumerator ErrorLoop()
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        m_ScreenError.gameObject.SetActive(true);

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            // Opacity follows m_AnimationCurve over elapsed time divided by m_ErrorTime, which is
            // one second.
            m_ScreenError.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate((float)m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.0f;
        m_ErrorTimer = 0.0f;

        m_ScreenError.gameObject.SetActive(false);

        // m_ButtonCountList is left as it is, because the next attempt overwrites all six entries
        // before the next check.
        for (int i = 0; i < m_Button_Up_List.Count; i++)
        {
            m_Button_Up_List[i].SetActive(true);
            m_Button_Down_List[i].SetActive(false);
        }

        m_ButtonCountIndex = 0;

        COMMON.Common.Shared.m_isPopupAni = false;
    }
}
