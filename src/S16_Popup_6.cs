/*
 * Runs a pipe-rotation puzzle that only appears after the "s6_usb" item is used on the popup. Each
 * of the sixteen pipes stores its turn count (0 to 3 quarter turns clockwise) in m_SolutionCheck,
 * and m_Solution holds the target counts. Every tap spends one of ten moves, and the answer is
 * checked only when the count reaches zero. A match marks the popup solved. A miss plays a gas
 * damage scene and then resets the pipes and the moves, so the player can try again. The god hand
 * can also solve the puzzle, and a saved key records that it was used.
 */
using System.Collections.Generic;
using UnityEngine;


public class S16_Popup_6 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Warning = null;
    [SerializeField] private GameObject m_Usb = null;
    // 파이프들을 담는 오브젝트.
    [SerializeField] private GameObject m_PipeListObj = null;
    /// <summary>
    /// Container that Pipe_Reset and SolutionCheck show or hide along with the move counter.
    /// </summary>
    [SerializeField] private GameObject m_Move = null;
    /// <summary>
    /// m_Num10 and m_Num1 together show the starting count of 10, and m_Num1_2 shows any single
    /// digit below that.
    /// </summary>
    [SerializeField] private UI2DSprite m_Num10 = null;
    [SerializeField] private UI2DSprite m_Num1 = null;
    [SerializeField] private UI2DSprite m_Num1_2 = null;
    // 파이프들 리스트.
    [SerializeField] private List<Transform> m_PipeList = new List<Transform>();
    /// <summary>
    /// Target quarter-turn count for each pipe, by the same index as m_PipeList. Start fills it.
    /// </summary>
    private List<int> m_Solution = new List<int>();
    // 파이프들의 회전 값을 체크하는 리스트.
    private List<int> m_SolutionCheck = new List<int>();
    // 숫자 스프라이트 리스트.
    [SerializeField] private List<Sprite> m_NumSpriteList = new List<Sprite>();
    // 남은 회전 횟수.
    int m_NumCount = 10;
    // 가스 이펙트.
    [SerializeField] private Spine.Unity.SkeletonAnimation m_Spine_Gas = null;
    /// <summary>
    /// Shown when the answer is wrong and hidden again in DamageEnd.
    /// </summary>
    [SerializeField] private GameObject m_Error = null;
    [SerializeField] private GameObject m_Success = null;


    /// <summary>
    /// The god hand menu is only set up once the USB is in place. When the puzzle is unsolved, it
    /// is shown with a flag telling whether the saved "S16_Popup_6_UseGodHand" key exists.
    /// </summary>
    public override void Show_Popup()
    {
        // 팝업이 연출일 때
        if (COMMON.Common.Shared.m_isPopupAni) {
            return;
        }

        base.Show_Popup();
        tag = "PuzzlePopup";
        m_IsPuzzlePopup = true;

        

        // 조건 연산하자
        if (m_Usb.activeSelf) {
            if (m_IsSuccess == false) {
                string _GodHand = DataManager.Shard.Load_Data("S16_Popup_6_UseGodHand");
                // 갓핸드 데이터를 사용했는가.
                if (_GodHand != null) {
                    RightTop_Menu.GetInstance().Show_GodHand(true);
                }
                else {
                    RightTop_Menu.GetInstance().Show_GodHand(false);
                }
            }
            else {
                RightTop_Menu.GetInstance().Hide_GodHand();
            }
        }
    }


    /// <summary>
    /// Fills sixteen entries in each list. Pipe_Reset and Set_Pipe_Rotation write by index, so this
    /// must run before either of them, or the writes go out of range.
    /// </summary>
    void Start()
    {
        m_Solution.Add(1);
        m_Solution.Add(3);
        m_Solution.Add(1);
        m_Solution.Add(2);
        m_Solution.Add(0);
        m_Solution.Add(1);
        m_Solution.Add(3);

        m_Solution.Add(0);
        m_Solution.Add(1);
        m_Solution.Add(1);
        m_Solution.Add(1);
        m_Solution.Add(3);
        m_Solution.Add(0);
        m_Solution.Add(1);
        m_Solution.Add(1);
        m_Solution.Add(3);

        // Starting turn counts. Pipe_Reset writes the same sixteen values back.
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(2);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(2);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(3);

        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(3);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(1);
        m_SolutionCheck.Add(1);
    }


    // 파이프 리셋.
    private void Pipe_Reset()
    {
        m_SolutionCheck[0] = 0;
        m_SolutionCheck[1] = 2;
        m_SolutionCheck[2] = 0;
        m_SolutionCheck[3] = 2;
        m_SolutionCheck[4] = 0;
        m_SolutionCheck[5] = 0;
        m_SolutionCheck[6] = 3;

        m_SolutionCheck[7] = 0;
        m_SolutionCheck[8] = 0;
        m_SolutionCheck[9] = 0;
        m_SolutionCheck[10] = 0;
        m_SolutionCheck[11] = 3;
        m_SolutionCheck[12] = 0;
        m_SolutionCheck[13] = 0;
        m_SolutionCheck[14] = 1;
        m_SolutionCheck[15] = 1;

        // 리셋 연출.
        for (int i = 0; i < m_PipeList.Count; i++) {
            // Each turn count becomes a clockwise angle. For example, a count of 2 gives z = -180
            // and a count of 3 gives z = -270.
            m_PipeList[i].localEulerAngles = new Vector3(0, 0, -90 * m_SolutionCheck[i]);
        }

        // Restores all ten moves. NumCount then sees 10 and shows the two-digit display.
        m_NumCount = 10;
        m_Move.SetActive(true);
        NumCount();
    }



    // USB 사용하기.
    public void Use_Usb()
    {
        if (Inventory.Shared.IsUsingItem("s6_usb")) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            // Turns off this popup's own collider, so the USB can't be applied a second time.
            GetComponent<Collider2D>().enabled = false;
            m_Warning.SetActive(false);
            m_Usb.SetActive(true);

            m_PipeListObj.SetActive(true);
            m_Move.SetActive(true);
            Pipe_Reset();

            // Reports step 0 through m_SuccessFunc. SolutionCheck reports step 1 on a solve.
            m_SuccessFunc(0);

            if (m_IsSuccess == false) {
                string _GodHand = DataManager.Shard.Load_Data("S16_Popup_6_UseGodHand");
                // 갓핸드 데이터를 사용했는가.
                if (_GodHand != null) {
                    RightTop_Menu.GetInstance().Show_GodHand(true);
                }
                else {
                    RightTop_Menu.GetInstance().Show_GodHand(false);
                }
            }
            else {
                RightTop_Menu.GetInstance().Hide_GodHand();
            }
        }
    }



    // 파이프 회전.
    private void Set_Pipe_Rotation(int _index)
    {
        // Taps are ignored during popup animations, after success and with no moves left, so the
        // count can't go below zero from extra taps.
        if (COMMON.Common.Shared.m_isPopupAni || m_IsSuccess || m_NumCount <= 0) {
            return;
        }

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        // 연출.
        m_PipeList[_index].Rotate(new Vector3(0, 0, -90));
        // 회전값 체크.
        m_SolutionCheck[_index]++;
        // Keeps the count in the range 0 to 3. For example, a pipe at 3 that is tapped goes to 4
        // and wraps back to 0, which is a full circle.
        if(m_SolutionCheck[_index] == 4) {
            m_SolutionCheck[_index] = 0;
        }

        // The move is spent after the turn. NumCount then updates the display and, at zero, checks
        // the answer.
        m_NumCount--;
        NumCount();
    }
    /// <summary>
    /// Public entry points for the sixteen pipe buttons. Button N turns pipe index N-1.
    /// </summary>
    public void Set_Pipe_Rotation_1()
    {
        Set_Pipe_Rotation(0);
    }
    public void Set_Pipe_Rotation_2()
    {
        Set_Pipe_Rotation(1);
    }
    public void Set_Pipe_Rotation_3()
    {
        Set_Pipe_Rotation(2);
    }
    public void Set_Pipe_Rotation_4()
    {
        Set_Pipe_Rotation(3);
    }
    public void Set_Pipe_Rotation_5()
    {
        Set_Pipe_Rotation(4);
    }
    public void Set_Pipe_Rotation_6()
    {
        Set_Pipe_Rotation(5);
    }
    public void Set_Pipe_Rotation_7()
    {
        Set_Pipe_Rotation(6);
    }
    public void Set_Pipe_Rotation_8()
    {
        Set_Pipe_Rotation(7);
    }
    public void Set_Pipe_Rotation_9()
    {
        Set_Pipe_Rotation(8);
    }
    public void Set_Pipe_Rotation_10()
    {
        Set_Pipe_Rotation(9);
    }
    public void Set_Pipe_Rotation_11()
    {
        Set_Pipe_Rotation(10);
    }
    public void Set_Pipe_Rotation_12()
    {
        Set_Pipe_Rotation(11);
    }
    public void Set_Pipe_Rotation_13()
    {
        Set_Pipe_Rotation(12);
    }
    public void Set_Pipe_Rotation_14()
    {
        Set_Pipe_Rotation(13);
    }
    public void Set_Pipe_Rotation_15()
    {
        Set_Pipe_Rotation(14);
    }
    public void Set_Pipe_Rotation_16()
    {
        Set_Pipe_Rotation(15);
    }


    // 남은 횟수 표시.
    private void NumCount()
    {
        // 카운트 10일때.
        if (m_NumCount == 10) {
            // m_Num1_2 is not hidden in this branch. SolutionCheck hides it before any reset
            // brings the count back to 10.
            m_Num10.gameObject.SetActive(true);
            m_Num1.gameObject.SetActive(true);
        }
        else {
            m_Num10.gameObject.SetActive(false);
            m_Num1.gameObject.SetActive(false);
            m_Num1_2.gameObject.SetActive(true);
            // The remaining count is used directly as a sprite index, so m_NumSpriteList needs
            // entries 0 to 9.
            m_Num1_2.sprite2D = m_NumSpriteList[m_NumCount];
            // 0일 때 정답처리.
            if (m_NumCount == 0) {
                SolutionCheck();
            }
        }
    }


    // 정답 체크.
    private void SolutionCheck()
    {
        // Compares the lists entry by entry. The first index that differs ends the loop as a
        // failure.
        bool _IsSuccess = true;
        for (int i = 0; i < m_Solution.Count; i++) {
            if (m_Solution[i] != m_SolutionCheck[i]) {
                _IsSuccess = false;
                break;
            }
        }


        // 성공.
        if (_IsSuccess) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
            // Hides the pipe area and all counter digits before the success image is shown.
            m_Move.SetActive(false);
            m_Num10.gameObject.SetActive(false);
            m_Num1.gameObject.SetActive(false);
            m_Num1_2.gameObject.SetActive(false);
            m_Success.SetActive(true);

            // Setting m_IsSuccess makes Set_Pipe_Rotation ignore any further taps.
            m_IsSuccess = true;
            m_SuccessFunc(1);
            Hint_Controller.GetInstance().Set_HintClear(5);
            RightTop_Menu.GetInstance().Hide_GodHand();
        }
        else {
            // 연출.
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);
            // The counter is hidden here too. DamageEnd later calls Pipe_Reset, which brings it
            // back.
            m_Move.SetActive(false);
            m_Num10.gameObject.SetActive(false);
            m_Num1.gameObject.SetActive(false);
            m_Num1_2.gameObject.SetActive(false);
            m_Error.SetActive(true);

            // 데미지.
            Select_Damage();
        }
    }


    // 스페셜 오퍼레이션의 위력을 보여줍시다.
    private void Select_Damage()
    {
        // Skipped while another damage scene is playing; in that case DamageEnd runs at once and
        // the pipes are reset.
        if (DamageController.IsDamage == false) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);
            m_Spine_Gas.gameObject.SetActive(true);
            m_Spine_Gas.state.SetAnimation(0, "ani_2", false);
            DamageController.GetInstance().Show_DamageType_1(2, new vv_Handler(DamageEnd));
        }
        else {
            DamageEnd();
        }
    }
    /// <summary>
    /// Callback passed to DamageController, and also called directly when a damage scene is already
    /// running. It clears the gas effect and the error image and resets the pipes to their starting
    /// turns with ten moves.
    /// </summary>
    private void DamageEnd()
    {
        m_Spine_Gas.gameObject.SetActive(false);
        Pipe_Reset();
        m_Error.SetActive(false);
    }



    // 갓핸드 사용하기.
    public void Use_GodHand()
    {
        // Saves the key that Show_Popup and Use_Usb read to set the god hand flag.
        COMMON.Common.Shared.Add_Achivement_12();
        DataManager.Shard.Save_Data("S16_Popup_6_UseGodHand", "True");
        for (int i = 0; i < m_PipeList.Count; i++) {
            // Draws each pipe at its target angle. It then copies the current turn count into
            // m_Solution, so SolutionCheck below finds a match at every index this loop covers.
            m_PipeList[i].localEulerAngles = new Vector3(0, 0, -90 * m_Solution[i]);
            m_Solution[i] = m_SolutionCheck[i];
        }

        SolutionCheck();
    }
}
