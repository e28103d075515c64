/*
 * A five-digit keypad popup. Using the keycard item reveals the keypad. Each digit press fills the
 * next of five slots, and the fifth digit triggers SolutionCheck. A match swaps the number screen
 * for the open screen. A miss starts ErrorLoop, which clears the slots and fades the error image
 * out, while Common.Shared.m_isPopupAni blocks further input.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using UnityEngine;
using COMMON;

public class S20_Popup_4 : UI_Popup_Base
{
    private const string m_Solution = "79581";

    [SerializeField]
    GameObject m_ButtonObj;

    [SerializeField]
    List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    [SerializeField]
    List<Sprite> m_NumImageList = new List<Sprite>();

    /// <summary>
    /// One entry per slot, -1 while empty. Start adds five, matching the five-digit limit in
    /// Set_Num.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();
    private int m_NumListIndex = 0;
    private StringBuilder m_SolutionString = new StringBuilder();

    [SerializeField]
    GameObject m_ScreenNum;
    [SerializeField]
    UI2DSprite m_ScreenError;
    [SerializeField]
    GameObject m_ScreenOpen;

    [SerializeField]
    AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer = 0.0f;
    private float m_ErrorTime = 1.0f;

    void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    #region Touch_Func
    public void Use_KeyCard()
    {
        if (Inventory.Shared.IsUsingItem("s10_keycard1_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_ButtonObj.SetActive(true);

            m_SuccessFunc(0);
        }
    }

    private void Set_Num(int _index)
    {
        // The key sound plays even when the guard below rejects the press.
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);

        if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni)
            return;

        // Presses after the fifth digit are ignored until ErrorLoop resets the index.
        if (m_NumListIndex + 1 <= 5)
        {
            // The digit doubles as the sprite index, so m_NumImageList must reach index 9.
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
            m_NumList[m_NumListIndex].gameObject.SetActive(true);
            m_NumCountList[m_NumListIndex] = _index;
            m_NumListIndex++;

            if (m_NumListIndex >= 5)
                SolutionCheck();
        }
    }

    public void Touch_NumPad_1()
    {
        Set_Num(1);
    }

    public void Touch_NumPad_2()
    {
        Set_Num(2);
    }

    public void Touch_NumPad_3()
    {
        Set_Num(3);
    }

    public void Touch_NumPad_4()
    {
        Set_Num(4);
    }

    public void Touch_NumPad_5()
    {
        Set_Num(5);
    }

    public void Touch_NumPad_6()
    {
        Set_Num(6);
    }

    public void Touch_NumPad_7()
    {
        Set_Num(7);
    }

    public void Touch_NumPad_8()
    {
        Set_Num(8);
    }

    public void Touch_NumPad_9()
    {
        Set_Num(9);
    }
    #endregion // Touch_Func

    public void SolutionCheck()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        // Only filled slots are appended, so a call with fewer than five digits builds a shorter
        // string that cannot match.
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }

        // Set before comparing. Success clears it at once, while a miss leaves it set until
        // ErrorLoop finishes.
        Common.Shared.m_isPopupAni = true;

        // For example, entering 7, 9, 5, 8, 1 builds "79581", which equals m_Solution.
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);

            m_ScreenNum.SetActive(false);
            m_ScreenOpen.SetActive(true);
            m_SuccessFunc(1);

            Hint_Controller.GetInstance().Set_HintClear(4);
            Common.Shared.m_isPopupAni = false;
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);

            m_ScreenError.gameObject.SetActive(true);
            StartCoroutine("ErrorLoop");
        }
    }
 
    IEnumerator ErrorLoop()
    {
        // The slots are emptied before the fade starts, so they are already blank while the error
        // image shows.
        for (int i = 0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            // The curve maps elapsed/total time to the blend from opaque to transparent white. At
            // 0.5 s of 1 s, it is evaluated at 0.5.
            m_ScreenError.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate((float)m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        // Resetting the timer lets the next miss run a full fade from zero.
        m_ErrorTime = 1.0f;
        m_ErrorTimer = 0.0f;

        m_ScreenError.gameObject.SetActive(false);
        COMMON.Common.Shared.m_isPopupAni = false;
    }
}
