/*
 * Dial lock opened with five relative turns of a disk at 15 degrees per press, each confirmed with
 * the center button: 3 left (45), 2 left (30), 5 right (-75), 7 left (105), 4 right (-60). A wrong
 * direction or an overshoot marks the attempt wrong, but the error shows only on the next center
 * press, which resets the disk and runs FailLoop. With the stethoscope item placed, reaching each
 * target plays a click. After the fifth step, SuccessCheck swaps the controls for the handle, and
 * Set_Open reveals the open door.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class S6_Popup_5 : UI_Popup_Base
{
    #region Variable
    [SerializeField] GameObject m_Door1;
    [SerializeField] Transform m_Disk;
    [SerializeField] Transform m_GreenLed;
    [SerializeField] UI2DSprite m_RedLed;
    [SerializeField] GameObject m_Stet;
    [SerializeField] Collider2D m_LeftArrow_Collider;
    [SerializeField] Collider2D m_Center_Collider;
    [SerializeField] Collider2D m_RightArrow_Collider;
    [SerializeField] Collider2D m_Handle_Collider; 
    [SerializeField] GameObject m_OpenDoor;

    [SerializeField] AnimationCurve m_AnimationCurve;

    /// <summary>
    /// Elapsed time of the current FailLoop, reset to 0 when it finishes.
    /// </summary>
    private float m_ErrorTimer;
    private float m_ErrorTime = 1.5f;

    /// <summary>
    /// Degrees turned since the last confirmed step; a left press adds 15 and a right press
    /// subtracts 15.
    /// </summary>
    int m_Rotate;
    /// <summary>
    /// Which of the five steps is being entered, from 0 to 4, and 5 once solved.
    /// </summary>
    int m_CheckSolutionIndex;
    /// <summary>
    /// False once the current entry has gone wrong. The arrows keep turning the disk but stop
    /// checking until FailLoop restores this flag.
    /// </summary>
    bool m_CheckSolution = true;
    #endregion // 변수 선언
    #region Interface
    public void Set_Stat()
    {
        if (Inventory.Shared.IsUsingItem("s6_stet"))
        {
            // m_Stet only enables the click sounds; the combination itself works without it.
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
            m_Stet.SetActive(true);
            m_SuccessFunc(0);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            Hint_Controller.GetInstance().Set_HintClear(6);
        }
    }
    public void Button_Left_Arrow()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
        m_Disk.Rotate(new Vector3(0, 0, 15));
        // Example at step 0: three presses give 15, 30 and 45, and the third plays the click if
        // the stethoscope is shown. A fourth press gives 60 and spoils the entry.
        m_Rotate += 15;
        if (m_CheckSolution)
        {
            if (m_CheckSolutionIndex == 0)
            {
                if (m_Rotate == 45)
                {
                    if(m_Stet.activeSelf)
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                }
                else if (m_Rotate > 45)
                    m_CheckSolution = false;
            }
            else if (m_CheckSolutionIndex == 1)
            {
                if (m_Rotate == 30)
                {
                    if (m_Stet.activeSelf)
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                }
                else if (m_Rotate > 30)
                    m_CheckSolution = false;
            }
            else if (m_CheckSolutionIndex == 2)
            {
                // Step 2 needs right turns only, so any left press spoils it; the same holds for
                // step 4.
                m_CheckSolution = false;
            }
            else if (m_CheckSolutionIndex == 3)
            {
                if (m_Rotate == 105)
                {
                    if (m_Stet.activeSelf)
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                }
                else if (m_Rotate > 105)
                    m_CheckSolution = false;
            }
            else if (m_CheckSolutionIndex == 4)
            {
                m_CheckSolution = false;
            }
        }
    }
    public void Button_Center()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);

        if (m_CheckSolution)
        {
            if (m_CheckSolutionIndex == 0)
            {
                if (m_Rotate == 45)
                {                   
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                    m_GreenLed.gameObject.SetActive(true);
                    // The green LED moves one slot to the right for each confirmed step, from x
                    // -62 to 118.4.
                    m_GreenLed.localPosition = new Vector3(-62, 170.4f, 0);

                    // Counting restarts at 0 for the next step, while the disk itself keeps its
                    // angle.
                    m_Rotate = 0;
                    m_CheckSolutionIndex++;

                }
                else
                {
                    // Pressing center at any other count fails the entry, a count of 0 included.
                    m_CheckSolution = false;
                }
            }
            else if (m_CheckSolutionIndex == 1)
            {
                if (m_Rotate == 30)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                    m_GreenLed.gameObject.SetActive(true);
                    m_GreenLed.localPosition = new Vector3(-17, 170.4f, 0);

                    m_Rotate = 0;
                    m_CheckSolutionIndex++;
                }
                else
                {
                    m_CheckSolution = false;
                }
            }
            else if (m_CheckSolutionIndex == 2)
            {
                if (m_Rotate == -75)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                    m_GreenLed.gameObject.SetActive(true);
                    m_GreenLed.localPosition = new Vector3(27.8f, 170.4f, 0);

                    m_Rotate = 0;
                    m_CheckSolutionIndex++;
                }
                else
                {
                    m_CheckSolution = false;
                }
            }
            else if (m_CheckSolutionIndex == 3)
            {
                if (m_Rotate == 105)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                    m_GreenLed.gameObject.SetActive(true);
                    m_GreenLed.localPosition = new Vector3(73.1f, 170.4f, 0);

                    m_Rotate = 0;
                    m_CheckSolutionIndex++;
                }
                else
                {
                    m_CheckSolution = false;
                }
            }
            else if (m_CheckSolutionIndex == 4)
            {
                if (m_Rotate == -60)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                    m_GreenLed.gameObject.SetActive(true);
                    m_GreenLed.localPosition = new Vector3(118.4f, 170.4f, 0);

                    m_Rotate = 0;
                    m_CheckSolutionIndex++;
                    // The fifth confirmation completes the lock.
                    SuccessCheck();
                }
                else
                {
                    m_CheckSolution = false;
                }
            }
        }
        // Also reached when an arrow has already spoiled the entry, so every wrong attempt ends
        // here with the disk back at 0 and the step count cleared.
        if (!m_CheckSolution)
        {
            m_Disk.localEulerAngles = new Vector3(0, 0, 0);
            m_Rotate = 0;
            m_CheckSolutionIndex = 0;
            // The popup flag is held for the length of FailLoop, which clears it at the end.
            COMMON.Common.Shared.m_isPopupAni = true;
            StartCoroutine("FailLoop");
        }
    }
    public void Button_Right_Arrow()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
        m_Disk.Rotate(new Vector3(0, 0, -15));
        // Right presses go in the negative direction, so overshoot is tested with < against -75
        // and -60.
        m_Rotate -= 15;
        if (m_CheckSolution)
        {
            if (m_CheckSolutionIndex == 0)
            {
                // Steps 0, 1 and 3 need left turns only, so any right press spoils them.
                m_CheckSolution = false;
            }
            else if (m_CheckSolutionIndex == 1)
            {
                m_CheckSolution = false;
            }
            else if (m_CheckSolutionIndex == 2)
            {
                if (m_Rotate == -75)
                {
                    if (m_Stet.activeSelf)
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                }
                else if (m_Rotate < -75)
                    m_CheckSolution = false;
            }
            else if (m_CheckSolutionIndex == 3)
            {
                m_CheckSolution = false;
            }
            else if (m_CheckSolutionIndex == 4)
            {

                if (m_Rotate == -60)
                {
                    if (m_Stet.activeSelf)
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                }
                else if (m_Rotate < -60)
                    m_CheckSolution = false;
            }
        }

    }
    void SuccessCheck()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
        // m_IsSuccess is what allows Set_Open to proceed.
        m_IsSuccess = true;
        m_LeftArrow_Collider.enabled = false;
        m_Center_Collider.enabled = false;
        m_RightArrow_Collider.enabled = false;
        // With the dial controls off, only the handle can be touched.
        m_Handle_Collider.enabled = true;
    }
    public void Set_Open()
    {
        if (!m_IsSuccess)
            return;
        // Hides every lock part, shows the open door, reports step 1 and clears hint 7.
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
        m_Door1.SetActive(false);
        m_Disk.gameObject.SetActive(false);
        m_GreenLed.gameObject.SetActive(false);
        m_RedLed.gameObject.SetActive(false);
        m_Stet.SetActive(false);
        m_LeftArrow_Collider.gameObject.SetActive(false);
        m_Center_Collider.gameObject.SetActive(false);
        m_RightArrow_Collider.gameObject.SetActive(false);
        m_Handle_Collider.gameObject.SetActive(false);
        m_OpenDoor.SetActive(true);
        m_SuccessFunc(1);
        Hint_Controller.GetInstance().Set_HintClear(7);
    }

    IEnumerator FailLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
        m_GreenLed.gameObject.SetActive(false);
        m_RedLed.gameObject.SetActive(true);
        // Dial input stays off while the red LED fades, so no new step can start during the error
        // display.
        m_LeftArrow_Collider.enabled = false;
        m_Center_Collider.enabled = false;
        m_RightArrow_Collider.enabled = false;

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            // Alpha is lerped from 1 to 0 by the curve's value at the elapsed fraction of 1.5
            // seconds, and Color.Lerp clamps that value to 0..1.
            m_RedLed.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }
        // Reset here so that the next failure fades for the full 1.5 seconds.
        m_ErrorTimer = 0;
        m_RedLed.gameObject.SetActive(false);
        m_LeftArrow_Collider.enabled = true;
        m_Center_Collider.enabled = true;
        m_RightArrow_Collider.enabled = true;
        m_CheckSolution = true;
        COMMON.Common.Shared.m_isPopupAni = false;
    }
    public void Get_Item()
    {
        // Reports step 2.
        m_SuccessFunc(2);
    }
    #endregion
}
