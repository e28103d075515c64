/*
 * Runs a six-button code lock. The lock only resets its buttons after three missing buttons are
 * installed: each empty slot (A, K, R) takes one inventory item. Each tap goes through Use_Button,
 * which shows the button as pressed and writes its index into a six-slot buffer. The sixth tap
 * calls SolutionCheck, which compares the buffer with a fixed order. A match opens the cover and
 * reports code 3. A mismatch sets the shared m_isPopupAni flag, which blocks further taps, and
 * runs ErrorLoop. ErrorLoop fades the error sprite, raises every button again and clears the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S13_Popup_2 : UI_Popup_Base
{
    /// <summary>
    /// Raised-state button visuals, indexed 0–5 in the same order as m_Push_ButtonList and the
    /// Use_Button_N handlers.
    /// </summary>
    [SerializeField]
    private List<GameObject> m_Pop_ButtonList = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_Push_ButtonList = new List<GameObject>();
    [SerializeField]
    private GameObject m_Empty_A, m_Empty_K, m_Empty_R;
    [SerializeField]
    private UI2DSprite m_Error;
    [SerializeField]
    private GameObject m_Success;
    [SerializeField]
    private GameObject m_CoverClose, m_CoverOpen;
    private bool m_A_Check, m_K_Check, m_R_Check;

    /// <summary>
    /// Start fills this list with six zeros so that Use_Button can assign indices 0–5; without them
    /// the indexer would throw.
    /// </summary>
    private List<int> m_Solution = new List<int>();
    /// <summary>
    /// Position of the next tap in m_Solution, from 0 to 5. SolutionCheck sets it back to 0 after
    /// every sixth tap.
    /// </summary>
    private int m_SolutionIndex;
    private float m_ErrorTime = 1.0f;
    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    /// <summary>
    /// Seconds elapsed in the current error fade. ErrorLoop resets it to 0 when the fade ends so
    /// the next failure replays the whole fade.
    /// </summary>
    private float m_ErrorTimer;

    private void Start()
    {
        m_Solution.Add(0);
        m_Solution.Add(0);
        m_Solution.Add(0);
        m_Solution.Add(0);
        m_Solution.Add(0);
        m_Solution.Add(0);
    }

    /// <summary>
    /// Taps are ignored once the lock is solved and while any popup animation, such as the error
    /// fade, holds the shared flag. Nothing here stops the same index from being recorded twice.
    /// </summary>
    private void Use_Button(int _index)
    {
        if (m_IsSuccess == true)
            return;

        if (COMMON.Common.Shared.m_isPopupAni == true)
            return;

        // ЛчПюЕх. РЉРЉЗђ АЅЖѓЕЮБт
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);

        m_Pop_ButtonList[_index].SetActive(false);
        m_Push_ButtonList[_index].SetActive(true);

        m_Solution[m_SolutionIndex] = _index;
        m_SolutionIndex += 1;

        // Example: tapping Use_Button_2, _4, _3, _6, _5, _1 records 1, 3, 2, 5, 4, 0, which is the
        // order SolutionCheck accepts.
        if (m_SolutionIndex == 6)
            SolutionCheck();
    }

    #region ИЖДдАЌРЬ ЙіЦА
    public void Use_Button_1()
    {
        Use_Button(0);
    }
    public void Use_Button_2()
    {
        Use_Button(1);
    }
    public void Use_Button_3()
    {
        Use_Button(2);
    }
    public void Use_Button_4()
    {
        Use_Button(3);
    }
    public void Use_Button_5()
    {
        Use_Button(4);
    }
    public void Use_Button_6()
    {
        Use_Button(5);
    }
    #endregion

    private void SolutionCheck()
    {
        // The index is reset before comparing, so the next round starts again at slot 0 on either
        // outcome and simply overwrites the old entries.
        m_SolutionIndex = 0;
        if (m_Solution[0] == 1 && m_Solution[1] == 3 && m_Solution[2] == 2 &&
            m_Solution[3] == 5 && m_Solution[4] == 4 && m_Solution[5] == 0)
        {
            // ЛчПюЕх.РќЧЯИщУтЧі
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
            
            m_IsSuccess = true;

            m_CoverClose.SetActive(false);
            m_CoverOpen.SetActive(true);
            m_Success.SetActive(true);
            m_Error.gameObject.SetActive(false);

            Hint_Controller.GetInstance().Set_HintClear(1);

            // Code 3 marks the solved lock. Codes 0–2 are the three installed buttons and 4 is
            // Get_Item.
            m_SuccessFunc(3);
        }
        else
        {
            // The flag is set before the coroutine starts so taps are rejected for the whole fade.
            // ErrorLoop clears it as its last step.
            COMMON.Common.Shared.m_isPopupAni = true;
            // The coroutine is started by name, so this string must keep matching the method name.
            StartCoroutine("ErrorLoop"); 
        }
    }

    /// <summary>
    /// The loop condition uses &lt;=, so the fade runs until the timer passes m_ErrorTime (1 s).
    /// The buttons reset only after that.
    /// </summary>
    private IEnumerator ErrorLoop()
    {
        // ЛчПюЕх
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            // The curve is sampled at the elapsed fraction from 0 to 1. For example, at 0.5 s the
            // alpha is 1 minus curve(0.5).
            m_Error.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.0f;
        m_ErrorTimer = 0;

        for (int i = 0; i < m_Push_ButtonList.Count; ++i)
            m_Push_ButtonList[i].SetActive(false);

        for (int i = 0; i < m_Pop_ButtonList.Count; ++i)
            m_Pop_ButtonList[i].SetActive(true);

        // ЛчПюЕх
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);

        COMMON.Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Acts only when the item in use is "s3_button_1". It consumes the item, shows push button 0,
    /// marks slot A and reports code 0. The K and R handlers follow the same pattern with their own
    /// item, button index and code.
    /// </summary>
    public void Use_Empty_A()
    {
        if (Inventory.Shared.IsUsingItem("s3_button_1") == true)
        {
            // ЛчПюЕх. РЏИЎ КЮЕњАЁДТМвИЎ
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);

            m_Push_ButtonList[0].SetActive(true);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Inventory.Shared.RemoveUsingItem();

            m_A_Check = true;

            Empty_Button_Check();

            m_SuccessFunc(0);
        }
    }

    public void Use_Empty_K()
    {
        if (Inventory.Shared.IsUsingItem("s3_button_3") == true)
        {
            // ЛчПюЕх. РЏИЎ КЮЕњАЁДТМвИЎ
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);

            // Slot K corresponds to button index 2 (Use_Button_3).
            m_Push_ButtonList[2].SetActive(true);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Inventory.Shared.RemoveUsingItem();

            m_K_Check = true;

            Empty_Button_Check();

            m_SuccessFunc(1);
        }
    }

    public void Use_Empty_R()
    {
        if (Inventory.Shared.IsUsingItem("s3_button_5") == true)
        {
            // ЛчПюЕх. РЏИЎ КЮЕњАЁДТМвИЎ
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);

            // Slot R corresponds to button index 4 (Use_Button_5).
            m_Push_ButtonList[4].SetActive(true);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Inventory.Shared.RemoveUsingItem();

            m_R_Check = true;

            Empty_Button_Check();

            m_SuccessFunc(2);
        }
    }

    /// <summary>
    /// Runs after each install but acts only once all three slots are filled. It then hides the
    /// empty-slot objects and sets every button back to raised, including the ones the installs
    /// showed pressed.
    /// </summary>
    private void Empty_Button_Check()
    {
        if (m_A_Check == true && m_K_Check == true && m_R_Check == true)
        {
            m_Empty_A.SetActive(false);
            m_Empty_K.SetActive(false);
            m_Empty_R.SetActive(false);

            for (int i = 0; i < m_Push_ButtonList.Count; ++i)
                m_Push_ButtonList[i].SetActive(false);

            for (int i = 0; i < m_Pop_ButtonList.Count; ++i)
                m_Pop_ButtonList[i].SetActive(true);

            // ЛчПюЕх
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
        }
    }

    public void Get_Item()
    {
        m_SuccessFunc(4);
    }
}
