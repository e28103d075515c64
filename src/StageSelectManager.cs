/*
 * Drives the stage select scene: fades in from black, starts a stage if stamina allows, or goes
 * back to chapter select. Common.Shared.m_isPopupAni works as a busy flag. Each fade and the start
 * animation set it, and Start_Stage and Back_Scene return early while it is set, so a second tap
 * cannot start overlapping transitions. Both exits share Select_Stage_Loop, and the m_IsStart or
 * m_IsBack flag decides which scene it loads once the fade to black ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using COMMON;

public class StageSelectManager : MonoBehaviour {
    // 싱글톤
    private static StageSelectManager instance = null;

    /// <summary>
    /// Finds the scene's instance on first use and caches it. If none exists, it logs an error and
    /// returns null.
    /// </summary>
    public static StageSelectManager GetInstance() {
        if ( !instance ) {
            instance = FindObjectOfType ( typeof ( StageSelectManager ) ) as StageSelectManager;

            if ( !instance ) {
                Debug.LogError ( "Singleton Error" );
            }
        }

        return instance;
    }

    // - GameObject
    [SerializeField] GameObject m_Chapter_1_Stage = null;
    [SerializeField] GameObject m_Chapter_2_Stage = null;

    [SerializeField] SpriteRenderer m_Black = null;
    [SerializeField] Spine.Unity.SkeletonAnimation m_Spine_StartStamina = null;
    [SerializeField] Menu_Stamina m_Menu_Stamina = null;

    bool m_IsStart;
    bool m_IsBack;

    void Awake () {
        AdsManager.GetInstance ().HideBanner ();
        SoundManager.GetInstance ().Play_MainMenu_BGM ();
        AndroidButton_Manager.GetInstance().SetSceneState ( eSceneType.eMainMenu );
        UserData.ClearHandler ();

        // Chapter 1 shows the first stage group. Every other chapter value shows the second.
        if ( Common.Shared.m_SelectChapter == 1 )
            m_Chapter_1_Stage.SetActive ( true );

        else
            m_Chapter_2_Stage.SetActive ( true );
    }
    
    void Start() {
        StartCoroutine ( "StartBlack_Loop" );
    }

    IEnumerator StartBlack_Loop () {
        Common.Shared.m_isPopupAni = true;

        float m_BlackFadeTime = 1f;
        float m_BlackFadeTimer = 0f;

        // Fades the overlay from opaque to clear over about 1 second. Color.Lerp clamps its t
        // value, so the last frame, which can overshoot 1, still ends fully clear.
        while ( m_BlackFadeTimer <= m_BlackFadeTime ) {
            yield return null;
            m_Black.color = Color.Lerp ( new Color ( 0f, 0f, 0f, 1.0f ), new Color ( 0f, 0f, 0f, 0f ), m_BlackFadeTimer );
            m_BlackFadeTimer += Time.deltaTime;
        }

        m_BlackFadeTimer = 0f;

        Common.Shared.m_isPopupAni = false;
    }

    IEnumerator Select_Stage_Loop () {
        Common.Shared.m_isPopupAni = true;

        float m_FadeTime = -2f;
        float m_FadeTimer = 0f;
        float m_BlackFadeTimer = 0f;

        // The timer drops at twice deltaTime from 0 to -2, so the loop lasts about 1 second, the
        // same time the black lerp takes to reach full opacity.
        while ( m_FadeTimer >= m_FadeTime ) {
            yield return null;

            m_Black.color = Color.Lerp ( new Color ( 0f, 0f, 0f, 0f ), new Color ( 0f, 0f, 0f, 1f ), m_BlackFadeTimer );

            m_FadeTimer -= Time.deltaTime * 2.0f;
            m_BlackFadeTimer += Time.deltaTime;
        }

        Common.Shared.m_isPopupAni = false;

        // The scene loads only after the busy flag is cleared, and only if Start_Stage or
        // Back_Scene set one of the two exit flags.
        if ( m_IsStart == true )
            SceneManager.LoadScene ( "Scene_Loading" );

        else if ( m_IsBack == true ) {
            SceneManager.LoadScene ( "Scene_Chapter" );            
        }
    }

    public void Start_Stage () {
        if ( Common.Shared.m_isPopupAni == true )
            return;

        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );

        // m_SelectStage counts from 1, hence the -1 to index the stage data list. The stage starts
        // only if current stamina covers its cost.
        if ( UserData.stamina >= Common.Shared.m_StageDataList [ Common.Shared.m_SelectStage - 1 ].m_Stamina ) {
            SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_UseStamina_s229 );

            m_Spine_StartStamina.gameObject.SetActive ( true );
            m_Spine_StartStamina.state.SetAnimation ( 0, "stamina_1", false );
            m_Menu_Stamina.Set_Use_Stamina ( Common.Shared.m_StageDataList [ Common.Shared.m_SelectStage - 1 ].m_Stamina );

            // Set before the 1-second delay so taps are blocked while the stamina animation plays.
            // Select_Stage_Loop then sets it again and clears it when the fade ends.
            Common.Shared.m_isPopupAni = true;
            Invoke ( "StartAniEnd", 1.0f );
        }

        // 스태미너 부족
        else {
            Shop_Controller.GetInstance ().Set_StaminaFailAskPopup ();
        }
    }

    void StartAniEnd () {
        m_IsStart = true;
        StartCoroutine ( "Select_Stage_Loop" );
    }

    /// <summary>
    /// Goes straight to the fade, with no button sound and no stamina check.
    /// </summary>
    public void Back_Scene () {
        if ( Common.Shared.m_isPopupAni == true )
            return;

        m_IsBack = true;
        StartCoroutine ( "Select_Stage_Loop" );
    }
}
