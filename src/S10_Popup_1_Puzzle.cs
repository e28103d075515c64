/*
 * Runs a four-lever slider puzzle inside a popup. Pressing a lever stores its index in
 * m_DragIndex, and Update then calls Lever_Drag every frame so the lever follows the pointer's
 * world y between its start height and m_LeverEndY. Release decides the lever's state. A lever
 * released at the top lights its LED, and two seconds later an Invoke call turns the LED off and
 * starts the lever sliding back down in Update. SolutionCheck succeeds only while all four levers
 * are at the top at once, so every lever must be raised before the earlier ones time out;
 * Use_GodHand forces that state directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class S10_Popup_1_Puzzle : UI_Popup_Base
{
    //카메라
    private Camera            m_UICamera;

    //레버
    [SerializeField]
    private Transform         m_LeverEndY;            //레버의 Y값 끝 지점
    /// <summary>
    /// Must hold exactly four lever transforms, each with a Collider2D. Awake, OnDisable,
    /// SolutionCheck and Use_GodHand index 0 to 3 directly, and m_Led_List must match this list
    /// index for index.
    /// </summary>
    [SerializeField]
    private List<Transform>   m_Lever_List        = new List<Transform>();       //레버들


    //레버의 상태 타입
    private enum eLeverState
    {
        /// <summary>
        /// eNone means the lever can be dragged. eTop means it sits at m_LeverEndY and counts
        /// toward the solution. eMove means Update lowers it until it reaches its start height,
        /// which sets it back to eNone.
        /// </summary>
        eNone = 0,
        eTop,
        eMove,
    }


    //Led
    [SerializeField]
    private List<GameObject>  m_Led_List          = new List<GameObject>();      //레드 리스트


    //위치변수
    private List<Vector2>     m_Lever_WorldPosList = new List<Vector2>();        //레버 초기 세팅 위치
    /// <summary>
    /// Awake fills this with four eNone entries; that Count of four drives the loops in
    /// SolutionCheck and Use_GodHand.
    /// </summary>
    private List<eLeverState> m_LeverState_List    = new List<eLeverState>();    //레버의 상태 리스트


    //Drag
    private int m_DragIndex = -1;



    /// <summary>
    /// Runs once. It caches the camera used to turn screen positions into world space and records
    /// each lever's starting world position, which is both the lower bound for dragging and the
    /// stop point for sliding back.
    /// </summary>
    private void Awake()
    {
        //UI 카메라 가져오기
        m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();

        //레버 상태 세팅
        m_LeverState_List.Add(eLeverState.eNone);
        m_LeverState_List.Add(eLeverState.eNone);
        m_LeverState_List.Add(eLeverState.eNone);
        m_LeverState_List.Add(eLeverState.eNone);

        //레버 세팅 위치 넣기
        m_Lever_WorldPosList.Add(new Vector2(m_Lever_List[0].position.x, m_Lever_List[0].position.y));
        m_Lever_WorldPosList.Add(new Vector2(m_Lever_List[1].position.x, m_Lever_List[1].position.y));
        m_Lever_WorldPosList.Add(new Vector2(m_Lever_List[2].position.x, m_Lever_List[2].position.y));
        m_Lever_WorldPosList.Add(new Vector2(m_Lever_List[3].position.x, m_Lever_List[3].position.y));
    }


    private void OnDisable()
    {
        // Drops pending Lever_N_Top calls so a timer started before the popup closed cannot set a
        // lever to eMove later.
        this.CancelInvoke();

        // A solved puzzle keeps its levers and LEDs as they are. An unsolved one is fully reset:
        // the drag ends, each lever returns to a fixed local position, every LED goes off and
        // every state becomes eNone.
        if (m_IsSuccess == false)
        {
            m_DragIndex = -1;

            m_Lever_List[0].transform.localPosition = new Vector3(-240f, -155f, 0f);
            m_Lever_List[1].transform.localPosition = new Vector3(-80.00037f, -155f, 0f);
            m_Lever_List[2].transform.localPosition = new Vector3(80.00039f, -155f, 0f);
            m_Lever_List[3].transform.localPosition = new Vector3(240f, -155f, 0f);

            for (int i = 0; i < 4; i++)
            {
                m_Led_List[i].SetActive(false);
                m_LeverState_List[i] = eLeverState.eNone;
            }
        }
    }

    //팝업 기능 함수
    public override void Show_Popup()
    {
        // While COMMON.Common.Shared.m_isPopupAni is true, the call returns before the base popup,
        // tag or flags are touched; SolutionCheck clears this flag on success.
        if (COMMON.Common.Shared.m_isPopupAni)
        { return; }

        base.Show_Popup();
        this.tag            = "PuzzlePopup";
        m_IsPuzzlePopup     = true;

        if (m_IsSuccess == false)
        {
            // A non-null load means Use_GodHand saved this key earlier. The result chooses the
            // argument passed to Show_GodHand, and a solved puzzle hides the control instead.
            var result = DataManager.Shard.Load_Data("S10_Popup_1_Puzzle_UseGodHand");
            if (result != null)
            { RightTop_Menu.GetInstance().Show_GodHand(true); }
            else
            { RightTop_Menu.GetInstance().Show_GodHand(false); }
        }
        else
        { RightTop_Menu.GetInstance().Hide_GodHand(); }
    }



    // 1 번 레버 조작
    #region Lever_1
    public void Lever_1_Press()
    {
        Lever_Press(0);           
    }

    private void Lever_1_Drag()
    {
        Lever_Drag(0);
    }

    public void Lever_1_Release()
    {
        Lever_Release(0);
    }    

    /// <summary>
    /// Lever_Release calls this by name through Invoke two seconds after lever 1 reaches the top,
    /// so renaming it breaks that string. Setting eMove lets Update lower the lever and removes it
    /// from the solution; levers 2 to 4 repeat this with their own index.
    /// </summary>
    private void Lever_1_Top()
    {
        m_Led_List[0].SetActive(false);
        m_LeverState_List[0] = eLeverState.eMove;
    }
    #endregion




    // 2 번 레버 조작
    #region Lever_2
    public void Lever_2_Press()
    {
        Lever_Press(1);
    }

    private void Lever_2_Drag()
    {
        Lever_Drag(1);
    }

    public void Lever_2_Release()
    {
        Lever_Release(1);
    }

    private void Lever_2_Top()
    {
        m_Led_List[1].SetActive(false);
        m_LeverState_List[1] = eLeverState.eMove;
    }
    #endregion

    

    // 3 번 레버 조작
    #region Lever_3
    public void Lever_3_Press()
    {
        Lever_Press(2);
    }

    private void Lever_3_Drag()
    {
        Lever_Drag(2);
    }

    public void Lever_3_Release()
    {
        Lever_Release(2);
    }

    private void Lever_3_Top()
    {
        m_Led_List[2].SetActive(false);
        m_LeverState_List[2] = eLeverState.eMove;
    }
    #endregion



    // 4 번 레버 조작
    #region Lever_4
    public void Lever_4_Press()
    {
        Lever_Press(3);
    }

    private void Lever_4_Drag()
    {
        Lever_Drag(3);
    }

    public void Lever_4_Release()
    {
        Lever_Release(3);
    }

    private void Lever_4_Top()
    {
        m_Led_List[3].SetActive(false);
        m_LeverState_List[3] = eLeverState.eMove;
    }
    #endregion


    //개별 레버 조작 함수
    #region Lever_Function
    private void Lever_Press(int _index)
    {
        if (m_Lever_List[_index].transform.position.y <= m_Lever_WorldPosList[0].y)
        {
            m_LeverState_List[_index] = eLeverState.eNone;
            m_DragIndex = _index;
        }
    }

    private void Lever_Drag(int _index)
    {
        float fX = m_Lever_WorldPosList[_index].x;

        // Only a lever in eNone follows the pointer. Once a drag hits the top, the state becomes
        // eTop and later frames of the same drag leave the lever pinned there.
        if ((int)m_LeverState_List[_index] == 0)
        {
            Vector3 vec = m_UICamera.ScreenToWorldPoint(Input.mousePosition);

            // Clamps the pointer's world y to the band between the start height and m_LeverEndY,
            // keeping the recorded x. Example with start y 0 and end y 2: a pointer at 1.2 puts
            // the lever at 1.2, a pointer at 2.5 pins it at 2 and sets eTop, and a pointer at -0.4
            // holds it at 0.
            if (m_Lever_WorldPosList[_index].y <= vec.y && vec.y < m_LeverEndY.position.y)
            { m_Lever_List[_index].transform.position = new Vector3(fX, vec.y, 0f); }
            else if (vec.y >= m_LeverEndY.position.y)
            {
                m_Lever_List[_index].transform.position = new Vector3(fX, m_LeverEndY.position.y, 0f);
                m_LeverState_List[_index] = eLeverState.eTop;
            }
            else
            { m_Lever_List[_index].transform.position = new Vector3(fX, m_Lever_WorldPosList[_index].y, 0f); }
        }
    }

    public void Lever_Release(int _index)
    {
        // The result depends only on where the lever ended. At or below its start it is idle; at
        // or above m_LeverEndY it counts as raised; anywhere between, it gets eMove so Update
        // slides it back down.
        if (m_Lever_List[_index].transform.position.y <= m_Lever_WorldPosList[_index].y)
        { m_LeverState_List[_index] = eLeverState.eNone; }
        else if (m_Lever_List[_index].transform.position.y >= m_LeverEndY.position.y)
        {
            m_LeverState_List[_index] = eLeverState.eTop;
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);

            m_Led_List[_index].SetActive(true);

            // Each index schedules its own Lever_N_Top by method name two seconds ahead. During
            // that window the lever holds eTop and can satisfy SolutionCheck.
            if (_index == 0)
            { this.Invoke("Lever_1_Top", 2f); }
            else if (_index == 1)
            { this.Invoke("Lever_2_Top", 2f); }
            else if (_index == 2)
            { this.Invoke("Lever_3_Top", 2f); }
            else if (_index == 3)
            { this.Invoke("Lever_4_Top", 2f); }
        }
        else
        { m_LeverState_List[_index] = eLeverState.eMove; }

        m_DragIndex = -1;
        // Checked on every release, so the puzzle is solved by the release that puts the last
        // lever at the top while the others are still within their two seconds.
        this.SolutionCheck();
    }
    #endregion



    //업데이트
    private void Update()
    {
        //드래그
        #region Drag
        if (m_DragIndex == 0)
            Lever_1_Drag();
        else if (m_DragIndex == 1)
            Lever_2_Drag();
        else if (m_DragIndex == 2)
            Lever_3_Drag();
        else if (m_DragIndex == 3)
            Lever_4_Drag();
        #endregion

        //레버 정위치로 이동
        #region Lever_Return
        if (m_LeverState_List[0] == eLeverState.eMove)
        {
            // Lowers the lever at 0.2 world units per second, scaled by frame time; at 60 frames
            // per second that is about 0.0033 units a frame.
            m_Lever_List[0].transform.position -= Vector3.up * Time.deltaTime * 0.2f;

            if (m_Lever_List[0].transform.position.y <= m_Lever_WorldPosList[0].y)
            {
                // Snaps exactly onto the start position once the lever passes it, so a long frame
                // never leaves the lever resting below its start.
                m_Lever_List[0].transform.position = new Vector3(m_Lever_WorldPosList[0].x, m_Lever_WorldPosList[0].y, 0f);
                m_LeverState_List[0] = eLeverState.eNone;
            }
        }

        if (m_LeverState_List[1] == eLeverState.eMove)
        {
            m_Lever_List[1].transform.position -= Vector3.up * Time.deltaTime * 0.2f;

            if (m_Lever_List[1].transform.position.y <= m_Lever_WorldPosList[1].y)
            {
                m_Lever_List[1].transform.position = new Vector3(m_Lever_WorldPosList[1].x, m_Lever_WorldPosList[1].y, 0f);
                m_LeverState_List[1] = eLeverState.eNone;
            }
        }

        if (m_LeverState_List[2] == eLeverState.eMove)
        {
            m_Lever_List[2].transform.position -= Vector3.up * Time.deltaTime * 0.2f;

            if (m_Lever_List[2].transform.position.y <= m_Lever_WorldPosList[2].y)
            {
                m_Lever_List[2].transform.position = new Vector3(m_Lever_WorldPosList[2].x, m_Lever_WorldPosList[2].y, 0f);
                m_LeverState_List[2] = eLeverState.eNone;
            }
        }

        if (m_LeverState_List[3] == eLeverState.eMove)
        {
            m_Lever_List[3].transform.position -= Vector3.up * Time.deltaTime * 0.2f;

            if (m_Lever_List[3].transform.position.y <= m_Lever_WorldPosList[3].y)
            {
                m_Lever_List[3].transform.position = new Vector3(m_Lever_WorldPosList[3].x, m_Lever_WorldPosList[3].y, 0f);
                m_LeverState_List[3] = eLeverState.eNone;
            }
        }
        #endregion
    }





    //정답확인
    private void SolutionCheck()
    {
        bool bOut = true;

        for (int i = 0; i < m_LeverState_List.Count; i++)
        {
            if (m_LeverState_List[i] != eLeverState.eTop)
            {
                bOut = false;
                break;
            }
        }

        if (bOut == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);
            // Reports code 0 through the inherited success callback and marks the puzzle solved.
            // From then on, OnDisable keeps the levers as they are and Show_Popup hides the
            // GodHand control.
            m_SuccessFunc(0);
            m_IsSuccess = true;

            // Disabling every lever's collider ends further input; a lever without a Collider2D
            // would make GetComponent return null and throw here.
            m_Lever_List[0].GetComponent<Collider2D>().enabled = false;
            m_Lever_List[1].GetComponent<Collider2D>().enabled = false;
            m_Lever_List[2].GetComponent<Collider2D>().enabled = false;
            m_Lever_List[3].GetComponent<Collider2D>().enabled = false;

            // Cancels pending Lever_N_Top timers so no raised lever is set to eMove and sent back
            // down after the solve.
            this.CancelInvoke();
            RightTop_Menu.GetInstance().Hide_GodHand();
            COMMON.Common.Shared.m_isPopupAni = false;
        }
    }
    


    //획득 함수
    public void Use_GodHand()
    {
        // Saving this key is what makes the load in Show_Popup return non-null later.
        COMMON.Common.Shared.Add_Achivement_12();
        DataManager.Shard.Save_Data("S10_Popup_1_Puzzle_UseGodHand", "True");

        // Raises every lever to the top height on its own start x, sets it to eTop and turns its
        // LED on, without scheduling Lever_N_Top. The levers therefore stay raised and the
        // SolutionCheck call below always succeeds.
        m_Lever_List[0].transform.position = new Vector3(m_Lever_WorldPosList[0].x, m_LeverEndY.position.y, 0f);
        m_Lever_List[1].transform.position = new Vector3(m_Lever_WorldPosList[1].x, m_LeverEndY.position.y, 0f);
        m_Lever_List[2].transform.position = new Vector3(m_Lever_WorldPosList[2].x, m_LeverEndY.position.y, 0f);
        m_Lever_List[3].transform.position = new Vector3(m_Lever_WorldPosList[3].x, m_LeverEndY.position.y, 0f);

        for (int i = 0;  i < m_LeverState_List.Count; i++)
        {
            m_LeverState_List[i] = eLeverState.eTop;
            m_Led_List[i].SetActive(true);
        }

        this.SolutionCheck();
    }

    public void Get_Item()
    {
        // Reports code 1 through the inherited success callback; solving the puzzle reports 0.
        m_SuccessFunc(1);
    }
}
