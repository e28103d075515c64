/*
 * A five-switch lock with four stages, each needing its own switch pattern confirmed before the
 * next stage lights. Button handlers toggle entries in m_SolutionCheck and swap button sprites.
 * SolutionCheck compares those entries with the current row of m_Solution; a match advances
 * m_SolutionIndex and the yellow and green LEDs. After the fourth match the cover hides, the item
 * shows and m_SuccessFunc gets 0, while Get_Item sends 1. A mismatch sets the shared popup flag,
 * and ErrorLoop fades red LEDs and then restarts the lock from stage one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S16_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Cover;
    [SerializeField]
    private GameObject m_Item;

    /// <summary>
    /// Current stage, 0 to 3 while unsolved; it reaches 4 only on success, after which m_IsSuccess
    /// blocks any further check.
    /// </summary>
    private int m_SolutionIndex;
    [SerializeField]
    private AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer;
    [SerializeField]
    private List<GameObject> m_Led_YellowList = new List<GameObject>();
    [SerializeField]
    private List<UI2DSprite> m_Led_RedList = new List<UI2DSprite>();
    [SerializeField]
    private List<GameObject> m_Led_GreenList = new List<GameObject>();
    [SerializeField]
    private List<Sprite> m_ButtonSpriteList = new List<Sprite>();
    [SerializeField]
    private List<UI2DSprite> m_ButtonList = new List<UI2DSprite>();
    /// <summary>
    /// Four rows of five switch states, filled in Start; row i is the pattern for stage i.
    /// </summary>
    private List<List<bool>> m_Solution = new List<List<bool>>();
    /// <summary>
    /// The player's current switch states, one per button; all are false after Start, after each
    /// passed stage and after an error.
    /// </summary>
    private List<bool> m_SolutionCheck = new List<bool>();
    private float m_ErrorTime = 1f;
    /// <summary>
    /// Row 1 needs buttons 1, 3 and 5 on, row 2 buttons 4 and 5, row 3 buttons 1 and 4, and row 4
    /// buttons 1, 2 and 3.
    /// </summary>
    private void Start()
    {
        List<bool> tempList = new List<bool>();
        tempList.Add(true);
        tempList.Add(false);
        tempList.Add(true);
        tempList.Add(false);
        tempList.Add(true);
        this.m_Solution.Add(tempList);
        List<bool> tempList2 = new List<bool>();
        tempList2.Add(false);
        tempList2.Add(false);
        tempList2.Add(false);
        tempList2.Add(true);
        tempList2.Add(true);
        this.m_Solution.Add(tempList2);
        List<bool> tempList3 = new List<bool>();
        tempList3.Add(true);
        tempList3.Add(false);
        tempList3.Add(false);
        tempList3.Add(true);
        tempList3.Add(false);
        this.m_Solution.Add(tempList3);
        List<bool> tempList4 = new List<bool>();
        tempList4.Add(true);
        tempList4.Add(true);
        tempList4.Add(true);
        tempList4.Add(false);
        tempList4.Add(false);
        this.m_Solution.Add(tempList4);
        this.m_SolutionCheck.Add(false);
        this.m_SolutionCheck.Add(false);
        this.m_SolutionCheck.Add(false);
        this.m_SolutionCheck.Add(false);
        this.m_SolutionCheck.Add(false);
    }
    /// <summary>
    /// Press events only return early and change no state; toggling happens on release.
    /// </summary>
    private void Button_Press(int _index)
    {
        if (this.m_IsSuccess)
        {
            return;
        }
    }

    private void Button_Release(int _index)
    {
        if (this.m_IsSuccess)
        {
            return;
        }
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
        // An on switch goes back to sprite 1 and false, and an off one goes to sprite 0 and true,
        // so sprite 0 is the on look.
        if (this.m_SolutionCheck[_index])
        {
            this.m_ButtonList[_index].sprite2D = this.m_ButtonSpriteList[1];
            this.m_SolutionCheck[_index] = false;
            return;
        }
        this.m_ButtonList[_index].sprite2D = this.m_ButtonSpriteList[0];
        this.m_SolutionCheck[_index] = true;
    }

    public void Set_Button_1_Press()
    {
        this.Button_Press(0);
    }

    public void Set_Button_1_Release()
    {
        this.Button_Release(0);
    }

    public void Set_Button_2_Press()
    {
        this.Button_Press(1);
    }

    public void Set_Button_2_Release()
    {
        this.Button_Release(1);
    }

    public void Set_Button_3_Press()
    {
        this.Button_Press(2);
    }

    public void Set_Button_3_Release()
    {
        this.Button_Release(2);
    }

    public void Set_Button_4_Press()
    {
        this.Button_Press(3);
    }

    public void Set_Button_4_Release()
    {
        this.Button_Release(3);
    }

    public void Set_Button_5_Press()
    {
        this.Button_Press(4);
    }

    public void Set_Button_5_Release()
    {
        this.Button_Release(4);
    }

    public void SolutionCheck()
    {
        // The confirm sound plays before the guard, so it also sounds when the press is ignored.
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_33_s204);
        if (this.m_IsSuccess || COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }
        bool isCorrect = true;
        // For example, on stage 0 with buttons 1, 3 and 5 on, the states read true, false, true,
        // false, true, and the stage passes.
        for (int i = 0; i < this.m_SolutionCheck.Count; i++)
        {
            if (this.m_Solution[this.m_SolutionIndex][i] != this.m_SolutionCheck[i])
            {
                isCorrect = false;
                break;
            }
        }
        if (isCorrect)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
            this.m_Led_YellowList[this.m_SolutionIndex].SetActive(false);
            this.m_Led_GreenList[this.m_SolutionIndex].SetActive(true);
            this.m_SolutionIndex++;
            // Switches and sprites reset so that each stage starts from all off.
            for (int j = 0; j < this.m_SolutionCheck.Count; j++)
            {
                this.m_SolutionCheck[j] = false;
            }
            for (int k = 0; k < this.m_ButtonList.Count; k++)
            {
                this.m_ButtonList[k].sprite2D = this.m_ButtonSpriteList[1];
            }
            // There are four rows, so index 4 means every stage passed; returning here keeps the
            // yellow LED list from being read at index 4.
            if (this.m_SolutionIndex == 4)
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
                this.m_IsSuccess = true;
                this.m_Cover.SetActive(false);
                this.m_Item.SetActive(true);
                m_SuccessFunc.Invoke(0);
                return;
            }
            this.m_Led_YellowList[this.m_SolutionIndex].SetActive(true);
            return;
        }
        else
        {
            // Blocks other popup input, the poison door and this check until ErrorLoop clears the
            // flag.
            COMMON.Common.Shared.m_isPopupAni = true;
            StartCoroutine("ErrorLoop");
        }
    }
    
    /// <summary>
    /// Shows a red LED in every slot and hides the yellow and green ones, then fades the reds from
    /// opaque to clear over m_ErrorTime seconds along m_AnimationCurve. Afterwards it hides them,
    /// turns every switch off, relights the first yellow LED and sets m_SolutionIndex to 0, so a
    /// mistake at any stage loses the earlier stages too. The three LED lists are indexed together
    /// and need matching lengths.
    /// </summary>
    private IEnumerator ErrorLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
        for (int i = 0; i < this.m_Led_YellowList.Count; i++)
        {
            this.m_Led_YellowList[i].SetActive(false);
            this.m_Led_RedList[i].gameObject.SetActive(true);
            this.m_Led_GreenList[i].SetActive(false);
        }
        while (this.m_ErrorTimer <= this.m_ErrorTime)
        {
            yield return null;
            for (int j = 0; j < this.m_Led_RedList.Count; j++)
            {
                this.m_Led_RedList[j].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), this.m_AnimationCurve.Evaluate(this.m_ErrorTimer / this.m_ErrorTime));
            }
            this.m_ErrorTimer += Time.deltaTime;
        }
        this.m_ErrorTime = 1f;
        this.m_ErrorTimer = 0f;
        for (int k = 0; k < this.m_Led_RedList.Count; k++)
        {
            this.m_Led_RedList[k].gameObject.SetActive(false);
        }
        for (int l = 0; l < this.m_SolutionCheck.Count; l++)
        {
            this.m_SolutionCheck[l] = false;
        }
        for (int m = 0; m < this.m_ButtonList.Count; m++)
        {
            this.m_ButtonList[m].sprite2D = this.m_ButtonSpriteList[1];
        }
        this.m_Led_YellowList[0].SetActive(true);
        this.m_SolutionIndex = 0;
        // Clearing the flag last keeps SolutionCheck blocked for the whole reset.
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Sends index 1 to m_SuccessFunc, separate from the 0 sent when the lock opens.
    /// </summary>
    public void Get_Item()
    {
        this.m_SuccessFunc.Invoke(1);
    }
}
