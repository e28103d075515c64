/*
 * Runs a 5x5 toggle-button puzzle, unlocked when Use_Key consumes the bookcase key and reveals the
 * grid. Each Touch_Button_r_c handler calls Push_Button, which flips the pressed button and its
 * up, down, left and right neighbours in both the bool grid and the sprite grid, then
 * SolutionCheck tests whether every cell is pressed. Show_Popup also controls the top-right skip
 * button, and Use_GodHand forces every cell on and records that use in saved data.
 * m_ButtonCheckList and m_ButtonList must stay in step, because the sprites are only updated
 * beside the bools.
 */
using System.Collections.Generic;
using UnityEngine;
using static COMMON.Common;
using COMMON;

public class S7_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    GameObject m_Key;
    [SerializeField]
    GameObject m_Cover;
    [SerializeField]
    GameObject m_ButtonListObj;
    [SerializeField]
    GameObject m_RedLed;
    [SerializeField]
    GameObject m_GreenLed;

    [SerializeField]
    Sprite m_Image_Pop;
    [SerializeField]
    Sprite m_Image_Push;

    /// <summary>
    /// Filled in the inspector in row-major order: entry row*5+col is the button at that row and
    /// column, so at least 25 entries are needed.
    /// </summary>
    [SerializeField]
    List<UI2DSprite> m_ButtonSpriteList = new List<UI2DSprite>();
    /// <summary>
    /// Built in Start from m_ButtonSpriteList; the outer index is the row (_indexX in Push_Button)
    /// and the inner index the column.
    /// </summary>
    List<List<UI2DSprite>> m_ButtonList = new List<List<UI2DSprite>>();
    
    [SerializeField]
    List<List<bool>> m_ButtonCheckList = new List<List<bool>>();

