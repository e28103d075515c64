/*
 * Runs a 4x4 one-stroke puzzle. Each of the sixteen buttons marks its own cell in m_SolutionList,
 * then moves the current position m_SolutionIndexX/m_SolutionIndexY by a fixed jump to another
 * cell. The first press may be any button; after that only the button at the current position
 * responds. When a jump lands on an already marked cell, SolutionCheck decides: if all sixteen
 * cells are marked the covers swap and m_SuccessFunc(0) fires, otherwise Select_LightningDamage
 * plays and DamageEnd clears the grid, shows every button and rearms the free first press.
 * Use_GodHand marks every cell directly and saves a flag that Show_Popup reads later.
 */
using System.Collections.Generic;
using UnityEngine;

public class S5_Popup_1 : UI_Popup_Base
{
    /// <summary>
    /// Switched to ani_1_2 while lightning damage plays; DamageEnd puts the idle ani_1_1 back.
    /// </summary>
    [SerializeField]
    Spine.Unity.SkeletonAnimation m_Spine_Lightning;

    /// <summary>
    /// Disabled on success while m_Cover_2 is shown in its place.
    /// </summary>
    [SerializeField]
    UI2DSprite m_Cover_1;
    [SerializeField]
    GameObject m_Cover_2;

    /// <summary>
    /// Indexed 0..15 in button order: Button_k hides entry k-1, so the list needs at least sixteen
    /// entries. DamageEnd reactivates every entry.
    /// </summary>
    [SerializeField]
    List<GameObject> m_ButtonList = new List<GameObject>();

    /// <summary>
    /// Visited flags indexed [x][y], where x is the column 0..3 and y the row 0..3. Button_k owns
    /// cell x=(k-1)%4, y=(k-1)/4; for example Button_7 owns [2][1].
    /// </summary>
    List<List<bool>> m_SolutionList = new List<List<bool>>();

    /// <summary>
    /// Current cell. After a press it holds the jump target, which is the only cell whose button
    /// may be pressed next.
    /// </summary>
    int m_SolutionIndexX;
    int m_SolutionIndexY;
    /// <summary>
    /// True until the first accepted press and again after DamageEnd. While it is true any button
    /// is accepted and sets the position to its own cell.
    /// </summary>
    bool m_IsStart = true;

