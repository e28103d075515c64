/*
 * Ten toggle blocks that flip between pushed and popped sprites on each touch, with the pushed
 * state kept in m_BlockPushCheckList. After every touch, SolutionCheck compares all ten states to
 * one fixed pattern. A match reports success, disables each block's collider, plays the key block
 * animation, and clears the shared popup animation flag two seconds later in AniEnd.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using COMMON;

public class S9_Popup_4 : UI_Popup_Base {

    [SerializeField] private SkeletonAnimation m_KeyBlock;
    [SerializeField] private Sprite m_BlockPop;
    [SerializeField] private Sprite m_BlockPush;
    [SerializeField] private List<UI2DSprite> m_BlockSpriteList = new List<UI2DSprite>();

    /// <summary>
    /// Start fills this with ten false entries. m_BlockSpriteList needs the same ten entries in the
    /// same order.
    /// </summary>
    private List<bool> m_BlockPushCheckList = new List<bool>();

    // Use this for initialization
    void Start () {
        for ( int count = 0; count < 10; ++count ) {
            m_BlockPushCheckList.Add(false);
        }
    }

    private void BlockCheck(int _index) {
        
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_30_s4);

        if ( m_BlockPushCheckList[_index] ) {
            m_BlockSpriteList[_index].sprite2D = m_BlockPop;
            m_BlockPushCheckList[_index] = false;
        } else {
            m_BlockSpriteList[_index].sprite2D = m_BlockPush;
            m_BlockPushCheckList[_index] = true;
        }

        SolutionCheck();
    }

    public void Block_1() {
        BlockCheck(0);
    }

    public void Block_2() {
        BlockCheck(1);
    }

    public void Block_3() {
        BlockCheck(2);
    }

    public void Block_4() {
        BlockCheck(3);
    }

    public void Block_5() {
        BlockCheck(4);
    }

    public void Block_6() {
        BlockCheck(5);
    }

    public void Block_7() {
        BlockCheck(6);
    }

    public void Block_8() {
        BlockCheck(7);
    }

    public void Block_9() {
        BlockCheck(8);
    }

    public void Block_10() {
        BlockCheck(9);
    }

    private void SolutionCheck() {
        bool isSuccess = true;

        // The pattern needs blocks 0, 3, 4, 6 and 8 pushed and the other five popped. Any other
        // combination leaves isSuccess false and nothing happens.
        if ( m_BlockPushCheckList[0]
             && !m_BlockPushCheckList[1]
             && !m_BlockPushCheckList[2]
             && m_BlockPushCheckList[3]
             && m_BlockPushCheckList[4]
             && !m_BlockPushCheckList[5]
             && m_BlockPushCheckList[6]
             && !m_BlockPushCheckList[7]
             && m_BlockPushCheckList[8]
             && !m_BlockPushCheckList[9] ) {

        } else {
            isSuccess = false;
        }

        if ( isSuccess ) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_31_s74);
            // Stays set until AniEnd runs, which is timed by the 2 s Invoke below.
            Common.Shared.m_isPopupAni = true;
            m_SuccessFunc(0);
            m_IsSuccess = true;
            

            for ( int count = 0; count < 10; ++count ) {
                // BlockCheck has no success check of its own, so turning off these colliders is
                // what keeps touches from changing the solved pattern.
                m_BlockSpriteList[count].GetComponent<Collider2D>().enabled = false;
            }

            Hint_Controller.GetInstance().Set_HintClear(4);
            m_KeyBlock.AnimationName = "ani_p_1_2";
            Invoke("AniEnd", 2f);
        }
    }

    private void AniEnd() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);
        Common.Shared.m_isPopupAni = false;
    }



}
