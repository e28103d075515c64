/*
 * Runs a charger with a C-battery socket and one charging slot. The slot's state is held only in
 * which objects are active: m_Battery_1 marks the slot as filled, m_Battery_2 shows an uncharged
 * battery and m_Battery_3 a charged one. Use_Battery_2 inserts an s5_battery_2 item or returns the
 * slot's content as the matching item. Use_Button starts SuccessLoop, which fades the charging
 * image and turns the uncharged battery into a charged one. The hint is cleared on the second
 * charge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using COMMON;
using Spine.Unity;

public class S15_Popup_9 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_C_Battery;
    [SerializeField]
    private GameObject m_Battery_1;
    [SerializeField]
    private GameObject m_Battery_2;
    [SerializeField] 
    private GameObject m_Battery_3;
    [SerializeField]
    private GameObject m_Ready;
    [SerializeField]
    private UI2DSprite m_Charging;
    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    /// <summary>
    /// Counts finished charges. Only the value 2 triggers the hint clear.
    /// </summary>
    private int m_successCount = 0;
    private float m_ErrorTimer = 0;
    /// <summary>
    /// Length of the charging fade in seconds. The name is shared with Popup_4's error fade.
    /// </summary>
    private float m_ErrorTime = 0.6f;

    public void Use_C_Battery()
    {
        if (Inventory.Shared.IsUsingItem("s5_c_battery"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Show_EarthWorm);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Inventory.Shared.RemoveUsingItem();
            m_C_Battery.SetActive(true);

            m_Ready.SetActive(true);
        }
    }

    public void Use_Battery_2()
    {
        // Blocks the slot while SuccessLoop runs, so the battery cannot be removed mid-charge.
        if (COMMON.Common.Shared.m_isPopupAni)
            return;
        // The insert branch needs an empty slot. Inserting always shows the uncharged look,
        // whatever the slot showed before.
        if (Inventory.Shared.IsUsingItem("s5_battery_2") && !m_Battery_1.activeSelf)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            Inventory.Shared.RemoveUsingItem();
            m_Battery_1.SetActive(true);
            m_Battery_2.SetActive(true);
            m_Battery_3.SetActive(false);

            m_SuccessFunc(0);
        }
        else if (m_Battery_1.activeSelf && m_Battery_3.activeSelf)
        {
            UI_GetItem.GetInstance().Set_Get_Item("s5_battery_3");
            m_Battery_1.SetActive(false);

            m_SuccessFunc(2);
        }
        else if (m_Battery_1.activeSelf && m_Battery_2.activeSelf)
        {
            UI_GetItem.GetInstance().Set_Get_Item("s5_battery_2");
            m_Battery_1.SetActive(false);

            m_SuccessFunc(2);
        }
    }

    public void Use_Button()
    {
        // The sound plays before the guard, so it plays even when the press is ignored.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
        if (COMMON.Common.Shared.m_isPopupAni)
            return;
        // Charging needs the C battery, a filled slot and an uncharged battery. A slot showing
        // only the charged look fails the m_Battery_2 test.
        if (m_C_Battery.activeSelf && m_Battery_1.activeSelf && m_Battery_2.activeSelf) 
        {
            // Set before the coroutine so Use_Battery_2 and Use_Button ignore taps until
            // SuccessLoop clears it at its end.
            COMMON.Common.Shared.m_isPopupAni = true;
            StartCoroutine("SuccessLoop");
        }
    }

    private IEnumerator SuccessLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_31_s74);
        m_Ready.SetActive(false);
        m_Charging.gameObject.SetActive(true);

        // Same fade as Popup_4's ErrorLoop, only shorter: the curve maps m_ErrorTimer / 0.6 to a
        // blend from opaque to transparent.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_Charging.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 0.6f;
        // The timer is reset so the next charge plays the full fade again.
        m_ErrorTimer = 0.0f;

        // Swaps the slot to the charged look while m_Battery_1 stays active, so the next
        // Use_Battery_2 tap returns s5_battery_3.
        m_Battery_2.SetActive(false);
        m_Battery_3.SetActive(true);
        m_Ready.SetActive(true);
        m_Charging.gameObject.SetActive(false);

        m_successCount++;

        // Clears the hint only on exactly the second charge. Later charges still call
        // m_SuccessFunc(1).
        if(m_successCount == 2)
        {
            Hint_Controller.GetInstance().Set_HintClear(6);
        }

        m_SuccessFunc(1);

        Common.Shared.m_isPopupAni = false;
    }
}
