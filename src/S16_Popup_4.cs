/*
 * A five-press code lock. Button_N_On records button N-1 in the next slot of m_SolutionCheck; on
 * the fifth press the shared popup flag is set, and SolutionCheck runs 0.2 seconds later. A match
 * hides the cover, shows the item unless Load_Data finds an entry for its key, and sends index 1
 * to m_SuccessFunc. A miss resets the sprites and the slots. Get_Item enables the button
 * colliders, hides the pocket and sends index 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class S16_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Pocket;

    [SerializeField]
    private GameObject m_Cover;

    [SerializeField]
    private GameObject m_Item;

    /// <summary>
    /// Next slot to fill, 0 to 5; at 5 Button_On ignores presses, and it stays at 5 after success.
    /// </summary>
    private int m_SolutionCheckIndex;

    [SerializeField]
    private List<Sprite> m_ButtonSpriteList = new List<Sprite>();

    [SerializeField]
    private List<UI2DSprite> m_ButtonList = new List<UI2DSprite>();

    [SerializeField]
    private List<Collider2D> m_ButtonColliderList = new List<Collider2D>();

    private List<int> m_Solution = new List<int>();

    private List<int> m_SolutionCheck = new List<int>();

    /// <summary>
    /// The code is buttons 2, 5, 3, 1 and 4 in that order, since Button_N_On passes N-1.
    /// </summary>
    private void Start()
    {
        this.m_Solution.Add(1);
        this.m_Solution.Add(4);
        this.m_Solution.Add(2);
        this.m_Solution.Add(0);
        this.m_Solution.Add(3);
        this.m_SolutionCheck.Add(0);
        this.m_SolutionCheck.Add(0);
        this.m_SolutionCheck.Add(0);
        this.m_SolutionCheck.Add(0);
        this.m_SolutionCheck.Add(0);
    }

    public void Get_Item()
    {
        for (int i = 0; i < this.m_ButtonColliderList.Count; i++)
        {
            this.m_ButtonColliderList[i].enabled = true;
        }
        // Button 3 gets sprite 0, the released look that a wrong code also restores on every
        // button.
        this.m_ButtonList[2].sprite2D = this.m_ButtonSpriteList[0];
        this.m_Pocket.SetActive(false);
        m_SuccessFunc.Invoke(0);
    }

    private void Button_On(int _index)
    {
        if (COMMON.Common.Shared.m_isPopupAni || this.m_SolutionCheckIndex >= this.m_SolutionCheck.Count)
        {
            return;
        }
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
        // Sprite 1 marks a pressed button; a button can be pressed more than once, and each press
        // fills a slot.
        this.m_ButtonList[_index].sprite2D = this.m_ButtonSpriteList[1];
        // Presses stop once all five are recorded. The popup flag is set at the 5th press, so a
        // 6th press is blocked until the check ends.
        this.m_SolutionCheck[this.m_SolutionCheckIndex] = _index;
        this.m_SolutionCheckIndex++;
        if (this.m_SolutionCheckIndex == 5)
        {
            COMMON.Common.Shared.m_isPopupAni = true;
            base.Invoke("SolutionCheck", 0.2f);
         }
    }

    public void Button_1_On()
    {
        this.Button_On(0);
    }

    public void Button_2_On()
    {
        this.Button_On(1);
    }

    public void Button_3_On()
    {
        this.Button_On(2);
    }

    public void Button_4_On()
    {
        this.Button_On(3);
    }

    public void Button_5_On()
    {
        this.Button_On(4);
    }

    private void SolutionCheck()
    {
        bool isCorrect = true;
        // Compares slot by slot in press order; for example, presses 2, 5, 3, 1 and 4 store 1, 4,
        // 2, 0 and 3, and they match.
        for (int i = 0; i < this.m_Solution.Count; i++)
        {
            if (this.m_Solution[i] != this.m_SolutionCheck[i])
            {
                isCorrect = false;
                break;
            }
        }
        if (isCorrect)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
            this.m_IsSuccess = true;
            this.m_Cover.SetActive(false);

           if(DataManager.Shard.Load_Data("Chapter_2_Stage_6_GetSecretItem") == null)
            {
                this.m_Item.SetActive(true);
            }
            else
            {
                this.m_Item.SetActive(false);
            }

            m_SuccessFunc.Invoke(1);
            Hint_Controller.GetInstance().Set_HintClear(10);
        }
        else
        {
            
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
            for (int j = 0; j < this.m_ButtonList.Count; j++)
            {
                this.m_ButtonList[j].sprite2D = this.m_ButtonSpriteList[0];
            }
            for (int k = 0; k < this.m_SolutionCheck.Count; k++)
            {
                this.m_SolutionCheck[k] = 0;
            }
            // Resetting to slot 0 makes the next five presses a fresh attempt.
            this.m_SolutionCheckIndex = 0;
        }

        // The flag is cleared in both outcomes; after success m_SolutionCheckIndex stays at 5, so
        // the buttons stay ignored.
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    /// <summary>
    /// Sends index 2 to m_SuccessFunc, separate from the 0 and 1 sent elsewhere.
    /// </summary>
    public void Get_SecretItem()
    {
        m_SuccessFunc.Invoke(2);
    }
}
