/*
 * Runs a race minigame. Start_Button plays a countdown, and four seconds later StartNumEnd starts
 * EnemyMoveLoop, which moves the enemy right every frame. Left_Right_Button moves the player on
 * every second tap and calls SolutionCheck. A player x of 249 or more wins; an enemy x of 248.9 or
 * more loses, and ErrorLoop fades an error and resets both runners. The shared m_isPopupAni flag
 * blocks input during the countdown and during the error fade. Use_GodHand saves a key, places the
 * player past the finish and runs SolutionCheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S13_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    private Spine.Unity.SkeletonAnimation m_Spine_StartNum, m_Spine_Enemy, m_Spine_Player;
    [SerializeField]
    private UI2DSprite m_Error;
    [SerializeField]
    private GameObject m_Success;
    [SerializeField]
    private GameObject m_Ticket;

    private bool m_IsStart;
    private int m_MoveCount;
    private bool m_IsWin, m_IsLose;

    private float m_ErrorTime = 1.0f;
    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer;

    /// <summary>
    /// Nothing happens while another popup animation holds the shared flag. Show_GodHand receives
    /// true when the saved key exists (a non-null value) and false otherwise; once the race is won
    /// the button is hidden.
    /// </summary>
    public override void Show_Popup()
    {
        if (COMMON.Common.Shared.m_isPopupAni == true)
            return;

        base.Show_Popup();

        tag = "PuzzlePopup";
        m_IsPuzzlePopup = true;

        if (m_IsSuccess == false)
        {
            string s1 = DataManager.Shard.Load_Data("S13_Popup_3_UseGodHand");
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

    public void Start_Button()
    {
        // ЛчПюЕх
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);

        // The sound plays before this guard, so taps during the countdown, during a race or after
        // a win still play it.
        if (COMMON.Common.Shared.m_isPopupAni == true || m_IsStart == true || m_IsWin == true)
            return;

        m_Spine_StartNum.gameObject.SetActive(true);
        m_Spine_StartNum.loop = false;
        m_Spine_StartNum.AnimationName = "ani_4_1";
        COMMON.Common.Shared.m_isPopupAni = true;
        // Invoked by name after 4 s. SolutionCheck's CancelInvoke can drop this call if a win
        // lands first.
        Invoke("StartNumEnd", 4.0f);
    }

    private void StartNumEnd()
    {
        m_Spine_StartNum.loop = true;
        m_Spine_StartNum.AnimationName = "ani_4_2";

        m_IsStart = true;
        COMMON.Common.Shared.m_isPopupAni = false;

        m_Spine_Enemy.loop = true;
        m_Spine_Enemy.AnimationName = "ani_2_2_2";
        m_Spine_Player.loop = true;
        m_Spine_Player.AnimationName = "ani_2_1_2";

        StartCoroutine("EnemyMoveLoop");
    }

    /// <summary>
    /// Moves the enemy at 20 units per second. From the reset x of -249.8, reaching 248.9 takes
    /// about 498.7 / 20 ≈ 24.9 s. The player has to cross 249 before then.
    /// </summary>
    private IEnumerator EnemyMoveLoop()
    {
        while (true)
        {
            yield return null;

            m_Spine_Enemy.transform.localPosition += Vector3.right * Time.deltaTime * 20.0f;

            if (m_Spine_Enemy.transform.localPosition.x >= 248.9f)
            {
                m_Spine_Enemy.loop = false;
                m_Spine_Enemy.AnimationName = "ani_2_2_1";
                m_Spine_Player.loop = false;
                m_Spine_Player.AnimationName = "ani_2_1_1";

                // m_IsLose stops Left_Right_Button until ErrorLoop clears it. The break ends this
                // coroutine.
                m_IsLose = true;

                COMMON.Common.Shared.m_isPopupAni = true;
                StartCoroutine("ErrorLoop");
                break;
            }
        }
    }

    /// <summary>
    /// The step is 500 times the frame's deltaTime, so it depends on the frame rate. At 60 fps two
    /// taps move the player about 8.3 units.
    /// </summary>
    public void Left_Right_Button()
    {
        // ЛчПюЕх
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);

        if (m_IsStart == false || m_IsLose == true || m_IsWin == true)
            return;

        ++m_MoveCount;
        if (m_MoveCount >= 2)
        {
            m_Spine_Player.transform.localPosition += Vector3.right * Time.deltaTime * 500.0f;
            m_MoveCount = 0;

            SolutionCheck();
        }
    }

    private void SolutionCheck()
    {
        // Win threshold. Use_GodHand places the player at 249.5 to pass it.
        if (m_Spine_Player.transform.localPosition.x >= 249.0f)
        {
            // A win during the countdown (the god hand) drops the race's pending start and frees
            // the input the countdown held.
            if (m_IsStart == false && m_Spine_StartNum.gameObject.activeSelf == true)
            {
                CancelInvoke();
                COMMON.Common.Shared.m_isPopupAni = false;
            }

            // ЛчПюЕх
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);

            m_Spine_Enemy.loop = false;
            m_Spine_Enemy.AnimationName = "ani_2_2_1";
            m_Spine_Player.loop = false;
            m_Spine_Player.AnimationName = "ani_2_1_1";

            m_IsStart = false;
            m_IsLose = false;
            m_IsWin = true;

            m_Success.SetActive(true);
            m_Spine_StartNum.gameObject.SetActive(false);

            m_IsSuccess = true;
            m_Ticket.SetActive(true);

            // This stops a running EnemyMoveLoop or ErrorLoop. Because ErrorLoop's own cleanup
            // then never runs, the block below hides the error, resets its timer and releases the
            // shared flag.
            StopAllCoroutines();
            if (m_Error.gameObject.activeSelf == true)
            {
                m_ErrorTimer = 0;
                m_Error.gameObject.SetActive(false);
                COMMON.Common.Shared.m_isPopupAni = false;
            }
        }
    }

    /// <summary>
    /// One frame after switching to "ani_4_1" the countdown object is hidden. After the fade, the
    /// runners go back to x -249.8 (enemy) and -250.5 (player) and the race flags clear, so
    /// Start_Button can run again.
    /// </summary>
    private IEnumerator ErrorLoop()
    {
        // ЛчПюЕх
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);

        m_Error.gameObject.SetActive(true);
        m_Spine_StartNum.AnimationName = "ani_4_1";

        yield return null;

        m_Spine_StartNum.gameObject.SetActive(false);

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            m_Error.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.0f;
        m_ErrorTimer = 0;

        m_Error.gameObject.SetActive(false);

        m_IsStart = false;
        m_IsLose = false;

        m_Spine_Enemy.transform.localPosition = new Vector3(-249.8f, m_Spine_Enemy.transform.localPosition.y, 0);
        m_Spine_Enemy.loop = false;
        m_Spine_Enemy.AnimationName = "ani_2_2_1";

        m_Spine_Player.transform.localPosition = new Vector3(-250.5f, m_Spine_Player.transform.localPosition.y, 0);
        m_Spine_Player.loop = false;
        m_Spine_Player.AnimationName = "ani_2_1_1";

        COMMON.Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// The key is saved so Show_Popup keeps offering the god hand later. The player is moved past
    /// 249.0 so SolutionCheck wins whatever state the race is in.
    /// </summary>
    public void Use_GodHand()
    {
        // АЧРњ
        COMMON.Common.Shared.Add_Achivement_12();

        DataManager.Shard.Save_Data("S13_Popup_3_UseGodHand", "True");
        m_Spine_Player.transform.localPosition = new Vector3(249.5f, m_Spine_Player.transform.localPosition.y, m_Spine_Player.transform.localPosition.z);
        SolutionCheck();
    }
}
