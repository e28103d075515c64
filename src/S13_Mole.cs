/*
 * Runs one hole of a whack-a-mole game. After a random delay a player or enemy mole pops up for
 * about a second. A hammer hit on the player mole adds a point to S13_Popup_4, and a hit on the
 * enemy takes one away. Scheduling is a chain of Invoke calls and coroutines, each step starting
 * the next while m_IsEndGame is false. On_EndGame cancels pending invokes to stop the chain.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S13_Mole : MonoBehaviour
{
    [SerializeField] private SkeletonAnimation m_Mole_Player;
    [SerializeField] private SkeletonAnimation m_Mole_Enemy;
    [SerializeField] private S13_Popup_4 m_S13_Popup_4;

    /// <summary>
    /// ShowMole sets this to 0 or 1 for the player mole and 2 for the enemy.
    /// </summary>
    int m_IsEnemy;
    float m_ShowTime;

    bool m_IsDamageAni;
    /// <summary>
    /// Starts true so touches are ignored until On_StartGame runs.
    /// </summary>
    bool m_IsEndGame = true;

    public void On_StartGame()
    {
        m_IsEndGame = false;
        m_ShowTime = Random.RandomRange(0.5f, 3.5f);
        CancelInvoke();
        Invoke("ShowMole", m_ShowTime);
    }

    public void On_EndGame()
    {
        CancelInvoke();
        m_IsEndGame = true;
        m_IsDamageAni = false;
    }

    void ShowMole()
    {
        // The integer range excludes 3, so the player mole comes up two times in three and the
        // enemy once in three.
        m_IsEnemy = Random.Range(0, 3);

        if (m_IsEnemy <= 1)
        {
            m_Mole_Player.gameObject.SetActive(true);
            StopAllCoroutines();
            StartCoroutine("ShowAniEnd");
        }
        else
        {
            m_Mole_Enemy.gameObject.SetActive(true);
            StopAllCoroutines();
            StartCoroutine("ShowAniEnd");
        }
    }

    IEnumerator ShowAniEnd()
    {
        // Waits briefly after the object is activated before setting its pop-up animation.
        // Real-time waits ignore Time.timeScale.
        yield return new WaitForSecondsRealtime(0.01f);

        if (m_IsEnemy <= 1)
            m_Mole_Player.state.SetAnimation(0, "ani_3_1_1", false);
        else
            m_Mole_Enemy.state.SetAnimation(0, "ani_3_2_1", false);

        yield return new WaitForSecondsRealtime(1f);

        m_Mole_Player.gameObject.SetActive(false);
        m_Mole_Enemy.gameObject.SetActive(false);

        if (m_IsEndGame == false)
        {
            m_ShowTime = Random.RandomRange(0.5f, 1.5f);
            CancelInvoke();
            Invoke("ShowMole", m_ShowTime);
        }
    }

    public void Set_Touch()
    {
        if (m_IsDamageAni || m_IsEndGame)
            return;

        if (Inventory.Shared.IsUsingItem("s3_hammer"))
        {
            if (m_IsEnemy <= 1)
            {
                // The animation-name check counts a hit only while the pop-up animation is
                // playing, so a mole already hit can't score twice. m_IsDamageAni also blocks
                // touches for the 0.36 second hit delay.
                if (m_Mole_Player.gameObject.activeSelf && m_Mole_Player.AnimationName.Equals("ani_3_1_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
                    m_IsDamageAni = true;
                    m_S13_Popup_4.Add_Score(1);
                    m_Mole_Player.state.SetAnimation(0, "ani_3_1_2", false);
                    // Stopping ShowAniEnd and any pending invoke leaves DamageAniEnd as the only
                    // step that schedules the next mole.
                    StopCoroutine("ShowAniEnd");
                    CancelInvoke();
                    StartCoroutine("DamageAniEnd");
                }
            }
            else
            {
                if (m_Mole_Enemy.gameObject.activeSelf && m_Mole_Enemy.AnimationName.Equals("ani_3_2_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
                    m_IsDamageAni = true;
                    m_S13_Popup_4.Add_Score(-1);
                    m_Mole_Enemy.state.SetAnimation(0, "ani_3_2_2", false);
                    StopCoroutine("ShowAniEnd");
                    CancelInvoke();
                    StartCoroutine("DamageAniEnd");
                }
            }
        }
    }

    IEnumerator DamageAniEnd()
    {
        yield return new WaitForSecondsRealtime(0.35f);
        yield return new WaitForSecondsRealtime(0.01f);
        m_IsDamageAni = false;
        CancelInvoke();

        if (m_IsEndGame == false)
        {
            CancelInvoke();
            m_ShowTime = Random.RandomRange(0.5f, 3.5f);
            Invoke("ShowMole", m_ShowTime);
        }        
    }
}
