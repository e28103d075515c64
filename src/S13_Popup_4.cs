/*
 * Runs a 30-second timed game with a list of S13_Mole objects, shown as two-digit sprites.
 * Button_Start starts every mole and PlayTimeLoop. PlayTimeLoop counts down once per real second
 * and, at zero, ends every mole and judges the score. A score of 20 or more solves the popup and
 * shows the ticket; a lower score resets to 0 and shows the error. Add_Score is public and keeps
 * the score at 0 or above. OnDisable resets an unsolved game, and Use_GodHand forces a score of 20
 * and ends the round through SolutionCheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S13_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();
    [SerializeField]
    private UI2DSprite m_Time_Num10, m_Time_Num1, m_Score_Num10, m_Score_Num1;
    [SerializeField]
    private GameObject m_Error, m_Success;
    [SerializeField]
    private GameObject m_Ticket;

    /// <summary>
    /// Seconds left in the round. It is reset to 30 whenever a round ends or the popup is disabled
    /// before being solved.
    /// </summary>
    private int m_Time = 30;
    private int m_Score;
    private bool m_IsStart;

    [SerializeField]
    private List<S13_Mole> m_Mole = new List<S13_Mole>();
    [SerializeField]
    private List<Spine.Unity.SkeletonAnimation> m_MoleEnemy = new List<Spine.Unity.SkeletonAnimation>();
    [SerializeField]
    private List<Spine.Unity.SkeletonAnimation> m_MolePlayer = new List<Spine.Unity.SkeletonAnimation>();

    public override void Show_Popup()
    {
        if (COMMON.Common.Shared.m_isPopupAni == true)
            return;

        base.Show_Popup();

        tag = "PuzzlePopup";

        m_IsPuzzlePopup = true;

        if (m_IsSuccess == false)
        {
            string s1 = DataManager.Shard.Load_Data("S13_Popup_4_UseGodHand");
            if (s1 != null)
                RightTop_Menu.GetInstance().Show_GodHand(true);
            else
                RightTop_Menu.GetInstance().Show_GodHand(false);
        }
        else
        {
            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    /// <summary>
    /// Once solved the display is left as it is. Otherwise time, score, moles and result markers
    /// return to their pre-start state.
    /// </summary>
    private void OnDisable()
    {
        if (m_IsSuccess == true)
            return;

        m_Time = 30;
        m_IsStart = false;

        // Tens digit from /10, units from %10. For example, 30 selects sprites 3 and 0, so values
        // must stay within 0–99 to index the sprite list.
        m_Time_Num10.sprite2D = m_NumSpriteList[m_Time / 10];
        m_Time_Num1.sprite2D = m_NumSpriteList[m_Time % 10];

        m_Time_Num10.gameObject.SetActive(true);
        m_Time_Num1.gameObject.SetActive(true);

        for (int i = 0; i < m_Mole.Count; ++i)
            m_Mole[i].On_EndGame();

        m_Score = 0;
        m_Score_Num10.sprite2D = m_NumSpriteList[m_Score / 10];
        m_Score_Num1.sprite2D = m_NumSpriteList[m_Score % 10];

        m_Success.SetActive(false);
        m_Error.SetActive(false);
    }

    public void Button_Start()
    {
        // ЛчПюЕх
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);

        if (m_IsStart == true || m_IsSuccess == true)
            return;

        m_IsStart = true;
        m_Success.SetActive(false);
        m_Error.SetActive(false);

        m_Time_Num10.gameObject.SetActive(true);
        m_Time_Num1.gameObject.SetActive(true);

        for (int i = 0; i < m_Mole.Count; ++i)
            m_Mole[i].On_StartGame();

        StartCoroutine("PlayTimeLoop");
    }

    /// <summary>
    /// A negative amount can lower the score, but never below 0. For example, 1 plus -3 gives 0.
    /// </summary>
    public void Add_Score(int _score)
    {
        m_Score += _score;
        if (m_Score < 0)
            m_Score = 0;

        m_Score_Num10.sprite2D = m_NumSpriteList[m_Score / 10];
        m_Score_Num1.sprite2D = m_NumSpriteList[m_Score % 10];
    }

    private IEnumerator PlayTimeLoop()
    {
        while (true)
        {
            // Real seconds are used, so the countdown ignores Time.timeScale.
            yield return new WaitForSecondsRealtime(1);

            m_Time -= 1;
            m_Time_Num10.sprite2D = m_NumSpriteList[m_Time / 10];
            m_Time_Num1.sprite2D = m_NumSpriteList[m_Time % 10];

            // After 30 ticks the round ends here and break stops the coroutine. m_IsStart is
            // cleared so Button_Start can begin another round.
            if (m_Time == 0)
            {
                m_Time = 30;
                m_IsStart = false;

                m_Time_Num10.gameObject.SetActive(false);
                m_Time_Num1.gameObject.SetActive(false);

                for (int i = 0; i < m_Mole.Count; ++i)
                    m_Mole[i].On_EndGame();

                if (m_Score >= 20)
                {
                    // ЛчПюЕх
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
                    m_IsSuccess = true;
                    m_Success.SetActive(true);
                    m_Error.SetActive(false);

                    m_Ticket.SetActive(true);
                }
                else
                {
                    // ЛчПюЕх
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);

                    // On a loss the score is cleared immediately, so the next round starts from 0.
                    m_Score = 0;
                    m_Score_Num10.sprite2D = m_NumSpriteList[m_Score / 10];
                    m_Score_Num1.sprite2D = m_NumSpriteList[m_Score % 10];

                    m_Success.SetActive(false);
                    m_Error.SetActive(true);
                }

                break;
            }
        }
    }

    /// <summary>
    /// The score is set to 20 because that is the pass threshold. SolutionCheck then ends the round
    /// at once and takes the success branch.
    /// </summary>
    public void Use_GodHand()
    {
        // АЧРњ
        COMMON.Common.Shared.Add_Achivement_12();

        DataManager.Shard.Save_Data("S13_Popup_4_UseGodHand", "True");

        m_Score = 20;
        if (m_Score < 0)
            m_Score = 0;

        m_Score_Num10.sprite2D = m_NumSpriteList[m_Score / 10];
        m_Score_Num1.sprite2D = m_NumSpriteList[m_Score % 10];

        SolutionCheck();
    }

    /// <summary>
    /// Ends the round the same way the timer does, but first stops PlayTimeLoop. With a score under
    /// 20 it only resets and shows no error.
    /// </summary>
    private void SolutionCheck()
    {
        StopAllCoroutines();
        m_Time = 30;
        m_IsStart = false;

        m_Time_Num10.gameObject.SetActive(false);
        m_Time_Num1.gameObject.SetActive(false);

        for (int i = 0; i < m_Mole.Count; ++i)
            m_Mole[i].On_EndGame();

        if (m_Score >= 20)
        {
            // ЛчПюЕх
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
            m_IsSuccess = true;
            m_Success.SetActive(true);
            m_Error.SetActive(false);

            m_Ticket.SetActive(true);
        }
    }
}