    /// <summary>
    /// Builds the 4x4 grid of false flags. It must exist before any button or SolutionCheck indexes
    /// into it.
    /// </summary>
    void Awake()
    {
        m_SolutionList.Add(new List<bool>());
        m_SolutionList.Add(new List<bool>());
        m_SolutionList.Add(new List<bool>());
        m_SolutionList.Add(new List<bool>());

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                m_SolutionList[i].Add(false);
            }
        }
    }

    /// <summary>
    /// Returns at once while the shared popup animation flag is set; S5_Popup_2 holds it during its
    /// handle animation. While the puzzle is unsolved, Show_GodHand gets true only if the key saved
    /// by Use_GodHand exists. Once solved, the god-hand menu is hidden.
    /// </summary>
    public override void Show_Popup()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        base.Show_Popup();

        m_IsPuzzlePopup = true;

        if (!m_IsSuccess)
        {
            string _check = DataManager.Shard.Load_Data("S5_Popup_1_UseGodHand");
            if (_check != null)
            {
                RightTop_Menu.GetInstance().Show_GodHand(true);
            }
            else
            {
                RightTop_Menu.GetInstance().Show_GodHand(false);
            }
        }
        else
        {
            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    /// <summary>
    /// Accepted on the free first press or when the position is [0][0]; otherwise the press does
    /// nothing. The button is hidden and its cell marked before moving, so the check that follows
    /// already counts the current cell as visited.
    /// </summary>
    public void Button_1()
    {
        if (m_IsStart || (m_SolutionIndexX == 0 && m_SolutionIndexY == 0))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 0;
                m_SolutionIndexY = 0;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[0].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Jumps down one row to [0][1], Button_5's cell.
            m_SolutionIndexY = m_SolutionIndexY + 1;
            // Landing on a marked cell ends the path; an unmarked target simply waits for its
            // button. The jumps form a loop 1-5-6-14-10-9-13-15-7-8-16-12-4-1 of thirteen cells,
            // plus a tail 2-3-11 that feeds into 12. Only a start at Button_2 visits all sixteen
            // cells before landing on 12 a second time. Starting anywhere on the loop returns to
            // the start with 2, 3 and 11 unmarked, which triggers lightning.
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();                    
                }                
            }
        }
    }
    public void Button_2()
    {
        if (m_IsStart || (m_SolutionIndexX == 1 && m_SolutionIndexY == 0))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 1;
                m_SolutionIndexY = 0;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[1].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Jumps right one column to [2][0], Button_3's cell. No jump leads to Button_2's cell,
            // so Button_2 can only be pressed as the first button.
            m_SolutionIndexX = m_SolutionIndexX + 1;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_3()
    {
        if (m_IsStart || (m_SolutionIndexX == 2 && m_SolutionIndexY == 0))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 2;
                m_SolutionIndexY = 0;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[2].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Jumps two rows down to [2][2], Button_11's cell.
            m_SolutionIndexY = m_SolutionIndexY + 2;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_4()
    {
        if (m_IsStart || (m_SolutionIndexX == 3 && m_SolutionIndexY == 0))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 3;
                m_SolutionIndexY = 0;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[3].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Wraps back to column 0, landing on [0][0], Button_1's cell.
            m_SolutionIndexX = m_SolutionIndexX - 3;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }

    public void Button_5()
    {
        if (m_IsStart || (m_SolutionIndexX == 0 && m_SolutionIndexY == 1))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 0;
                m_SolutionIndexY = 1;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[4].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves to [1][1], Button_6's cell.
            m_SolutionIndexX = m_SolutionIndexX + 1;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_6()
    {
        if (m_IsStart || (m_SolutionIndexX == 1 && m_SolutionIndexY == 1))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 1;
                m_SolutionIndexY = 1;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[5].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves two rows down to [1][3], Button_14's cell.
            m_SolutionIndexY = m_SolutionIndexY + 2;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_7()
    {
        if (m_IsStart || (m_SolutionIndexX == 2 && m_SolutionIndexY == 1))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 2;
                m_SolutionIndexY = 1;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[6].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves to [3][1], Button_8's cell.
            m_SolutionIndexX = m_SolutionIndexX + 1;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_8()
    {
        if (m_IsStart || (m_SolutionIndexX == 3 && m_SolutionIndexY == 1))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 3;
                m_SolutionIndexY = 1;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[7].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves two rows down to [3][3], Button_16's cell.
            m_SolutionIndexY = m_SolutionIndexY + 2;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }

    public void Button_9()
    {
        if (m_IsStart || (m_SolutionIndexX == 0 && m_SolutionIndexY == 2))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 0;
                m_SolutionIndexY = 2;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[8].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves to [0][3], Button_13's cell.
            m_SolutionIndexY = m_SolutionIndexY + 1;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_10()
    {
        if (m_IsStart || (m_SolutionIndexX == 1 && m_SolutionIndexY == 2))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 1;
                m_SolutionIndexY = 2;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[9].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves back one column to [0][2], Button_9's cell.
            m_SolutionIndexX = m_SolutionIndexX - 1;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_11()
    {
        if (m_IsStart || (m_SolutionIndexX == 2 && m_SolutionIndexY == 2))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 2;
                m_SolutionIndexY = 2;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[10].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves to [3][2], Button_12's cell.
            m_SolutionIndexX = m_SolutionIndexX + 1;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_12()
    {
        if (m_IsStart || (m_SolutionIndexX == 3 && m_SolutionIndexY == 2))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 3;
                m_SolutionIndexY = 2;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[11].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves up to [3][0], Button_4's cell. [3][2] is the one cell reached from two buttons
            // (11 and 16), and that is where a full path closes.
            m_SolutionIndexY = m_SolutionIndexY - 2;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_13()
    {
        if (m_IsStart || (m_SolutionIndexX == 0 && m_SolutionIndexY == 3))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 0;
                m_SolutionIndexY = 3;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[12].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves two columns right to [2][3], Button_15's cell.
            m_SolutionIndexX = m_SolutionIndexX + 2;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_14()
    {
        if (m_IsStart || (m_SolutionIndexX == 1 && m_SolutionIndexY == 3))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 1;
                m_SolutionIndexY = 3;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[13].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves up to [1][2], Button_10's cell.
            m_SolutionIndexY = m_SolutionIndexY - 1;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_15()
    {
        if (m_IsStart || (m_SolutionIndexX == 2 && m_SolutionIndexY == 3))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 2;
                m_SolutionIndexY = 3;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[14].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves up two rows to [2][1], Button_7's cell.
            m_SolutionIndexY = m_SolutionIndexY - 2;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }
    public void Button_16()
    {
        if (m_IsStart || (m_SolutionIndexX == 3 && m_SolutionIndexY == 3))
        {
            if (m_IsStart)
            {
                m_SolutionIndexX = 3;
                m_SolutionIndexY = 3;

                m_IsStart = false;
            }

            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

            m_ButtonList[15].SetActive(false);
            m_SolutionList[m_SolutionIndexX][m_SolutionIndexY] = true;

            // Moves to [3][2], Button_12's cell. On the path that starts at Button_2 this is the
            // final press, since 12 is already marked by then.
            m_SolutionIndexY = m_SolutionIndexY - 1;
            if (m_SolutionList[m_SolutionIndexX][m_SolutionIndexY])
            {
                if (SolutionCheck() == false)
                {
                    Select_LightningDamage();
                }
            }
        }
    }

    /// <summary>
    /// Runs only when no damage sequence is already active. It switches the lightning to ani_1_2
    /// and hands DamageEnd to the damage controller as its callback; the puzzle state stays as it
    /// is until that callback resets it.
    /// </summary>
    public void Select_LightningDamage()
    {
        if (DamageController.IsDamage == false)
        {
            m_Spine_Lightning.AnimationName = "ani_1_2";
            DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
        }
    }
    /// <summary>
    /// Restores the start state: free first press, all cells unmarked, every button shown and the
    /// idle lightning animation back.
    /// </summary>
    void DamageEnd()
    {
        m_IsStart = true;
        
        m_SolutionIndexX = 0;
        m_SolutionIndexY = 0;

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                m_SolutionList[i][j] = false;
            }
        }
        
        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            m_ButtonList[i].SetActive(true);
        }
        
        m_Spine_Lightning.AnimationName = "ani_1_1";
    }

    /// <summary>
    /// Scans all sixteen flags without stopping early; any false makes the result false. On success
    /// it swaps the covers, hides the god-hand menu, reports m_SuccessFunc(0) and sets m_IsSuccess,
    /// which Show_Popup reads on the next opening.
    /// </summary>
    bool SolutionCheck()
    {
        bool _isSuccess = true;

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (m_SolutionList[i][j] == false)
                {
                    _isSuccess = false;
                }
            }
        }

        if (_isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);

            m_Cover_1.enabled = false;
            m_Cover_2.SetActive(true);

            RightTop_Menu.GetInstance().Hide_GodHand();

            m_SuccessFunc(0);
            m_IsSuccess = true;
        }

        return _isSuccess;
    }

    /// <summary>
    /// Counts the achievement and saves the key that Show_Popup looks for. It then marks every cell
    /// and hides all buttons, so SolutionCheck takes its success branch.
    /// </summary>
    public void Use_GodHand()
    {
        COMMON.Common.Shared.Add_Achivement_12();
        DataManager.Shard.Save_Data("S5_Popup_1_UseGodHand", "True");

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                m_SolutionList[i][j] = true;
            }
        }

        for (int i = 0; i < m_ButtonList.Count; i++)
        {
            m_ButtonList[i].SetActive(false);
        }

        SolutionCheck();
    }

    /// <summary>
    /// Reports stage 1 to the success callback, separate from the puzzle's stage 0.
    /// </summary>
    public void Get_Gem()
    {
        m_SuccessFunc(1);
    }
}
