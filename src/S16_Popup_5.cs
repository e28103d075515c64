/*
 * Runs a panel puzzle in stages, and each stage reports its own index to m_SuccessFunc. Removing
 * the four screws of cover 1 or the two screws of cover 2 with "s6_driver_3" enables that cover's
 * collider and sends 0 or 1; opening the covers sends 2 and 3. Using "s6_tape" swaps the wire
 * line, turns on the light and shows the number dials, sending 4. The four dials cycle from 0 to
 * 3, and SolutionButton sends 5 and turns the LED green when they read 2, 1, 0, 3. A wrong entry
 * fades the red LED in ErrorLoop and zeroes the dials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S16_Popup_5 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Spine_Light;
    [SerializeField]
    private GameObject m_On_Button;
    [SerializeField]
    private UI2DSprite m_Led_Red;
    [SerializeField]
    private GameObject m_Led_Green;

    /// <summary>
    /// Target dial values, filled in Start; SolutionButton compares one dial per entry.
    /// </summary>
    private List<int> m_Solution = new List<int>();
    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    /// <summary>
    /// Seconds into the current red fade, reset to 0 at the end of ErrorLoop.
    /// </summary>
    private float m_ErrorTimer;
    [SerializeField]
    private List<GameObject> m_ScrewList = new List<GameObject>();
    /// <summary>
    /// Index 0 is cover 1 and index 1 is cover 2; a cover's collider is enabled only after all of
    /// its screws are gone.
    /// </summary>
    [SerializeField]
    private List<Collider2D> m_CoverList = new List<Collider2D>();
    [SerializeField]
    private List<GameObject> m_LineList = new List<GameObject>();
    [SerializeField]
    private List<GameObject> m_NumButtonList = new List<GameObject>();
    [SerializeField]
    private List<UI2DSprite> m_ButtonNumList = new List<UI2DSprite>();
    [SerializeField]
    private List<Sprite> m_NumSpriteList = new List<Sprite>();

    /// <summary>
    /// Current value of each of the four dials, 0 to 3, which is also the dial's index into
    /// m_NumSpriteList.
    /// </summary>
    private List<int> m_NumIndexList = new List<int>();

    private float m_ErrorTime = 1.5f;

    /// <summary>
    /// Both lists need four entries, one per dial and per Set_Button_N handler.
    /// </summary>
    private void Start()
    {
        this.m_Solution.Add(2);
        this.m_Solution.Add(1);
        this.m_Solution.Add(0);
        this.m_Solution.Add(3);
        this.m_NumIndexList.Add(0);
        this.m_NumIndexList.Add(0);
        this.m_NumIndexList.Add(0);
        this.m_NumIndexList.Add(0);
    }

    public void Set_Screw_1()
    {
        // The screw handlers never call RemoveUsingItem, so the same selected item can remove
        // every screw; only Use_Tape consumes its item.
        if (Inventory.Shared.IsUsingItem("s6_driver_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_ScrewList[0].SetActive(false);
            this.Cover_1_Check();
        }
    }

    public void Set_Screw_2()
    {
        if (Inventory.Shared.IsUsingItem("s6_driver_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_ScrewList[1].SetActive(false);
            this.Cover_1_Check();
        }
    }

    public void Set_Screw_3()
    {
        if (Inventory.Shared.IsUsingItem("s6_driver_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_ScrewList[2].SetActive(false);
            this.Cover_1_Check();
        }
    }

    public void Set_Screw_4()
    {
        if (Inventory.Shared.IsUsingItem("s6_driver_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_ScrewList[3].SetActive(false);
            this.Cover_1_Check();
        }
    }

    private void Cover_1_Check()
    {
        // Every screw tap reruns this check, and the change happens when the last of screws 1 to 4
        // is hidden, in whatever order they were removed.
        if (!m_ScrewList[0].activeSelf && !m_ScrewList[1].activeSelf && !m_ScrewList[2].activeSelf && !m_ScrewList[3].activeSelf)
        {
            this.m_SuccessFunc.Invoke(0);
            this.m_CoverList[0].enabled = true;
            // The hint clears when both colliders are enabled, so whichever cover finishes second
            // triggers it.
            if (m_CoverList[0].enabled == true && m_CoverList[1].enabled == true)
            {
                Hint_Controller.GetInstance().Set_HintClear(3);
            }
        }
    }

    public void Set_Screw_5()
    {
        if (Inventory.Shared.IsUsingItem("s6_driver_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_ScrewList[4].SetActive(false);
            this.Cover_2_Check();
        }
    }

    public void Set_Screw_6()
    {
        if (Inventory.Shared.IsUsingItem("s6_driver_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            m_ScrewList[5].SetActive(false);
            this.Cover_2_Check();
        }
    }

    private void Cover_2_Check()
    {
        // Cover 2 has only screws 5 and 6, which are list indexes 4 and 5.
        if (!m_ScrewList[4].activeSelf && !m_ScrewList[5].activeSelf )
        {
            this.m_SuccessFunc.Invoke(1);
            this.m_CoverList[1].enabled = true;
            if (m_CoverList[0].enabled == true && m_CoverList[1].enabled == true)
            {
                Hint_Controller.GetInstance().Set_HintClear(3);
            }
        }
    }

    public void Cover_1_Open()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
        this.m_SuccessFunc.Invoke(2);
        this.m_CoverList[0].gameObject.SetActive(false);
    }

    public void Cover_2_Open()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
        this.m_SuccessFunc.Invoke(3);
        this.m_CoverList[1].gameObject.SetActive(false);
        this.m_LineList[0].SetActive(true);
    }

    public void Use_Tape()
    {
        if (Inventory.Shared.IsUsingItem("s6_tape"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            this.m_LineList[0].SetActive(false);
            this.m_LineList[1].SetActive(true);
            this.m_Spine_Light.SetActive(true);
            this.m_On_Button.SetActive(true);
            // The number buttons are activated only here, after the tape is used.
            for (int i = 0; i < this.m_NumButtonList.Count; i++)
            {
                this.m_NumButtonList[i].SetActive(true);
            }
            this.m_SuccessFunc.Invoke(4);
            Hint_Controller.GetInstance().Set_HintClear(4);
        }
    }

    private void Set_Button(int _index)
    {
        if (this.m_IsSuccess)
        {
            return;
        }
        // The sound plays and the dial advances even while the popup flag is set, but the reset at
        // the end of ErrorLoop overwrites such turns.
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
        this.m_NumIndexList[_index]++;
        // A dial at 3 wraps to 0 on the next tap, so going from 0 to 2 takes two taps and going
        // from 3 to 2 takes three.
        if (this.m_NumIndexList[_index] > 3)
        {
            this.m_NumIndexList[_index] = 0;
        }
        this.m_ButtonNumList[_index].sprite2D = this.m_NumSpriteList[this.m_NumIndexList[_index]];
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

    public void SolutionButton()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
        // The sound plays before the guard, so ignored presses are still heard.
        if (COMMON.Common.Shared.m_isPopupAni || this.m_IsSuccess)
        {
            return;
        }
        bool isCorrect = true;
        // Checks dial by dial; for example, 2, 1, 0, 3 matches, while 2, 1, 3, 0 fails at the
        // third dial.
        for (int i = 0; i < this.m_Solution.Count; i++)
        {
            if (this.m_Solution[i] != this.m_NumIndexList[i])
            {
                isCorrect = false;
                break;
            }
        }
        if (isCorrect)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
            // From here m_IsSuccess freezes the dials through the guard in Set_Button and blocks
            // further checks.
            this.m_IsSuccess = true;
            this.m_Led_Red.gameObject.SetActive(false);
            this.m_Led_Green.SetActive(true);
            m_SuccessFunc.Invoke(5);
 
        }
        else
        {
            // The shared flag blocks SolutionButton until ErrorLoop ends.
            COMMON.Common.Shared.m_isPopupAni = true;
            base.StartCoroutine("ErrorLoop");
        }
    }

    /// <summary>
    /// Fades the red LED from opaque to clear over 1.5 seconds along m_AnimationCurve, then
    /// restores full white, shows number sprite 0 on every dial and zeroes the dial values.
    /// Resetting m_ErrorTimer lets the next wrong entry run the full fade again.
    /// </summary>
    private IEnumerator ErrorLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

        while (this.m_ErrorTimer <= this.m_ErrorTime)
        {
            yield return null;
            this.m_Led_Red.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), this.m_AnimationCurve.Evaluate(this.m_ErrorTimer / this.m_ErrorTime));
            this.m_ErrorTimer += Time.deltaTime;
        }
        this.m_ErrorTime = 1.5f;
        this.m_ErrorTimer = 0f;
        this.m_Led_Red.color = Color.white;

        for (int j = 0; j < this.m_ButtonNumList.Count; j++)
        {
            m_ButtonNumList[j].sprite2D = m_NumSpriteList[0];
        }
        for (int k = 0; k < this.m_NumIndexList.Count; k++)
        {
            this.m_NumIndexList[k] = 0;
        }
        // Clearing the flag last keeps new checks out until every dial is reset.
        COMMON.Common.Shared.m_isPopupAni = false;
    }
}
