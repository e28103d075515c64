/*
 * Runs a five-digit keypad that becomes usable once a keycard is applied. Use_KeyCard consumes
 * "s10_keycard1_2" and shows the pad. Each key press goes through Set_Num, which shows the digit
 * in the next slot and stores it; the fifth digit triggers SolutionCheck against "17563". A match
 * opens the screen and reports step 1. A mismatch shows an error sprite, and ErrorLoop wipes the
 * entry and fades the error before input is accepted again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S20_Popup_11 : UI_Popup_Base
{
    const string m_Solution = "17563";

    [SerializeField]
    private GameObject m_ButtonObj = null;

    /// <summary>
    /// Next slot to fill, from 0 to 5. Reaching 5 triggers the check, and ErrorLoop sets it back to
    /// 0.
    /// </summary>
    private int m_NumListIndex = 0;

    [SerializeField]
    private GameObject m_ScreenNum = null;

    private List<int> m_NumCountList = new List<int>();

    private System.Text.StringBuilder m_SolutionString = new System.Text.StringBuilder();
    [SerializeField]
    private UI2DSprite m_ScreenError = null;

    [SerializeField]
    private GameObject m_ScreenOpen = null;

    [SerializeField]
    private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

    [SerializeField]
    private List<Sprite> m_NumImageList = new List<Sprite>();

    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    private float m_ErrorTime = 1f;

    private float m_ErrorTimer = 0f;

    void Start()
    {
        // Five slots matching m_NumList, with -1 marking an empty slot. ErrorLoop indexes this
        // list by m_NumList.Count, so the two counts must agree.
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    public void Use_KeyCard()
    {
        if (Inventory.Shared.IsUsingItem("s10_keycard1_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Inventory.Shared.RemoveUsingItem();

            m_ButtonObj.SetActive(true);

            m_SuccessFunc(0);
        }
    }
    private void Set_Num(int _index)
    {
        // The click plays before the guard, so it sounds even when the press is ignored.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);

        if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni)
            return;

        // Accepts at most five digits. Digits arrive as 1 to 9 and index m_NumImageList directly,
        // so that list needs at least 10 sprites.
        if (m_NumListIndex + 1 <= 5)
        {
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

    public void SolutionCheck()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        m_SolutionString.Remove(0, m_SolutionString.Length);

        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            // Empty slots are skipped, so a partial entry builds a shorter string that cannot
            // equal the five-character solution. For example, presses 1, 7, 5, 6, 3 build "17563",
            // which matches.
            if (m_NumCountList[i] >= 0)
                m_SolutionString.Append(m_NumCountList[i]);
        }


        // Raised before branching so keys stay blocked. The success path clears it at once; the
        // error path leaves it set until ErrorLoop finishes.
        Common.Shared.m_isPopupAni = true;

        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);

            m_ScreenNum.SetActive(false);

            m_ScreenOpen.SetActive(true);

            m_SuccessFunc(1);

            Hint_Controller.GetInstance().Set_HintClear(9);

            Common.Shared.m_isPopupAni = false;
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);

            m_ScreenError.gameObject.SetActive(true);
        
            StartCoroutine("ErrorLoop");
        }
    }

    private IEnumerator ErrorLoop()
    {
        for (int i=0; i < m_NumList.Count; i++)
        {
            m_NumList[i].gameObject.SetActive(false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }
        
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_ScreenError.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0.0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1f;
        m_ErrorTimer = 0f;

        m_ScreenError.gameObject.SetActive(false);

        Common.Shared.m_isPopupAni = false;
    }
}
