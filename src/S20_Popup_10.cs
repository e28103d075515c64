/*
 * Plays a light sequence for one of five panel buttons and hands out a keycard. Each Set_Button_N
 * hides its button, fills three shared index lists and starts LedLoop. LedLoop fades the chosen
 * green lights, then the chosen red lights, then a second set of green lights, one second per
 * phase, and finally shows the button again. The shared popup-animation flag blocks new presses
 * while the sequence runs. Get_KeyCard works separately: it hides the card and grants
 * "s10_keycard1_2".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S20_Popup_10 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Item_KeyCard = null;

    /// <summary>
    /// Index of the button hidden by the last press, kept so LedLoop can show that same button
    /// again at the end.
    /// </summary>
    private int m_ButtonIndex;

    [SerializeField]
    private List<GameObject> m_Button_List = new List<GameObject>();

    [SerializeField]
    private List<UI2DSprite> m_Led_G_List = new List<UI2DSprite>();

    [SerializeField]
    private List<UI2DSprite> m_Led_R_List = new List<UI2DSprite>();

    /// <summary>
    /// Indices into m_Led_G_List for the first phase; m_Led_R_Index_List and m_Led_G_Index_List_2
    /// feed the second and third phases. All three are rebuilt on every press. Indices reach 7 for
    /// green and 8 for red, so those serialized lists need at least 8 and 9 entries.
    /// </summary>
    private List<int> m_Led_G_Index_List_1 = new List<int>();

    private List<int> m_Led_R_Index_List = new List<int>();

    private List<int> m_Led_G_Index_List_2 = new List<int>();

    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    /// <summary>
    /// Phase length in seconds and the time elapsed in the current phase. LedLoop resets them to 1
    /// and 0 after each phase so the next phase starts from the beginning.
    /// </summary>
    private float m_ErrorTime = 1f;

    private float m_ErrorTimer = 0f;

    public void Get_KeyCard()
    {
        m_Item_KeyCard.SetActive(false);

        UI_GetItem.GetInstance().Set_Get_Item("s10_keycard1_2");

        m_SuccessFunc(3);
    }

    // Set 버튼

    public void Set_Button_1()
    {
        // LedLoop raises this flag before its first yield, so it is already set by the time
        // Set_Button returns. A second press during playback returns here and cannot clear the
        // lists the running loop is reading.
        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);

        m_ButtonIndex = 0;

        m_Button_List[m_ButtonIndex].SetActive(false);

        // All three lists are cleared before adding because every button shares them; without this
        // they would keep the previous button's indices.
        m_Led_G_Index_List_1.Clear();
        m_Led_R_Index_List.Clear();
        m_Led_G_Index_List_2.Clear();

        m_Led_G_Index_List_1.Add(7);

        m_Led_R_Index_List.Add(1);
        m_Led_R_Index_List.Add(3);
        m_Led_R_Index_List.Add(5);
        m_Led_R_Index_List.Add(7);
        m_Led_R_Index_List.Add(8);

        m_Led_G_Index_List_2.Add(1);

        StartCoroutine("LedLoop");
    }

    public void Set_Button_2()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);

        m_ButtonIndex = 1;

        m_Button_List[m_ButtonIndex].SetActive(false);

        m_Led_G_Index_List_1.Clear();
        m_Led_R_Index_List.Clear();
        m_Led_G_Index_List_2.Clear();

        m_Led_G_Index_List_1.Add(3);
        m_Led_G_Index_List_1.Add(7);

        m_Led_R_Index_List.Add(0);
        m_Led_R_Index_List.Add(2);
        m_Led_R_Index_List.Add(4);
        m_Led_R_Index_List.Add(6);
        m_Led_R_Index_List.Add(8);

        m_Led_G_Index_List_2.Add(1);

        m_Led_G_Index_List_2.Add(2);
        m_Led_G_Index_List_2.Add(3);
        m_Led_G_Index_List_2.Add(5);
        m_Led_G_Index_List_2.Add(7);

        StartCoroutine("LedLoop");
    }

    public void Set_Button_3()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);

        m_ButtonIndex = 2;

        m_Button_List[m_ButtonIndex].SetActive(false);

        m_Led_G_Index_List_1.Clear();
        m_Led_R_Index_List.Clear();
        m_Led_G_Index_List_2.Clear();

        m_Led_G_Index_List_1.Add(0);
        m_Led_G_Index_List_1.Add(1);
        m_Led_G_Index_List_1.Add(2);
        m_Led_G_Index_List_1.Add(3);
        m_Led_G_Index_List_1.Add(4);
        m_Led_G_Index_List_1.Add(5);
        m_Led_G_Index_List_1.Add(7);

        m_Led_R_Index_List.Add(2);
        m_Led_R_Index_List.Add(6);
        m_Led_R_Index_List.Add(8);

        m_Led_G_Index_List_2.Add(4);
        m_Led_G_Index_List_2.Add(7);

        StartCoroutine("LedLoop");
    }

    public void Set_Button_4()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);

        m_ButtonIndex = 3;

        m_Button_List[m_ButtonIndex].SetActive(false);

        m_Led_G_Index_List_1.Clear();
        m_Led_R_Index_List.Clear();
        m_Led_G_Index_List_2.Clear();

        m_Led_G_Index_List_1.Add(1);
        m_Led_G_Index_List_1.Add(4);
        m_Led_G_Index_List_1.Add(6);

        m_Led_R_Index_List.Add(0);
        m_Led_R_Index_List.Add(2);
        m_Led_R_Index_List.Add(4);
        m_Led_R_Index_List.Add(6);
        m_Led_R_Index_List.Add(8);

        m_Led_G_Index_List_2.Add(0);
        m_Led_G_Index_List_2.Add(3);
        m_Led_G_Index_List_2.Add(5);

        StartCoroutine("LedLoop");
    }

    public void Set_Button_5()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        m_ButtonIndex = 4;

        m_Button_List[m_ButtonIndex].SetActive(false);

        m_Led_G_Index_List_1.Clear();
        m_Led_R_Index_List.Clear();
        m_Led_G_Index_List_2.Clear();

        m_Led_G_Index_List_1.Add(0);
        m_Led_G_Index_List_1.Add(1);
        m_Led_G_Index_List_1.Add(2);
        m_Led_G_Index_List_1.Add(3);
        m_Led_G_Index_List_1.Add(4);
        m_Led_G_Index_List_1.Add(5);
        m_Led_G_Index_List_1.Add(6);
        m_Led_G_Index_List_1.Add(7);

        m_Led_R_Index_List.Add(2);
        m_Led_R_Index_List.Add(6);
        m_Led_R_Index_List.Add(8);

        m_Led_G_Index_List_2.Add(0);
        m_Led_G_Index_List_2.Add(2);
        m_Led_G_Index_List_2.Add(4);
        m_Led_G_Index_List_2.Add(6);
        m_Led_G_Index_List_2.Add(7);

        StartCoroutine("LedLoop");
    }

    private IEnumerator LedLoop()
    {
        Common.Shared.m_isPopupAni = true;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_33_s204);

        // Fades each listed light from opaque to transparent along the curve. With a one-second
        // phase and a curve that returns 0.25 at 0.5, alpha is 0.75 half a second in. The yield
        // comes first, so the first tint lands on the next frame.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            for (int i = 0; i < m_Led_G_Index_List_1.Count; i++)
             m_Led_G_List[m_Led_G_Index_List_1[i]].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0.0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            // The loop continues while the timer is at most the duration, so the last frame can
            // pass t=1. Color.Lerp clamps, and the lines after the loop force alpha to 0 anyway.
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1f;
        m_ErrorTimer = 0f;

        // Pins the first-phase lights at fully transparent, whatever the curve's final value was.
        for (int i = 0; i < m_Led_G_Index_List_1.Count; i++)
            m_Led_G_List[m_Led_G_Index_List_1[i]].color =  new Color(1f, 1f, 1f, 0f);

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_33_s204);

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            for (int i = 0; i < m_Led_R_Index_List.Count; i++)
                m_Led_R_List[m_Led_R_Index_List[i]].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0.0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1f;
        m_ErrorTimer = 0f;

        for (int i = 0; i < m_Led_R_Index_List.Count; i++)
            m_Led_R_List[m_Led_R_Index_List[i]].color = new Color(1f, 1f, 1f, 0f);

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_33_s204);

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            for (int i = 0; i < m_Led_G_Index_List_2.Count; i++)
                m_Led_G_List[m_Led_G_Index_List_2[i]].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0.0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1f;
        m_ErrorTimer = 0f;

        for (int i = 0; i < m_Led_G_Index_List_2.Count; i++)
            m_Led_G_List[m_Led_G_Index_List_2[i]].color = new Color(1f, 1f, 1f, 0f);

        // After all three phases, the pressed button comes back and clearing the shared flag
        // releases input.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);
        m_Button_List[m_ButtonIndex].SetActive(true);

        Common.Shared.m_isPopupAni = false;
    }
}
