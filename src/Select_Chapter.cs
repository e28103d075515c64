/*
 * Drives the chapter-select screen, where two panels slide and scale between a centred position
 * and a side position. Set_Chapter_N_Select brings panel N to the centre when the other panel is
 * centred. When panel N is already centred, it records the chapter in shared state, zooms and
 * fades to black, and then loads the stage-select scene. Each animation coroutine holds the shared
 * m_isPopupAni flag while it runs, and the tap and swipe handlers return early while the flag is
 * set, so a second animation cannot start mid-run. Awake registers the chapter scene with the
 * back-key manager, whose fallback calls Show_ExitPopup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;
using UnityEngine.SceneManagement;

public class Select_Chapter : MonoBehaviour
{
    [SerializeField]
    private Camera m_MainCamera;
    [SerializeField]
    private SpriteRenderer m_Black;
    [SerializeField]
    private Transform m_Chapter_1;
    [SerializeField]
    private Transform m_Chapter_2;
    [SerializeField]
    private ShopAskPopupController m_ShopAskPopupController;

    private Vector3 m_TouchBegan;
    /// <summary>
    /// Holds 1 or 2 for the centred panel; only the slide coroutines change it, and only at their
    /// end.
    /// </summary>
    private int m_Chapter_Index = 1;

    void Awake()
    {
        AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eChapter);
    }

    void Start()
    {
        AdsManager.GetInstance().RequestRewardVideo();

        StartCoroutine("StartBlack_Loop");
    }

    IEnumerator StartBlack_Loop()
    {
        COMMON.Common.Shared.m_isPopupAni = true;

        float m_BlackFadeTime = 1f;
        float m_BlackFadeTimer = 0f;
        // The timer advances in real frame time, so the fade takes about one second; Color.Lerp
        // clamps the factor to 1.
        while (m_BlackFadeTimer <= m_BlackFadeTime)
        {
            yield return null;

            m_Black.color = Color.Lerp(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), m_BlackFadeTimer);

            m_BlackFadeTimer += Time.deltaTime;
        }
        m_BlackFadeTimer = 0f;

        COMMON.Common.Shared.m_isPopupAni = false;
    }

    public void Set_Chapter_1_Select()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        if (m_Chapter_Index == 1)
        {
            COMMON.Common.Shared.m_SelectChapter = 1;

            StartCoroutine("Select_Chapter_Loop");
        }
        else
        {
            StartCoroutine("Chapter_1_Loop");
        }
    }

    IEnumerator Chapter_1_Loop()
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Big_Popup);

        float m_FadeTime = 1f;
        float m_FadeTimer = 0f;
        // The timer advances at 1.5 per second, so the slide lasts about 0.67 s. The final pose is
        // set after the loop because the last lerp factor can stop short of 1.
        while(m_FadeTimer <= m_FadeTime)
        {
            yield return null;
            m_Chapter_1.localPosition = Vector3.Lerp(new Vector3(-325f, 43f, 0f), new Vector3(0f, 43f, 0f), m_FadeTimer);
            m_Chapter_1.localScale = Vector3.Lerp(new Vector3(1.1f, 1.1f, 0f), new Vector3(1f, 1f, 0f), m_FadeTimer);
            
            m_Chapter_2.localPosition = Vector3.Lerp(new Vector3(0f, 43f, 0f), new Vector3(284f, 43f, 0f), m_FadeTimer);
            m_Chapter_2.localScale = Vector3.Lerp(new Vector3(1f, 1f, 0f), new Vector3(0.9f, 0.9f, 0f), m_FadeTimer);

            m_FadeTimer += Time.deltaTime * 1.5f;
        }
        m_Chapter_1.localPosition = new Vector3(0f, 43f, 0f);
        m_Chapter_1.localScale = new Vector3(1f, 1f, 0f);
        
        m_Chapter_2.localPosition = new Vector3(284f, 43f, 0f);
        m_Chapter_2.localScale = new Vector3(0.9f, 0.9f, 0f);

        m_Chapter_Index = 1;
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    public void Set_Chapter_2_Select()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        if (m_Chapter_Index == 2)
        {
            COMMON.Common.Shared.m_SelectChapter = 2;

            StartCoroutine("Select_Chapter_Loop");
        }
        else
        {
            StartCoroutine("Chapter_2_Loop");
        }
    }

    IEnumerator Chapter_2_Loop()
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Big_Popup);

        float m_FadeTime = 1f;
        float m_FadeTimer = 0f;
        // This has the same timing as Chapter_1_Loop, mirrored: panel 1 moves left and grows while
        // panel 2 moves to the centre.
        while (m_FadeTimer <= m_FadeTime)
        {
            yield return null;
            m_Chapter_1.localPosition = Vector3.Lerp(new Vector3(0f, 43f, 0f), new Vector3(-325f, 43f, 0f), m_FadeTimer);
            m_Chapter_1.localScale = Vector3.Lerp(new Vector3(1f, 1f, 0f), new Vector3(1.1f, 1.1f, 0f), m_FadeTimer);
            
            m_Chapter_2.localPosition = Vector3.Lerp(new Vector3(284f, 43f, 0f), new Vector3(0f, 43f, 0f), m_FadeTimer);
            m_Chapter_2.localScale = Vector3.Lerp(new Vector3(0.9f, 0.9f, 0f), new Vector3(1f, 1f, 0f), m_FadeTimer);

            m_FadeTimer += Time.deltaTime * 1.5f;
        }
        m_Chapter_1.localPosition = new Vector3(-325f, 43f, 0f);
        m_Chapter_1.localScale = new Vector3(1.1f, 1.1f, 0f);
        
        m_Chapter_2.localPosition = new Vector3(0f, 43f, 0f);
        m_Chapter_2.localScale = new Vector3(1f, 1f, 0f);

        m_Chapter_Index = 2;
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    IEnumerator Select_Chapter_Loop()
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ChapterStart_s231);

        // The timer drops at 2 per second from 0 until it passes -2, so the zoom lasts about 1 s.
        // Over that time the orthographic size shrinks by about 0.2, and the overlay reaches full
        // black.
        float m_FadeTime = -2f;
        float m_FadeTimer = 0f;

        float m_BlackFadeTimer = 0f;

        while(m_FadeTimer >= m_FadeTime)
        {
            yield return null;
            m_MainCamera.orthographicSize -= Time.deltaTime * 0.2f;
            m_Black.color = Color.Lerp(new Color(0f, 0f, 0f, 0f), new Color(0f, 0f, 0f, 1f), m_BlackFadeTimer);

            m_FadeTimer -= Time.deltaTime * 2;
            m_BlackFadeTimer += Time.deltaTime;
        }

        // The flag is cleared before the load so the persistent back-key manager does not keep
        // ignoring presses in the next scene.
        COMMON.Common.Shared.m_isPopupAni = false;
        SceneManager.LoadScene("Scene_StageSelect");
    }

    public void Button_Press()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        m_TouchBegan = Input.mousePosition;
    }

    public void Button_Release()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        // A swipe counts only when the pointer moves more than 50 pixels toward the other panel.
        // For example, a press at x=400 and a release at x=300 switches from chapter 1 to chapter
        // 2, but the same release does nothing when chapter 2 is centred.
        if (m_Chapter_Index == 1)
        {
            if (m_TouchBegan.x > Input.mousePosition.x && (Vector3.Distance(m_TouchBegan, Input.mousePosition) > 50f))
            {
                StartCoroutine("Chapter_2_Loop");
            }
        }
        else if (m_Chapter_Index == 2)
        {
            if (m_TouchBegan.x < Input.mousePosition.x && (Vector3.Distance(m_TouchBegan, Input.mousePosition) > 50f))
            {
                StartCoroutine("Chapter_1_Loop");
            }
        }
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void Show_ExitPopup()
    {
        // Exit is passed as the callback, so the application quits whenever the popup invokes it.
        m_ShopAskPopupController.Show_ExitPopup(Exit);
    }
}
