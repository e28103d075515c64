/*
 * Sliding puzzle with 8 blocks on a 3×3 grid. Each touch handler passes its block number to
 * Set_BlockMove, which moves that block into the empty cell if the two are neighbours.
 * SolutionCheck then fades in the green LED, reports success and hides the god hand once every
 * block sits in the cell of its own number. The god hand button saves a flag and snaps all blocks
 * into place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S9_Popup_1_Puzzle : UI_Popup_Base {
    
    [SerializeField] private List<Transform> m_Block_List = new List<Transform>();
    [SerializeField] private UI2DSprite m_GreenLed;
    [SerializeField] private GameObject m_SuccessDrawer;

    /// <summary>
    /// m_Block_Index_List[i] is the grid cell of block i. Cells are numbered 0 to 8 row by row from
    /// the top-left, matching m_Block_Pos_List.
    /// </summary>
    private List<int> m_Block_Index_List = new List<int>();
    private List<Vector3> m_Block_Pos_List = new List<Vector3>();
    /// <summary>
    /// The cell with no block in it. It starts at 8, the bottom-right cell, which is the one cell
    /// Start leaves unused.
    /// </summary>
    private int m_BlockEmptyIndex = 8;

    // Use this for initialization
    void Start () {
        
        m_Block_Index_List.Add(4);
        m_Block_Index_List.Add(3);
        m_Block_Index_List.Add(6);
        m_Block_Index_List.Add(2);
        m_Block_Index_List.Add(1);
        m_Block_Index_List.Add(5);
        m_Block_Index_List.Add(7);
        m_Block_Index_List.Add(0);

        // Cell centres are 100 units apart, listed top row first and left to right within each
        // row.
        m_Block_Pos_List.Add(new Vector3(-99.3f, 99.3f, 0f));
        m_Block_Pos_List.Add(new Vector3(0.7f, 99.3f, 0f));
        m_Block_Pos_List.Add(new Vector3(100.7f, 99.3f, 0f));
        m_Block_Pos_List.Add(new Vector3(-99.3f, -0.7f, 0f));
        m_Block_Pos_List.Add(new Vector3(0.7f, -0.7f, 0f));
        m_Block_Pos_List.Add(new Vector3(100.7f, -0.7f, 0f));
        m_Block_Pos_List.Add(new Vector3(-99.3f, -100.7f, 0f));
        m_Block_Pos_List.Add(new Vector3(0.7f, -100.7f, 0f));
        m_Block_Pos_List.Add(new Vector3(100.7f, -100.7f, 0f));
        
    }
    	
    public override void Show_Popup() {

        if ( Common.Shared.m_isPopupAni ) {
            return;
        }

        base.Show_Popup();
        m_IsPuzzlePopup = true;

        if ( !m_IsSuccess ) {
            string str = DataManager.Shard.Load_Data("S9_Popup_1_Puzzle_UseGodHand");
            if ( str != null ) {
                // 갓 핸드의 버튼을 누른 기록이 있다면,
                RightTop_Menu.GetInstance().Show_GodHand(true);
            } else {
                // 갓 핸드의 버튼을 누른 기록이 없다면,
                RightTop_Menu.GetInstance().Show_GodHand(false);
            }
        } else {
            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    private void Set_BlockMove(int _blockIndex) {

        if ( m_IsSuccess ) {
            return;
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Sheet);

        // The old cell is kept so the empty cell can move there after a swap.
        int nowIndex = m_Block_Index_List[_blockIndex];
        bool isChange = false;

        // Horizontal moves must stay in the same row: a block at empty-1 moves right only if the
        // empty cell is not in the left column, and a block at empty+1 moves left only if the
        // empty cell is not in the right column. Example: from the start layout the empty cell is
        // 8 and block 6 is at cell 7; since 8 % 3 is 2, block 6 moves to 8 and cell 7 becomes
        // empty.
        if ( m_Block_Index_List[_blockIndex] == m_BlockEmptyIndex - 1 && m_BlockEmptyIndex % 3 != 0 ) {
            m_Block_Index_List[_blockIndex]++;
            isChange = true;
        } else if ( m_Block_Index_List[_blockIndex] == m_BlockEmptyIndex + 1 && m_BlockEmptyIndex % 3 != 2 ) {
            m_Block_Index_List[_blockIndex]--;
            isChange = true;
        } else if ( m_Block_Index_List[_blockIndex] == m_BlockEmptyIndex - 3 ) {
            m_Block_Index_List[_blockIndex] += 3;
            isChange = true;
        } else if ( m_Block_Index_List[_blockIndex] == m_BlockEmptyIndex + 3 ) {
            m_Block_Index_List[_blockIndex] -= 3;
            isChange = true;
        }

        if ( isChange ) {
            m_BlockEmptyIndex = nowIndex;
            m_Block_List[_blockIndex].localPosition = m_Block_Pos_List[m_Block_Index_List[_blockIndex]];
        }

        // Runs even when no block moved.
        SolutionCheck();
    }

    public void Touch_Block_1() {
        Set_BlockMove(0);
    }

    public void Touch_Block_2() {
        Set_BlockMove(1);
    }

    public void Touch_Block_3() {
        Set_BlockMove(2);
    }

    public void Touch_Block_4() {
        Set_BlockMove(3);
    }

    public void Touch_Block_5() {
        Set_BlockMove(4);
    }

    public void Touch_Block_6() {
        Set_BlockMove(5);
    }

    public void Touch_Block_7() {
        Set_BlockMove(6);
    }

    public void Touch_Block_8() {
        Set_BlockMove(7);
    }


    private void SolutionCheck() {

        bool isSuccess = true;

        // Solved when block i is at cell i for all eight blocks, which leaves cell 8 empty.
        for ( int count = 0; count < m_Block_Index_List.Count; ++count ) {
            if ( m_Block_Index_List[count] != count ) {
                isSuccess = false;
                break;
            }
        }

        if ( isSuccess ) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassButton);
            m_GreenLed.gameObject.SetActive(true);

            // The shared flag makes Show_Popup return early until SuccessLoop finishes.
            Common.Shared.m_isPopupAni = true;
            StartCoroutine("SuccessLoop");

            m_SuccessFunc(0);
            m_IsSuccess = true;

            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    private IEnumerator SuccessLoop() {

        float t = 0f;

        while ( t <= 1f ) {
            yield return null;
            m_GreenLed.color = Color.Lerp(new Color(1f, 1f, 1f, 0f), new Color(1f, 1f, 1f, 1f), t);
            // t grows at twice the frame time, so the fade takes about half a second.
            t += 1f * Time.deltaTime * 2f;
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassLock);
        m_SuccessDrawer.SetActive(true);

        Common.Shared.m_isPopupAni = false;
    }

    public void Use_GodHand() {
        Common.Shared.Add_Achivement_12();
        DataManager.Shard.Save_Data("S9_Popup_1_Puzzle_UseGodHand", "True");

        // Puts every block straight onto its own cell without going through Set_BlockMove, then
        // lets SolutionCheck run the success path.
        for ( int count = 0; count < m_Block_Index_List.Count; ++count ) {
            m_Block_Index_List[count] = count;
            m_Block_List[count].localPosition = m_Block_Pos_List[m_Block_Index_List[count]];
        }

        SolutionCheck();
    }

    // 루프 해제버튼 눌러서 아이템 얻는 쪽에서 불림.
    public void Get_Item() {
        // m_SuccessFunc receives 1 here and 0 when the puzzle is solved.
        m_SuccessFunc(1);
    }

}
