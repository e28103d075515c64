/*
 * Runs a sliding-block puzzle of five blocks, each standing in one of five rows. Each of ten
 * buttons moves a fixed pair of blocks by one row, clamped at the top and bottom rows, places them
 * using the coordinate tables built in Start, and calls SolutionCheck, which succeeds once all
 * five blocks sit on row 2. Show_Popup offers the god hand while the puzzle is unsolved, and
 * Use_GodHand saves that it was used and snaps every block to the solved row.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * S8_Popup_4.cs
 * 스테이지 8 에서 4번 패널
 */
public class S8_Popup_4 : UI_Popup_Base
{
    [SerializeField] GameObject m_RedLed;
    [SerializeField] GameObject m_BlueLed;

    /// <summary>
    /// Scratch index for the block being moved. Each button sets it before every use, so no value
    /// carries over between calls.
    /// </summary>
    private int m_Index = 0;

    [SerializeField] List<Transform> m_BlockList = new List<Transform>();
    /// <summary>
    /// Row of each block, from 0 at the top to 4 at the bottom. It is filled in Start, so no button
    /// may run before Start.
    /// </summary>
    private List<int> m_BlockPosIndexList = new List<int>();

    /// <summary>
    /// Colliders of the move buttons; all of them are disabled on success, so the blocks can no
    /// longer move.
    /// </summary>
    [SerializeField] List<Collider2D> m_ButtonColliderList = new List<Collider2D>();

    /// <summary>
    /// Fixed X for each block, with indices matching m_BlockList; only Y changes when a block
    /// moves.
    /// </summary>
    private List<float> m_Block_X_List = new List<float>();
    private List<float> m_Block_Y_List = new List<float>();

    private void Start()
    {
        // Starting rows of blocks 0 to 4; each block must reach row 2 to solve the puzzle.
        m_BlockPosIndexList.Add(0);
        m_BlockPosIndexList.Add(3);
        m_BlockPosIndexList.Add(1);
        m_BlockPosIndexList.Add(0);
        m_BlockPosIndexList.Add(3);

        m_Block_X_List.Add(-239.3f);
        m_Block_X_List.Add(-120.1f);
        m_Block_X_List.Add(0f);
        m_Block_X_List.Add(120.2f);
        m_Block_X_List.Add(240.1f);

        // Y for rows 0 to 4, falling from 87.3 to -98.3, so a lower row index places a block
        // higher.
        m_Block_Y_List.Add(87.3f);
        m_Block_Y_List.Add(40.5f);
        m_Block_Y_List.Add(-5.8f);
        m_Block_Y_List.Add(-52.1f);
        m_Block_Y_List.Add(-98.3f);
    }

    public override void Show_Popup()
    {
        // Skips the whole show while a popup animation is running, so base.Show_Popup is not
        // called either.
        if(COMMON.Common.Shared.m_isPopupAni)
            return;

        base.Show_Popup();

        m_IsPuzzlePopup = true;

        if(!m_IsSuccess)
        {
            // The key is saved only by Use_GodHand, so a non-null value means the god hand was
            // used before; that decides whether true or false is passed here.
            string useGodHand = DataManager.Shard.Load_Data("S8_Popup_4_UseGodHand");
            if(useGodHand != null)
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
            // A solved puzzle never offers the god hand.
            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    /// <summary>
    /// Moves blocks 0 and 1 up a row each. Clamping means a block already at the top stays put
    /// while its partner still moves: from the starting rows 0, 3, 1, 0, 3, this press gives 0, 2,
    /// 1, 0, 3.
    /// </summary>
    public void Set_Block_1_Up()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19

        m_Index = 0;
        m_BlockPosIndexList[m_Index]--;
        // The clamp keeps the row inside 0 to 4, so it always indexes m_Block_Y_List.
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        // The position is rebuilt from the tables rather than offset, so the block always lands
        // exactly on its row.
        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 1;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves blocks 0 and 3 down a row each.
    /// </summary>
    public void Set_Block_1_Down()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19

        m_Index = 0;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 3;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves block 0 down and block 1 up, in opposite directions.
    /// </summary>
    public void Set_Block_2_Up()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19

        m_Index = 0;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 1;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves blocks 1 and 2 down a row each.
    /// </summary>
    public void Set_Block_2_Down()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19

        m_Index = 1;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 2;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves blocks 2 and 3 up a row each.
    /// </summary>
    public void Set_Block_3_Up()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19

        m_Index = 2;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 3;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves block 2 down and block 4 up.
    /// </summary>
    public void Set_Block_3_Down()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19
        
        m_Index = 2;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 4;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves block 3 up and block 4 down.
    /// </summary>
    public void Set_Block_4_Up()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19

        m_Index = 3;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 4;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves block 2 up and block 3 down.
    /// </summary>
    public void Set_Block_4_Down()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19
        
        m_Index = 2;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 3;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves blocks 0 and 4 up a row each.
    /// </summary>
    public void Set_Block_5_Up()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19
        
        m_Index = 0;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 4;
        m_BlockPosIndexList[m_Index]--;
        if(m_BlockPosIndexList[m_Index] < 0)
            m_BlockPosIndexList[m_Index] = 0;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Moves blocks 1 and 4 down a row each.
    /// </summary>
    public void Set_Block_5_Down()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot); // #006_19
        
        m_Index = 1;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);


        m_Index = 4;
        m_BlockPosIndexList[m_Index]++;
        if(m_BlockPosIndexList[m_Index] > 4)
            m_BlockPosIndexList[m_Index] = 4;

        m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);

        SolutionCheck();
    }

    /// <summary>
    /// Succeeds only when every block is on row 2, the -5.8 row; the loop stops at the first block
    /// found anywhere else.
    /// </summary>
    private void SolutionCheck()
    {
        bool isCheck = true;

        for(int i = 0; i < m_BlockPosIndexList.Count; i++)
        {
            if(m_BlockPosIndexList[i] != 2)
            {
                isCheck = false;
                break;
            }
        }

        if(isCheck)
        {
            // On success, step 0 is reported, the LEDs swap from red to blue, every move button is
            // disabled, m_IsSuccess is set and the god hand is hidden.
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot); // #006_19

            m_SuccessFunc(0);
            m_RedLed.SetActive(false);
            m_BlueLed.SetActive(true);

            for(int i = 0; i < m_ButtonColliderList.Count; i++)
                m_ButtonColliderList[i].enabled = false;

            m_IsSuccess = true;
            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    /// <summary>
    /// Solves the puzzle outright: it records an achievement, saves the flag that Show_Popup reads,
    /// places all five blocks on row 2 and lets SolutionCheck carry out the success steps.
    /// </summary>
    public void Use_GodHand()
    {
        COMMON.Common.Shared.Add_Achivement_12();

        DataManager.Shard.Save_Data("S8_Popup_4_UseGodHand", "True");

        // The count of 5 matches the five rows and X values added in Start.
        for(int i = 0; i < 5; i++)
        {
            m_Index = i;
            m_BlockPosIndexList[m_Index] = 2;
            m_BlockList[m_Index].localPosition = new Vector3(m_Block_X_List[m_Index], m_Block_Y_List[m_BlockPosIndexList[m_Index]], 0f);
        }

        SolutionCheck();
    }
}
