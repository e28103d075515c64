/*
 * Runs a password keypad powered by a battery slot and a switch. While the switch is on and no
 * battery is placed, touching the slot causes damage. With the switch off, s5_battery_3 can be
 * placed, which disables the damage and switch-on colliders. After that, Set_Button accepts digits
 * only while the switch is on. Each press lights one indicator, and the fifth press compares the
 * entry with m_Solution. A mismatch runs ErrorLoop, which fades an error image and resets the
 * entry. A match ends the puzzle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using COMMON;
using Spine.Unity;

public class S15_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_SpineLightning;
    [SerializeField]
    private GameObject m_SwitchOn;
    [SerializeField]
    private Collider2D m_SwitchOnCollider;
    [SerializeField]
    private GameObject m_SwitchOff;
    [SerializeField]
    private GameObject m_Battery;
    [SerializeField]
    private Collider2D m_Damage_Collider;
    [SerializeField]
    private GameObject m_PW_Arrow;
    [SerializeField]
    private List<GameObject> m_PW_List = new List<GameObject>();
    [SerializeField]
    private UI2DSprite m_Error;
    [SerializeField]
    private GameObject m_Success;
    [SerializeField]
    private AnimationCurve m_AnimationCurve;

    /// <summary>
    /// Expected sequence of zero-based button indices. Set_Button_N passes N-1, so this stores the
    /// presses of buttons 5, 2, 7, 8 and 4.
    /// </summary>
    private List<int> m_Solution = new List<int>();
    private List<int> m_SolutionCheck = new List<int>();
    /// <summary>
    /// Next position to fill in m_SolutionCheck and m_PW_List. Only ErrorLoop sets it back to 0.
    /// </summary>
    private int m_SolutionCheckIndex = 0;

    private bool m_IsSwitchOn = true;
    private float m_ErrorTimer = 0;
    /// <summary>
    /// Length of the error fade in seconds, used with m_ErrorTimer as the curve input.
    /// </summary>
    private float m_ErrorTime = 1;

    private void Start()
    {
        m_Solution.Add(4);
        m_Solution.Add(1);
        m_Solution.Add(6);
        m_Solution.Add(7);
        m_Solution.Add(3);

        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
    }

    public void Use_Battery()
    {
        // With the switch on, the slot is live, and touching it shows damage instead of accepting
        // the battery.
        if(m_IsSwitchOn)
        {
            Select_Damage();
        }
        else
        {
            if (Inventory.Shared.IsUsingItem("s5_battery_3"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_Off);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

                Inventory.Shared.RemoveUsingItem();
                m_Battery.SetActive(true);

                m_Damage_Collider.enabled = false;
                // Disabling this collider marks that the battery is placed. Set_Button and both
                // switch methods test it for that.
                m_SwitchOnCollider.enabled = false;

                m_SuccessFunc(0);
            }
        }
    }

    private void Set_Button(int _index)
    {
        // The click sound plays even when the guard below rejects the press.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);

        // Digits are taken only when no popup animation is running, the battery is placed, the
        // switch is on and the puzzle is unsolved. The m_IsSuccess test also keeps index 5 from
        // being used after a correct entry.
        if (!Common.Shared.m_isPopupAni && !m_SwitchOnCollider.enabled && m_IsSwitchOn && !m_IsSuccess)
        {
            m_SolutionCheck[m_SolutionCheckIndex] = _index;
            m_PW_List[m_SolutionCheckIndex].SetActive(true);
            m_SolutionCheckIndex++;

            // The fifth digit triggers the check, so the index never goes past 4 while digits are
            // being taken.
            if (m_SolutionCheckIndex == 5)
            {
                SolutionCheck();
            }
        }
    }

    public void Set_Button_1()
    {
        Set_Button(0);
    }

    public void Set_Button_2()
    {
        Set_Button(1);
    }

    public void Set_Button_3()
    {
        Set_Button(2);
    }

    public void Set_Button_4()
    {
        Set_Button(3);
    }

    public void Set_Button_5()
    {
        Set_Button(4);
    }
    public void Set_Button_6()
    {
        Set_Button(5);
    }

    public void Set_Button_7()
    {
        Set_Button(6);
    }

    public void Set_Button_8()
    {
        Set_Button(7);
    }

    public void Set_Button_9()
    {
        Set_Button(8);
    }

    public void Use_SwtichOn()
    {
        if (Common.Shared.m_isPopupAni)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);

        // Before the battery is placed, turning the switch off hides the lightning. Afterward,
        // only the switch visuals change.
        if (m_SwitchOnCollider.enabled)
        {
            m_SpineLightning.SetActive(false);
        }
        
        m_SwitchOn.SetActive(false);
        m_SwitchOff.SetActive(true);
        m_IsSwitchOn = false;
    }

    public void Use_SwtichOff()
    {
        if (Common.Shared.m_isPopupAni)
            return;
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);

        if (m_SwitchOnCollider.enabled)
        {
            m_SpineLightning.SetActive(true);
        }
        else
        {
            // After the battery is placed, switching on shows the entry arrow in place of the
            // lightning.
            m_PW_Arrow.SetActive(true);
        }

        m_SwitchOn.SetActive(true);
        m_SwitchOff.SetActive(false);
        m_IsSwitchOn = true;
    }

    private void SolutionCheck()
    {
        bool check = true;

        for (int i = 0; i < m_Solution.Count; i++)
        {
            if (m_Solution[i] != m_SolutionCheck[i])
            {
                check = false;
                break;
            }
        }

        if (check)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);
            m_IsSuccess = true;
            m_Success.SetActive(true);
            m_PW_Arrow.SetActive(false);

            for (int i = 0; i < m_PW_List.Count; i++)
            {
                m_PW_List[i].SetActive(false);
            }

            m_SuccessFunc(1);
            Hint_Controller.GetInstance().Set_HintClear(2);
        }
        else
        {
            // Set before the coroutine starts, so Set_Button and both switch methods ignore input
            // until ErrorLoop clears it.
            Common.Shared.m_isPopupAni = true;
            // The coroutine is started by its string name, so renaming ErrorLoop breaks this call
            // silently.
            StartCoroutine("ErrorLoop");
        }
    }

    private IEnumerator ErrorLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
        m_Error.gameObject.SetActive(true);
        m_PW_Arrow.SetActive(false);

        for (int i = 0; i < m_PW_List.Count; i++)
        {
            m_PW_List[i].SetActive(false);
        }

        // m_ErrorTimer / m_ErrorTime goes from 0 to about 1, and the curve maps it to the blend
        // from opaque to transparent white. Each frame yields first, so the first tint uses a
        // timer of 0.
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_Error.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }

        // The timer must return to 0 for the next wrong entry to fade again.
        m_ErrorTime = 1f;
        m_ErrorTimer = 0.0f;

        // Clears the entry so the next five presses start a fresh attempt. The indicators were
        // already hidden above.
        m_SolutionCheckIndex = 0;

        m_PW_Arrow.SetActive(true);
        m_Error.gameObject.SetActive(false);
        Common.Shared.m_isPopupAni = false;
    }

    public void Select_Damage()
    {
        if (DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
        }
    }

    private void DamageEnd()
    {
        
    }
}
