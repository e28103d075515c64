/*
 * Runs the title screen. It loads stage and user data, starts the menu music, fades in from black,
 * then pulses the "tap to start" text until Set_Door is called. The shared m_isPopupAni flag
 * blocks taps during both transitions. A tap fades out the title art, plays the door animation,
 * zooms the camera while fading to black, and loads the chapter scene.
 */
using UnityEngine;
using System.Collections;

public class Title : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer m_Black;
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private SpriteRenderer m_TapToStart;
    [SerializeField]
    private Spine.Unity.SkeletonAnimation m_Spine_Door;
    [SerializeField]
    private SpriteRenderer m_Copy;
    [SerializeField]
    private SpriteRenderer m_Logo;
    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    private float m_ErrorTimer;
    private float m_ErrorTime = 2f;

    void Awake()
    {
        // Registers the title state with AndroidButton_Manager.
        AndroidButton_Manager.GetInstance().SetSceneState(COMMON.eSceneType.eTitle);
    }

    void Start()
    {
        COMMON.Common.Shared.Load_StageDataList();
        UserData.LoadData();
        SoundManager.GetInstance().Play_MainMenu_BGM();

        // Coroutines are started by name, so the name strings must match the method names.
        StartCoroutine("StartBlack_Loop");
    }

    IEnumerator StartBlack_Loop()
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        float m_BlackFadeTime = 1f;
        float m_BlackFadeTimer = 0f;
        while (m_BlackFadeTimer <= m_BlackFadeTime)
        {
            yield return null;
            // The timer is used directly as the lerp factor, so the fade lasts about 1 second.
            m_Black.color = Color.Lerp(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), m_BlackFadeTimer);
            m_BlackFadeTimer += Time.deltaTime;
        }
        m_BlackFadeTimer = 0f;
        COMMON.Common.Shared.m_isPopupAni = false;
        StartCoroutine("TapToStart_Loop");
    }

    IEnumerator TapToStart_Loop()
    {
        while (true)
        {
            // m_ErrorTimer is a field, so the pulse phase carries across frames. Each cycle runs 2
            // seconds, and the curve shapes the fade from opaque toward transparent.
            while (m_ErrorTimer <= m_ErrorTime)
            {
                yield return null;
                m_TapToStart.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
                m_ErrorTimer += Time.deltaTime;
            }
            m_ErrorTimer = 0f;
        }
    }

    public void Set_Door()
    {
        // Taps are ignored while a transition holds the busy flag.
        if (COMMON.Common.Shared.m_isPopupAni == true) return;
        // Stops the blink loop so it stops changing the text's alpha; the Invoke below is not a
        // coroutine and still fires.
        StopAllCoroutines();

        StartCoroutine("TapToStart_Touch_Loop");
        // The tap sound plays 0.5 seconds after the tap.
        Invoke("PlaySound", 0.5f);
    }

    void PlaySound()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_TapToStart_s232);
    }

    IEnumerator TapToStart_Touch_Loop()
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        m_TapToStart.color = new Color(1f, 1f, 1f, 1f);
        m_Copy.color = new Color(1f, 1f, 1f, 1f);
        m_Logo.color = new Color(1f, 1f, 1f, 1f);
        float m_FadeTime = 1f;
        float m_FadeTimer = 0f;
        while (m_FadeTimer <= m_FadeTime)
        {
            yield return null;
            m_TapToStart.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_FadeTimer);
            m_Copy.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_FadeTimer);
            m_Logo.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_FadeTimer);
            m_FadeTimer += Time.deltaTime;
        }
        m_TapToStart.color = new Color(1f, 1f, 1f, 0f);
        m_Copy.color = new Color(1f, 1f, 1f, 0f);
        m_Logo.color = new Color(1f, 1f, 1f, 0f);

        // The timer now runs down from 0 to -2 at twice real speed, so the zoom lasts about 1
        // second. Over that time the orthographic size shrinks by about 2 and the black overlay
        // reaches full opacity.
        m_FadeTime = -2f;
        m_FadeTimer = 0f;
        m_Spine_Door.state.SetAnimation(0, "ani_2", false);

        // Realtime wait, so it is unaffected by the time scale; it gives the door animation 1.6
        // seconds.
        yield return new WaitForSecondsRealtime(1.6f);

        float m_BlackFadeTimer = 0f;
        while (m_FadeTimer >= m_FadeTime)
        {
            yield return null;
            m_MainCamera.orthographicSize -= Time.deltaTime * 2f;

            m_Black.color = Color.Lerp(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), m_BlackFadeTimer);

            m_FadeTimer -= Time.deltaTime * 2f;
            m_BlackFadeTimer += Time.deltaTime;
        }

        // Clears the busy flag before the scene changes, because the flag is shared state that
        // outlives this object.
        COMMON.Common.Shared.m_isPopupAni = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_Chapter");
    }
}