#region << Public Method >>
    public S7_Popup_3()
    {



    }

    void Start()
    {
        // Five rows are created first so the nested Add calls below can index them.
        m_ButtonList.Add(new List<UI2DSprite>());
        m_ButtonList.Add(new List<UI2DSprite>());
        m_ButtonList.Add(new List<UI2DSprite>());
        m_ButtonList.Add(new List<UI2DSprite>());
        m_ButtonList.Add(new List<UI2DSprite>());

        m_ButtonList[0].Add(m_ButtonSpriteList[0]);
        m_ButtonList[0].Add(m_ButtonSpriteList[1]);
        m_ButtonList[0].Add(m_ButtonSpriteList[2]);
        m_ButtonList[0].Add(m_ButtonSpriteList[3]);
        m_ButtonList[0].Add(m_ButtonSpriteList[4]);

        m_ButtonList[1].Add(m_ButtonSpriteList[5]);
        m_ButtonList[1].Add(m_ButtonSpriteList[6]);
        m_ButtonList[1].Add(m_ButtonSpriteList[7]);
        m_ButtonList[1].Add(m_ButtonSpriteList[8]);
        m_ButtonList[1].Add(m_ButtonSpriteList[9]);

        m_ButtonList[2].Add(m_ButtonSpriteList[10]);
        m_ButtonList[2].Add(m_ButtonSpriteList[11]);
        m_ButtonList[2].Add(m_ButtonSpriteList[12]);
        m_ButtonList[2].Add(m_ButtonSpriteList[13]);
        m_ButtonList[2].Add(m_ButtonSpriteList[14]);

        m_ButtonList[3].Add(m_ButtonSpriteList[15]);
        m_ButtonList[3].Add(m_ButtonSpriteList[16]);
        m_ButtonList[3].Add(m_ButtonSpriteList[17]);
        m_ButtonList[3].Add(m_ButtonSpriteList[18]);
        m_ButtonList[3].Add(m_ButtonSpriteList[19]);

        m_ButtonList[4].Add(m_ButtonSpriteList[20]);
        m_ButtonList[4].Add(m_ButtonSpriteList[21]);
        m_ButtonList[4].Add(m_ButtonSpriteList[22]);
        m_ButtonList[4].Add(m_ButtonSpriteList[23]);
        m_ButtonList[4].Add(m_ButtonSpriteList[24]);





        m_ButtonCheckList.Add(new List<bool>());
        m_ButtonCheckList.Add(new List<bool>());
        m_ButtonCheckList.Add(new List<bool>());
        m_ButtonCheckList.Add(new List<bool>());
        m_ButtonCheckList.Add(new List<bool>());

        // Starting layout: only (0,2), (2,1), (2,3) and (4,2) are pressed; the loop at the end
        // shows those four with the pushed sprite.
        m_ButtonCheckList[0].Add(false);
        m_ButtonCheckList[0].Add(false);
        m_ButtonCheckList[0].Add(true);
        m_ButtonCheckList[0].Add(false);
        m_ButtonCheckList[0].Add(false);

        m_ButtonCheckList[1].Add(false);
        m_ButtonCheckList[1].Add(false);
        m_ButtonCheckList[1].Add(false);
        m_ButtonCheckList[1].Add(false);
        m_ButtonCheckList[1].Add(false);

        m_ButtonCheckList[2].Add(false);
        m_ButtonCheckList[2].Add(true);
        m_ButtonCheckList[2].Add(false);
        m_ButtonCheckList[2].Add(true);
        m_ButtonCheckList[2].Add(false);

        m_ButtonCheckList[3].Add(false);
        m_ButtonCheckList[3].Add(false);
        m_ButtonCheckList[3].Add(false);
        m_ButtonCheckList[3].Add(false);
        m_ButtonCheckList[3].Add(false);

        m_ButtonCheckList[4].Add(false);
        m_ButtonCheckList[4].Add(false);
        m_ButtonCheckList[4].Add(true);
        m_ButtonCheckList[4].Add(false);
        m_ButtonCheckList[4].Add(false);

        // Only pressed cells are set here; unpressed cells keep whatever sprite the scene
        // assigned.
        for(int i = 0; i < 5; i++)
        {
            for(int j = 0; j < 5; j++)
            {
                if (m_ButtonCheckList[i][j])
                {
                    m_ButtonList[i][j].sprite2D = m_Image_Push;
                }
            }
        }
    }

    public override void Show_Popup()
    {
        // While another popup animation holds the shared flag, the popup doesn't open at all.
        if (Common.Shared.m_isPopupAni) return;

        base.Show_Popup();

        m_IsPuzzlePopup = true;

        if(!m_IsSuccess)
        {
            // Any saved entry under this key selects Show_GodHand(true); its stored text isn't
            // checked, only whether it is null.
            var _saveData = DataManager.Shard.Load_Data("S7_Popup_3_UseGodHand");

            if(_saveData != null)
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
            // A solved puzzle hides the skip button entirely.
            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    public void Use_Key()
    {
        if (Inventory.Shared.IsUsingItem("s7_bookcase_key"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_WateringPot);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            // Disabling the collider keeps the key from being used twice; m_SuccessFunc(0) reports
            // the first stage.
            GetComponent<Collider2D>().enabled = false;
            m_Key.SetActive(true);
            m_Cover.SetActive(false);
            m_ButtonListObj.SetActive(true);
            m_SuccessFunc(0);
        }
    }

    /// <summary>
    /// Presses use (row, column); e.g. (0,2) flips (0,2), (1,2), (0,1) and (0,3), since the row
    /// above is off the grid and is skipped.
    /// </summary>
    void Push_Button(int _indexX, int _indexY)
    {
        if(m_IsSuccess) return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);

        // Steps to the row above; nothing is flipped when that would be row -1.
        _indexX--;
        if(_indexX < 0)
        {
        }
        else
        {
            if (m_ButtonCheckList[_indexX][_indexY])
            {
                m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Pop;
                m_ButtonCheckList[_indexX][_indexY] = false;
            }
            else
            {
                m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Push;
                m_ButtonCheckList[_indexX][_indexY] = true;
            }
        }

        // Two increments move from the row above to the row below, skipping row 5.
        _indexX++;
        _indexX++;
        if (_indexX > 4)
        {
        }
        else
        {
            if (m_ButtonCheckList[_indexX][_indexY])
            {
                m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Pop;
                m_ButtonCheckList[_indexX][_indexY] = false;
            }
            else
            {
                m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Push;
                m_ButtonCheckList[_indexX][_indexY] = true;
            }
        }


        // Center
        _indexX--;
        if (m_ButtonCheckList[_indexX][_indexY])
        {
            m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Pop;
            m_ButtonCheckList[_indexX][_indexY] = false;
        }
        else
        {
            m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Push;
            m_ButtonCheckList[_indexX][_indexY] = true;
        }

        _indexY--;
        if (_indexY < 0)
        {
        }
        else
        {
            if (m_ButtonCheckList[_indexX][_indexY])
            {
                m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Pop;
                m_ButtonCheckList[_indexX][_indexY] = false;
            }
            else
            {
                m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Push;
                m_ButtonCheckList[_indexX][_indexY] = true;
            }
        }


        // Two increments move from the left column to the right, skipping column 5; the final
        // decrement restores the centre column, though nothing reads it afterwards.
        _indexY++;
        _indexY++;
        if (_indexY > 4)
        {
        }
        else
        {
            if (m_ButtonCheckList[_indexX][_indexY])
            {
                m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Pop;
                m_ButtonCheckList[_indexX][_indexY] = false;
            }
            else
            {
                m_ButtonList[_indexX][_indexY].sprite2D = m_Image_Push;
                m_ButtonCheckList[_indexX][_indexY] = true;
            }
        }
        _indexY--;

        // 정답 확인
        SolutionCheck();
    }

    /// <summary>
    /// Each of these 25 handlers maps its name's row and column straight onto Push_Button.
    /// </summary>
    public void Touch_Button_0_0()
    {
        Push_Button(0,0);
    }
    public void Touch_Button_0_1()
    {
        Push_Button(0,1);
    }
    public void Touch_Button_0_2()
    {
        Push_Button(0,2);
    }
    public void Touch_Button_0_3()
    {
        Push_Button(0,3);
    }
    public void Touch_Button_0_4()
    {
        Push_Button(0,4);
    }

    public void Touch_Button_1_0()
    {
        Push_Button(1,0);
    }
    public void Touch_Button_1_1()
    {
        Push_Button(1,1);
    }
    public void Touch_Button_1_2()
    {
        Push_Button(1,2);
    }
    public void Touch_Button_1_3()
    {
        Push_Button(1,3);
    }
    public void Touch_Button_1_4()
    {
        Push_Button(1,4);
    }

    public void Touch_Button_2_0()
    {
        Push_Button(2,0);
    }
    public void Touch_Button_2_1()
    {
        Push_Button(2,1);
    }
    public void Touch_Button_2_2()
    {
        Push_Button(2,2);
    }
    public void Touch_Button_2_3()
    {
        Push_Button(2,3);
    }
    public void Touch_Button_2_4()
    {
        Push_Button(2,4);
    }

    public void Touch_Button_3_0()
    {
        Push_Button(3,0);
    }
    public void Touch_Button_3_1()
    {
        Push_Button(3,1);
    }
    public void Touch_Button_3_2()
    {
        Push_Button(3,2);
    }
    public void Touch_Button_3_3()
    {
        Push_Button(3,3);
    }
    public void Touch_Button_3_4()
    {
        Push_Button(3,4);
    }

    public void Touch_Button_4_0()
    {
        Push_Button(4,0);
    }
    public void Touch_Button_4_1()
    {
        Push_Button(4,1);
    }
    public void Touch_Button_4_2()
    {
        Push_Button(4,2);
    }
    public void Touch_Button_4_3()
    {
        Push_Button(4,3);
    }
    public void Touch_Button_4_4()
    {
        Push_Button(4,4);
    }



    /// <summary>
    /// Success requires every one of the 25 cells to be pressed; the first unpressed cell ends both
    /// loops early.
    /// </summary>
    void SolutionCheck()
    {
        bool _Success = true;

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (!m_ButtonCheckList[i][j])
                {
                    _Success = false;
                    break;
                }
            }
            if(!_Success)
            {
                break;
            }
        }

        if (_Success == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);

            // Hint 2 is cleared and m_SuccessFunc(1) reports the second stage; setting m_IsSuccess
            // makes further presses no-ops.
            Hint_Controller.GetInstance().Set_HintClear(2);
            m_SuccessFunc(1);
            m_RedLed.SetActive(false);
            m_GreenLed.SetActive(true);
            m_IsSuccess = true;

            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    public void Use_GodHand()
    {
        Common.Shared.Add_Achivement_12();

        // Saving before solving means the next Show_Popup finds this key even if the popup closes
        // right away.
        DataManager.Shard.Save_Data("S7_Popup_3_UseGodHand", "True");

        for(int i = 0; i < 5; i++)
        {
            for(int j = 0; j < 5; j++)
            {
                m_ButtonCheckList[i][j] = true;
                m_ButtonList[i][j].sprite2D = m_Image_Push;
            }
        }
        // With every cell set to true, this check always succeeds and runs the normal completion
        // path.
        SolutionCheck();
    }

#endregion

}
