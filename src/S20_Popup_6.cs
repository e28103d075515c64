/*
 * Two independent sequence locks in one popup. Left and right arrow presses fill six slots that
 * are compared with a fixed pattern. A match swaps covers and disables the arrow colliders, and a
 * miss runs ErrorLoop to clear the slots and fade an error image. Five buttons must be pressed in
 * a fixed order. A match sets m_IsSuccess and shows the third cover, and a miss raises the buttons
 * again after a quarter second. Common.Shared.m_isPopupAni blocks input during both failure
 * delays, and Get_Item reports step 2.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using COMMON;

public class S20_Popup_6 : UI_Popup_Base
{
    [SerializeField]
    List<UI2DSprite> m_ArrowList = new List<UI2DSprite>();
    [SerializeField]
    List<Sprite> m_ArrowImageList = new List<Sprite>();
    /// <summary>
    /// Required arrow order, filled in Start, where 0 is left and 1 is right: left, right, left,
    /// right, right, left.
    /// </summary>
    private List<int> m_ArrowCount_SolutionList = new List<int>();
    /// <summary>
    /// Entered arrows, -1 while a slot is empty.
    /// </summary>
    private List<int> m_ArrowCountList = new List<int>();
    private int m_ArrowCountIndex = 0;
    private int m_ArrowListIndex = 0;
    [SerializeField]
    GameObject m_ScreenArrow;
    [SerializeField]
    UI2DSprite m_ScreenError;

    [SerializeField]
    List<GameObject> m_Button_Up_List = new List<GameObject>();
    [SerializeField]
    List<GameObject> m_Button_Down_List = new List<GameObject>();
    /// <summary>
    /// Required button order by index. Touch_Button_N passes N-1, so the buttons must be pressed as
    /// 4, 3, 5, 1, 2.
    /// </summary>
    private List<int> m_Button_SolutionList = new List<int>();
    private List<int> m_ButtonCountList = new List<int>();
    private int m_ButtonCountIndex = 0;
    private int m_ButtonListIndex = 0;

    [SerializeField]
    AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer = 0.0f;
    private float m_ErrorTime = 1.0f;

    [SerializeField]
    GameObject m_Cover_1;
    [SerializeField]
    GameObject m_Cover_2;
    [SerializeField]
    GameObject m_Cover_3;
    /// <summary>
    /// Set once the arrow pattern matches. After that, Set_Arrow only plays its sound.
    /// </summary>
    private bool m_IsArrowSuccess = false;
    [SerializeField]
    List<Collider2D> m_ArrowButton_ColliderList = new List<Collider2D>();

    void Start()
    {
        m_ArrowCount_SolutionList.Add(0);
        m_ArrowCount_SolutionList.Add(1);
        m_ArrowCount_SolutionList.Add(0);
        m_ArrowCount_SolutionList.Add(1);
        m_ArrowCount_SolutionList.Add(1);
        m_ArrowCount_SolutionList.Add(0);

        m_ArrowCountList.Add(-1);
        m_ArrowCountList.Add(-1);
        m_ArrowCountList.Add(-1);
        m_ArrowCountList.Add(-1);
        m_ArrowCountList.Add(-1);
        m_ArrowCountList.Add(-1);

        m_Button_SolutionList.Add(3);
        m_Button_SolutionList.Add(2);
        m_Button_SolutionList.Add(4);
        m_Button_SolutionList.Add(0);
        m_Button_SolutionList.Add(1);

        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
        m_ButtonCountList.Add(-1);
    }

    #region Touch_Func
    private void Set_Arrow(int _index)
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);

        if (m_IsArrowSuccess || Common.Shared.m_isPopupAni)
            return;

        if (m_ArrowCountIndex + 1 <= 6)
        {
            m_ArrowList[m_ArrowCountIndex].sprite2D = m_ArrowImageList[_index];
            m_ArrowList[m_ArrowCountIndex].gameObject.SetActive(true);
            m_ArrowCountList[m_ArrowCountIndex] = _index;
            m_ArrowCountIndex++;

            // The check runs only after all six slots are filled, so the comparison never sees a
            // -1.
            if (m_ArrowCountIndex >= 6)
                SolutionCheck_Arrow();
        }
    }

    public void Touch_Arrow_Left()
    {
        Set_Arrow(0);
    }

    public void Touch_Arrow_Right()
    {
        Set_Arrow(1);
    }
    #endregion // Touch_Func

    public void SolutionCheck_Arrow()
    {
        if (m_IsArrowSuccess || Common.Shared.m_isPopupAni)
            return;

        bool isSuccess = true;

        for (int i = 0; i < m_ArrowCount_SolutionList.Count; i++)
        {
            if (m_ArrowCount_SolutionList[i] != m_ArrowCountList[i])
            {
                isSuccess = false;
                break;
            }
        }

        if (isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);

            m_IsArrowSuccess = true;
            m_Cover_1.SetActive(false);
            m_Cover_2.SetActive(true);

            // The arrow colliders are switched off so the solved pattern cannot be entered again.
            for (int i = 0; i < m_ArrowButton_ColliderList.Count; i++)
                m_ArrowButton_ColliderList[i].enabled = false;

            m_SuccessFunc(0);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
            StartCoroutine("ErrorLoop");
        }
    }

    IEnumerator ErrorLoop()
    {
        // Set before clearing, so taps during the fade are ignored by both Set_Arrow and
        // Set_Button.
        Common.Shared.m_isPopupAni = true;
        m_ScreenError.gameObject.SetActive(true);

        for (int i = 0; i < m_ArrowList.Count; i++)
        {
            m_ArrowList[i].gameObject.SetActive(false);
            m_ArrowCountList[i] = -1;
            m_ArrowCountIndex = 0;
        }

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_ScreenError.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate((float)m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        // The timer is reset so the next miss fades for the full second again.
        m_ErrorTime = 1.0f;
        m_ErrorTimer = 0.0f;

        m_ScreenError.gameObject.SetActive(false);
        Common.Shared.m_isPopupAni = false;
    }

    #region Button_Touch_Func
    private void Set_Button(int _index)
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

        // m_IsSuccess is set only by the button lock, so a solved arrow pattern does not stop
        // button input.
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
            return;

        if (m_ButtonCountIndex + 1 <= 5)
        {
            // A pressed button stays down. Pressing it again still records its index, and that
            // attempt cannot match, since the required order uses each index once.
            m_Button_Up_List[_index].SetActive(false);
            m_Button_Down_List[_index].SetActive(true);
            m_ButtonCountList[m_ButtonCountIndex] = _index;
            m_ButtonCountIndex++;

            if (m_ButtonCountIndex >= 5)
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
    #endregion // Button_Touch_Func

    public void SolutionCheck_Button()
    {
        if (m_IsSuccess || Common.Shared.m_isPopupAni)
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
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);

            m_IsSuccess = true;
            m_Cover_3.SetActive(true);
            m_SuccessFunc(1);
            Hint_Controller.GetInstance().Set_HintClear(6);
        }
        else //실패 시.
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

            // Input stays blocked during the 0.25 s FailEnd delay, so the last press is seen
            // before every button pops up.
            COMMON.Common.Shared.m_isPopupAni = true;
            Invoke("FailEnd", 0.25f);
        }
    }

    private void FailEnd()
    {
        // Walks every button, relying on the up, down and count lists all having five entries.
        for (int i = 0; i < m_Button_Up_List.Count; i++)
        {
            m_Button_Up_List[i].SetActive(true);
            m_Button_Down_List[i].SetActive(false);
            m_ButtonCountList[i] = -1;
        }

        m_ButtonCountIndex = 0;

        COMMON.Common.Shared.m_isPopupAni = false;
    }

    #region Touch_Func
    public void Get_Item()
    {
        m_SuccessFunc(2);
    }
    #endregion // Touch_Func
}
