/*
 * Runs several puzzle popups and one hidden-object hook for one stage. Each popup class reacts to
 * UI callbacks by checking the item selected in Inventory.Shared or the active flags of its own
 * child objects. It then plays a sound through SoundManager, toggles GameObjects, and reports
 * progress by calling the inherited m_SuccessFunc with a step number. In the lever and scorpion
 * popups a wrong action asks DamageController for a damage effect, but only when none is already
 * showing. The two sequence puzzles store pressed indices in fixed-size lists and compare them
 * with a stored answer once enough presses arrive, while the shared
 * COMMON.Common.Shared.m_isPopupAni flag holds off the lever and the code check during an error
 * fade.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lever panel. Pulling the lever swaps its sprite. If the floor puzzle already reports solved, the
/// LED turns green, the panel's collider is disabled, and the lever success is passed to the floor
/// puzzle. Otherwise a damage effect is requested and the lever is set back afterwards.
/// </summary>
public class S14_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Lever_1;
    [SerializeField]
    private GameObject m_Lever_2;
    [SerializeField]
    private GameObject m_Led_Red;
    [SerializeField]
    private GameObject m_Led_Green;

    /// <summary>
    /// Found by object name in Start, so a scene object called FloorPuzzle carrying S14_FloorPuzzle
    /// must exist before Use_Lever runs.
    /// </summary>
    private S14_FloorPuzzle m_S14_FloorPuzzle;

    private void Start()
    {
        m_S14_FloorPuzzle = GameObject.Find("FloorPuzzle").GetComponent<S14_FloorPuzzle>();
    }

    public void Use_Lever()
    {
        // Ignores pulls while a popup animation is flagged as playing, for example during
        // S14_Popup_9's error fade.
        if (COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        if (m_Lever_1.activeSelf == true)
        {
            m_Lever_1.SetActive(false);
            m_Lever_2.SetActive(true);


            // The lever is already shown pulled before this check. On failure DamageEnd flips it
            // back, so the pulled state is kept only on success.
            if(m_S14_FloorPuzzle.Get_FloorPuzzleCheck() == true)
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
                m_Led_Red.SetActive(false);
                m_Led_Green.SetActive(true);
                GetComponent<Collider2D>().enabled = false;
                m_S14_FloorPuzzle.Set_LeverSuccess();
                Hint_Controller.GetInstance().Set_HintClear(5);
                m_SuccessFunc(0);
            }
            else
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
                Select_Damage();
            }

        }
        else if (m_Lever_2.activeSelf == false)
        {
            // Reached only when both lever objects are hidden. It shows the pulled lever and green
            // LED and reports step 1. With lever 2 already showing, a pull does nothing.
            m_Lever_1.SetActive(false);
            m_Lever_2.SetActive(true);

            m_Led_Red.SetActive(false);
            m_Led_Green.SetActive(true);
            m_SuccessFunc(1);
        }
    }


    /// <summary>
    /// Requests damage type 1 only when DamageController reports no damage in progress, so several
    /// failed pulls during one effect do not stack. DamageEnd is handed over as the callback.
    /// </summary>
    private void Select_Damage()
    {
        if (DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
        }
    }

    /// <summary>
    /// Shows lever 1 again, so the next Use_Lever call takes the first branch and repeats the floor
    /// puzzle check.
    /// </summary>
    private void DamageEnd()
    {
        m_Lever_1.SetActive(true);
        m_Lever_2.SetActive(false);
    }
}

/// <summary>
/// Glass case with stages driven by active flags. With neither glass 2 nor glass 3 showing, using
/// s4_diamond consumes it, shows glass 2 and reports 0. With glass 2 showing, using s4_hammer
/// replaces both glass layers with glass 3 and reports 1. Once glass 3 shows, the case holds
/// s4_pillar_1 and s4_porket_2: a tap takes a displayed item (reporting 2 or 4), and with both
/// places empty the selected one is put back (reporting 3 or 5).
/// </summary>
public class S14_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Glass_1;
    [SerializeField]
    private GameObject m_Glass_2;
    [SerializeField]
    private GameObject m_Glass_3;
    [SerializeField]
    private GameObject m_Item_s4_pillar_1;
    [SerializeField]
    private GameObject m_Item_s4_porket_2;

    public void Use_Item()
    {
        if (m_Glass_3.activeSelf == false)
        {
            if(m_Glass_2.activeSelf == false)
            {
                if (Inventory.Shared.IsUsingItem("s4_diamond") == true)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                    Inventory.Shared.RemoveUsingItem();
                    m_Glass_2.SetActive(true);
                    m_SuccessFunc(0);
                }
            }
            else
            {
                if (Inventory.Shared.IsUsingItem("s4_hammer") == true)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                    m_Glass_1.SetActive(false);
                    m_Glass_2.SetActive(false);
                    m_Glass_3.SetActive(true);
                    Hint_Controller.GetInstance().Set_HintClear(6);
                    m_SuccessFunc(1);
                }
            }
        }
        else
        {
            // The pillar is checked before the porket, so with both displayed one tap takes only
            // the pillar.
            if (m_Item_s4_pillar_1.activeSelf == true)
            {
                UI_GetItem.GetInstance().Set_Get_Item("s4_pillar_1");
                m_Item_s4_pillar_1.SetActive(false);
                m_SuccessFunc(2);
            }
            else if (m_Item_s4_porket_2.activeSelf == true)
            {
                UI_GetItem.GetInstance().Set_Get_Item("s4_porket_2");
                m_Item_s4_porket_2.SetActive(false);
                m_SuccessFunc(4);
            }
            else
            {
                // Both places are empty here. Whichever of the two items is selected goes back on
                // display and is removed from the inventory.
                if (Inventory.Shared.IsUsingItem("s4_pillar_1") == true)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                    Inventory.Shared.RemoveUsingItem();
                    m_Item_s4_pillar_1.SetActive(true);
                    m_SuccessFunc(3);
                }
                else if (Inventory.Shared.IsUsingItem("s4_porket_2") == true)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_29_s19);
                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                    Inventory.Shared.RemoveUsingItem();
                    m_Item_s4_porket_2.SetActive(true);
                    m_SuccessFunc(5);
                }
            }
        }

    }

    private void Select_Damage()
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

/// <summary>
/// Scorpion popup whose two slab damage objects alternate on a timer while it is enabled. Touching
/// the scorpion requests a damage effect.
/// </summary>
public class S14_Popup_5 : UI_Popup_Base
{
    [SerializeField]
    private Spine.Unity.SkeletonAnimation m_Spine_Scorpion;
    [SerializeField]
    private GameObject m_Slab_1_Damage;
    [SerializeField]
    private GameObject m_Slab_2_Damage;

    /// <summary>
    /// Resets to slab 2 active and restarts the loop. Stopping coroutines first means exactly one
    /// loop is running after each enable.
    /// </summary>
    private void OnEnable()
    {
        m_Slab_1_Damage.SetActive(false);
        m_Slab_2_Damage.SetActive(true);
        StopAllCoroutines();
        StartCoroutine("ScorpinLoop");
    }


    /// <summary>
    /// Loops until stopped. One cycle lasts 0.1 + 1.6 + 2.9 + 2.1 = 6.7 seconds. Slab 2 is active
    /// for 1.6 s and then 2.1 s (3.7 s in total), and slab 1 for 2.9 s plus the 0.1 s before the
    /// next cycle (3.0 s). The Spine animation restarts once per cycle without looping.
    /// </summary>
    private IEnumerator ScorpinLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            m_Spine_Scorpion.state.SetAnimation(0, "animation", false);
            m_Slab_1_Damage.SetActive(false);
            m_Slab_2_Damage.SetActive(true);
            yield return new WaitForSeconds(1.6f);
            m_Slab_1_Damage.SetActive(true);
            m_Slab_2_Damage.SetActive(false);
            yield return new WaitForSeconds(2.9f);
            m_Slab_1_Damage.SetActive(false);
            m_Slab_2_Damage.SetActive(true);
            yield return new WaitForSeconds(2.1f);
            m_Slab_1_Damage.SetActive(true);
            m_Slab_2_Damage.SetActive(false);
        }

    }
    /// <summary>
    /// Every touch goes to the damage path, whichever slab is currently active.
    /// </summary>
    public void Touch_Scorpion()
    {
        Select_Damage();
    }

    private void Select_Damage()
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


/// <summary>
/// Two-phase slab puzzle. First, three slots each accept one specific item (s4_slab_2, s4_slab_3,
/// s4_slab_1) and report 1, 2 and 0. When all three placed objects are active, every slab in
/// m_Slab_On_List appears and step 3 is reported. Then nine buttons record presses in order, and
/// the ninth press compares the sequence with m_Solution.
/// </summary>
public class S14_Popup_7 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Slab_p_2_4_Slot;
    [SerializeField]
    private GameObject m_Slab_p_2_5_Slot;
    [SerializeField]
    private GameObject m_Slab_p_2_9_Slot;


    [SerializeField]
    private GameObject m_Slab_p_2_4_Off;
    [SerializeField]
    private GameObject m_Slab_p_2_5_Off;
    [SerializeField]
    private GameObject m_Slab_p_2_9_Off;
    [SerializeField]
    private GameObject m_Cover_Close;
    [SerializeField]
    private GameObject m_Cover_Open;

    /// <summary>
    /// Next write position in m_SolutionCheck, from 0 to 9. It is set back to 0 only after a failed
    /// check.
    /// </summary>
    private int m_SolutionIndex;
    [SerializeField]
    private System.Collections.Generic.List<GameObject> m_Slab_On_List = new System.Collections.Generic.List<GameObject>();

    /// <summary>
    /// m_Solution holds the expected button indices in press order, and m_SolutionCheck holds the
    /// indices actually pressed.
    /// </summary>
    private System.Collections.Generic.List<int> m_Solution = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<int> m_SolutionCheck = new System.Collections.Generic.List<int>();

    private void Start()
    {
        m_Solution.Add(8);
        m_Solution.Add(0);
        m_Solution.Add(6);
        m_Solution.Add(2);
        m_Solution.Add(7);
        m_Solution.Add(1);
        m_Solution.Add(5);
        m_Solution.Add(4);
        m_Solution.Add(3);

        // Pre-filled with nine zeros because Push_Slab writes through the list indexer, which
        // throws for an index at or past Count. Its length must match m_Solution.
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
    }


    public void Set_Slab_2_4()
    {
        if (Inventory.Shared.IsUsingItem("s4_slab_2") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Slab_p_2_4_Off.SetActive(true);
            m_Slab_p_2_4_Slot.SetActive(false);
            m_SuccessFunc(1);
            SlabCheck();
        }
    }

    public void Set_Slab_2_5()
    {
        if (Inventory.Shared.IsUsingItem("s4_slab_3") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Slab_p_2_5_Off.SetActive(true);
            m_Slab_p_2_5_Slot.SetActive(false);
            m_SuccessFunc(2);
            SlabCheck();
        }
    }

    public void Set_Slab_2_9()
    {
        if (Inventory.Shared.IsUsingItem("s4_slab_1") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Slab_p_2_9_Off.SetActive(true);
            m_Slab_p_2_9_Slot.SetActive(false);
            m_SuccessFunc(0);
            SlabCheck();
        }
    }

    private void SlabCheck()
    {
        // Runs after each placement but acts only once all three placed slabs are active, so the
        // order of placement does not matter.
        if(m_Slab_p_2_4_Off.activeSelf == true&& m_Slab_p_2_5_Off.activeSelf == true && m_Slab_p_2_9_Off.activeSelf == true)
        {
            for(int i = 0; i < m_Slab_On_List.Count; ++i)
            {
                m_Slab_On_List[i].SetActive(true);
            }

            m_SuccessFunc(3);
        }
    }

    /// <summary>
    /// Hides the pressed slab and stores its index at the current position. Example: m_Solution
    /// begins 8, 0, 6, so a correct entry starts with Set_SlabButton_9, Set_SlabButton_1,
    /// Set_SlabButton_7.
    /// </summary>
    private void Push_Slab(int _index)
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
        m_Slab_On_List[_index].SetActive(false);

        m_SolutionCheck[m_SolutionIndex] = _index;
        m_SolutionIndex++;

        // Presses are not checked one by one. The whole sequence is compared only on the ninth
        // press.
        if (m_SolutionIndex == 9)
        {
            SolutionCheck();
        }
    }

    public void Set_SlabButton_1()
    {
        Push_Slab(0);
    }

    public void Set_SlabButton_2()
    {
        Push_Slab(1);
    }

    public void Set_SlabButton_3()
    {
        Push_Slab(2);
    }

    public void Set_SlabButton_4()
    {
        Push_Slab(3);
    }

    public void Set_SlabButton_5()
    {
        Push_Slab(4);
    }

    public void Set_SlabButton_6()
    {
        Push_Slab(5);
    }

    public void Set_SlabButton_7()
    {
        Push_Slab(6);
    }

    public void Set_SlabButton_8()
    {
        Push_Slab(7);
    }

    public void Set_SlabButton_9()
    {
        Push_Slab(8);
    }

    /// <summary>
    /// All nine entries must match position by position. On failure every slab reappears and the
    /// index rewinds, so the next nine presses overwrite the old entries.
    /// </summary>
    private void SolutionCheck()
    {
        bool success = true;
        for (int i = 0; i < m_Solution.Count; i++)
        {
            if (m_Solution[i] != m_SolutionCheck[i])
            {
                success = false;
                break;
            }
        }

        if (success == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
            m_Cover_Close.SetActive(false);
            m_Cover_Open.SetActive(true);
            m_IsSuccess = true;
            Hint_Controller.GetInstance().Set_HintClear(7);
            m_SuccessFunc(4);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
            for (int i = 0; i < m_Slab_On_List.Count; ++i)
            {
                m_Slab_On_List[i].SetActive(true);
            }

            m_SolutionIndex = 0;

        }
    }

    /// <summary>
    /// Reports step 5 without checking any item or state.
    /// </summary>
    public void Get_Item()
    {
        m_SuccessFunc(5);
    }

}

/// <summary>
/// Two pillar slots. s4_pillar_1 fills slot 1 (reports 1) and s4_pillar_2 fills slot 2 (reports 0),
/// each consuming the item. PillarCheck reports 2 once both pillars show, in either order.
/// </summary>
public class S14_Popup_8 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_pillar_p_1_Slot;
    [SerializeField]
    private GameObject m_pillar_p_2_Slot;


    [SerializeField]
    private GameObject m_pillar_p_1;
    [SerializeField]
    private GameObject m_pillar_p_2;


    public void Set_pillar_p_1()
    {
        if (Inventory.Shared.IsUsingItem("s4_pillar_1") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_pillar_p_1_Slot.SetActive(false);
            m_pillar_p_1.SetActive(true);
            m_SuccessFunc(1);
            PillarCheck();
        }
    }

    public void Set_pillar_p_2()
    {
        if (Inventory.Shared.IsUsingItem("s4_pillar_2") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_pillar_p_2_Slot.SetActive(false);
            m_pillar_p_2.SetActive(true);
            m_SuccessFunc(0);
            PillarCheck();


        }
    }

    private void PillarCheck()
    {
        if (m_pillar_p_1.activeSelf == true && m_pillar_p_2.activeSelf == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
            m_SuccessFunc(2);
        }
    }
}


/// <summary>
/// Ten-digit code panel with five buttons (indices 0 to 4). Each press stores its index and lights
/// the matching star. SolutionCheck accepts or rejects the entry, and a rejection fades the red LED
/// over m_ErrorTime seconds before clearing the entry.
/// </summary>
public class S14_Popup_9 : UI_Popup_Base
{
    /// <summary>
    /// Typed as UI2DSprite so that ErrorLoop can set its color.
    /// </summary>
    [SerializeField]
    UI2DSprite m_Led_Red;
    [SerializeField]
    private GameObject m_Led_Blue;

    private int m_SolutionIndex;

    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    /// <summary>
    /// Elapsed seconds of the current error fade. It is reset to 0 when the fade ends.
    /// </summary>
    private float m_ErrorTimer;

    /// <summary>
    /// Needs at least ten entries, one per digit, because Push_Button indexes it up to 9.
    /// </summary>
    [SerializeField]
    private System.Collections.Generic.List<GameObject> m_PasswordStarList = new System.Collections.Generic.List<GameObject>();

    private System.Collections.Generic.List<int> m_Solution = new System.Collections.Generic.List<int>();
    private System.Collections.Generic.List<int> m_SolutionCheck = new System.Collections.Generic.List<int>();
    private float m_ErrorTime = 1.0f;

    private void Start()
    {
        m_Solution.Add(0);
        m_Solution.Add(1);
        m_Solution.Add(0);
        m_Solution.Add(2);
        m_Solution.Add(3);
        m_Solution.Add(2);
        m_Solution.Add(0);
        m_Solution.Add(4);
        m_Solution.Add(1);
        m_Solution.Add(3);

        // Ten zeros, so the indexer writes in Push_Button stay in range.
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
    }

    private void Push_Button(int _index)
    {
        // The sound plays before the success guard, so presses after solving still click but
        // record nothing.
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        if (m_IsSuccess == true)
        {
            return;
        }


        // Presses after the tenth are dropped, keeping both list indexes in range.
        if (m_SolutionIndex < 10)
        {
            m_SolutionCheck[m_SolutionIndex] = _index;
            m_PasswordStarList[m_SolutionIndex].SetActive(true);
            m_SolutionIndex++;
        }
    }

    public void Set_SlabButton_1()
    {
        Push_Button(0);
    }

    public void Set_SlabButton_2()
    {
        Push_Button(1);
    }

    public void Set_SlabButton_3()
    {
        Push_Button(2);
    }

    public void Set_SlabButton_4()
    {
        Push_Button(3);
    }

    public void Set_SlabButton_5()
    {
        Push_Button(4);
    }

    /// <summary>
    /// Passes only a full ten-press entry that matches all ten slots.
    /// </summary>
    public void SolutionCheck()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        // Also refuses while an error fade runs, because ErrorLoop keeps the shared flag set until
        // it finishes.
        if (m_IsSuccess == true || COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        // Example: after only nine presses the index is 9, so success starts false and stays false
        // even if the stored digits match.
        bool success = m_SolutionIndex == 10;
        for (int i = 0; i < m_Solution.Count; i++)
        {
            if (m_Solution[i] != m_SolutionCheck[i])
            {
                success = false;
                break;
            }
        }

        if (success == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
            m_Led_Red.gameObject.SetActive(false);
            m_Led_Blue.SetActive(true);
            Hint_Controller.GetInstance().Set_HintClear(8);
            m_SuccessFunc(0);
            m_IsSuccess = true;
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);
            // Set before the coroutine starts, so further SolutionCheck calls, and the lever in
            // S14_Popup_3, are held off until ErrorLoop clears it.
            COMMON.Common.Shared.m_isPopupAni = true;
            StartCoroutine("ErrorLoop");
        }
    }

    /// <summary>
    /// Each frame, the curve is evaluated at m_ErrorTimer / m_ErrorTime, which runs from 0 up to at
    /// most 1. That value blends the LED from opaque to fully transparent white. Example: with
    /// m_ErrorTime at 1.0, half a second in, the curve is read at 0.5. Afterwards the timer, entry
    /// index and stars reset and the shared flag is released.
    /// </summary>
    private IEnumerator ErrorLoop()
    {
        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;
            m_Led_Red.color = Color.Lerp(new Color(1f, 1f, 1f, 1.0f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 1.0f;
        m_ErrorTimer = 0.0f;
        m_SolutionIndex = 0;
        for (int i = 0; i < m_PasswordStarList.Count; ++i)
        {
            m_PasswordStarList[i].SetActive(false);
        }

        COMMON.Common.Shared.m_isPopupAni = false;
    }
}


/// <summary>
/// Hidden-object hook. Using c2_hidden_pendant while m_SecretKey is hidden shows the key, unlocks
/// m_SecretDoor's puzzle and calls the door's Find. IsCanFind returns true in every case, and Find
/// does nothing beyond calling it.
/// </summary>
public class S14_SecretKey : Obj_ExistHidedItem
{
    [SerializeField]
    private GameObject m_SecretKey;

    [SerializeField]
    private Obj_Door m_SecretDoor;


    protected override bool IsCanFind()
    {
        if (m_SecretKey.activeSelf == false)
        {
            if (Inventory.Shared.IsUsingItem("c2_hidden_pendant") == true)
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                m_SecretKey.SetActive(true);
                m_SecretDoor.Set_IsPuzzle_UnLock();
                m_SecretDoor.Find();
                m_SecretDoor.Find();
            }
        }

        return true;
    }

    public override void Find()
    {
        if (IsCanFind() == false)
            return;

    }
}
