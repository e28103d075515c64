/*
 * Runs an order puzzle over nine buttons. Button_k matches value k-1, and m_SolutionIndex points
 * at the next expected value in m_SolutionList. Every press hides its button; a correct press
 * advances the index, while a wrong one starts spike damage whose DamageEnd resets the index and
 * shows all buttons again. When the index reaches the list length of nine, SolutionCheck swaps the
 * covers and reports stage 0; Get_Key later reports stage 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class S5_Popup_5 : UI_Popup_Base
{
    [SerializeField]
    Spine.Unity.SkeletonAnimation m_Spine_Spike;

    [SerializeField]
    GameObject m_Cover_1;
    [SerializeField]
    GameObject m_Cover_2;

    /// <summary>
    /// Indexed 0..8 by Button_1..Button_9, so the list needs at least nine entries.
    /// </summary>
    [SerializeField]
    List<GameObject> m_ButtonList = new List<GameObject>();

    /// <summary>
    /// Expected button values in order, where value v means Button_(v+1). The list
    /// 3,2,6,5,0,8,4,7,1 therefore asks for Button_4, Button_3, Button_7, Button_6, Button_1,
    /// Button_9, Button_5, Button_8, Button_2.
    /// </summary>
    List<int> m_SolutionList = new List<int>();

    /// <summary>
    /// Position of the next expected entry: 0 after construction and again after DamageEnd.
    /// </summary>
    int m_SolutionIndex;

    /// <summary>
    /// Fills the order once. Each value appears once, so a correct run presses every button exactly
    /// once.
    /// </summary>
    void Awake()
    {
        m_SolutionList.Add(3);
        m_SolutionList.Add(2);
        m_SolutionList.Add(6);
        m_SolutionList.Add(5);
        m_SolutionList.Add(0);
        m_SolutionList.Add(8);
        m_SolutionList.Add(4);
        m_SolutionList.Add(7);
        m_SolutionList.Add(1);
    }

    /// <summary>
    /// The button is hidden before the check, even on a wrong press, and only DamageEnd shows it
    /// again. Example: at index 4 the expected value is 0, so this press moves the index to 5; at
    /// index 0 the expected value is 3, so this press starts damage.
    /// </summary>
    public void Button_1()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[0].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 0)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            // Completion is detected by count, not by a scan: reaching 9 means every entry matched
            // in order.
            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }
    public void Button_2()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[1].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 1)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }
    public void Button_3()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[2].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 2)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }
    public void Button_4()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[3].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 3)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }
    public void Button_5()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[4].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 4)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }
    public void Button_6()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[5].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 5)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }
    public void Button_7()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[6].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 6)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }
    public void Button_8()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[7].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 7)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }
    public void Button_9()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        m_ButtonList[8].SetActive(false);

        if (m_SolutionList[m_SolutionIndex] == 8)
        {
            m_SolutionIndex = m_SolutionIndex + 1;

            if (m_SolutionIndex == m_SolutionList.Count)
            {
                SolutionCheck();
            }
        }
        else
        {
            Select_Damage();
        }
    }

    /// <summary>
    /// Skipped while another damage sequence is active. Otherwise it shows the spike with ani_3_1
    /// and hands DamageEnd over as the callback.
    /// </summary>
    public void Select_Damage()
    {
        if (DamageController.IsDamage == false)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);

            m_Spine_Spike.gameObject.SetActive(true);
            m_Spine_Spike.AnimationName = "ani_3_1";
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }
    /// <summary>
    /// Restarts the sequence from the first entry and clears the spike animation before hiding it.
    /// </summary>
    void DamageEnd()
    {
        m_SolutionIndex = 0;
        
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            m_ButtonList[i].SetActive(true);
        }

        m_Spine_Spike.AnimationName = "<None>";
        m_Spine_Spike.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does no checking of its own; the buttons call it only after all nine entries have matched.
    /// </summary>
    void SolutionCheck()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);

        m_Cover_1.SetActive(false);
        m_Cover_2.SetActive(true);

        m_SuccessFunc(0);
    }

    /// <summary>
    /// Clears hint 4 and reports stage 1.
    /// </summary>
    public void Get_Key()
    {
        Hint_Controller.GetInstance().Set_HintClear(4);

        m_SuccessFunc(1);
    }
}
