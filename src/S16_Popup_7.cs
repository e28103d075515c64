/*
 * Runs a light-and-trap popup. Using the "s6_bottle_2" item switches the light on. Four traps rise
 * and fall every frame at two speeds. Pressing all four buttons opens the cover and marks the
 * popup solved. Buttons can be pressed in any order, because the check only looks at whether any
 * button is still active.
 */
using System.Collections.Generic;
using UnityEngine;

public class S16_Popup_7 : UI_Popup_Base
{
    [SerializeField] private GameObject m_LightOn = null;
    [SerializeField] private GameObject m_LightOff = null;
    [SerializeField] private GameObject m_CoverClose = null;
    [SerializeField] private GameObject m_CoverOpen = null;
    [SerializeField] private List<Transform> m_TrapList = new List<Transform>();
    [SerializeField] private List<GameObject> m_ButtonList = new List<GameObject>();
    /// <summary>
    /// Per-trap state by index: the direction of travel, and the position along the stroke from 0
    /// to 1. Start fills four entries in each list.
    /// </summary>
    private List<bool> m_IsTrapDownList = new List<bool>();
    private List<float> m_TrapMoveTimeList = new List<float>();



    // 랜턴 사용하기.
    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("s6_bottle_2")) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            // 연출
            m_LightOff.SetActive(false);
            m_LightOn.SetActive(true);

            // Reports step 0 through m_SuccessFunc once the light is on.
            m_SuccessFunc(0);
        }
    }


    // 스페셜 오퍼레이션의 위력을 보여줍니다.
    public void Select_Damage()
    {
        // Starts damage type 0 only when no other damage scene is running. Otherwise the call does
        // nothing.
        if (DamageController.IsDamage == false) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_37_s50);
            DamageController.GetInstance().Show_DamageType_1(0, new vv_Handler(DamageEnd));
        }
    }
    private void DamageEnd()
    {

    }


	void Start () {
        m_IsTrapDownList.Add(true);
        m_IsTrapDownList.Add(true);
        m_IsTrapDownList.Add(true);
        m_IsTrapDownList.Add(true);

        m_TrapMoveTimeList.Add(0f);
        m_TrapMoveTimeList.Add(0f);
        m_TrapMoveTimeList.Add(0f);
        m_TrapMoveTimeList.Add(0f);
	}



    // 트랩 움직임.
    private void Trap_Move(int _index)
    {
        // Moves the trap between y = 115 at t = 0 and y = -43.7 at t = 1, keeping its x.
        // Vector3.Lerp clamps t, so a step past 0 or 1 still lands on an end point.
        m_TrapList[_index].localPosition = Vector3.Lerp(new Vector3(m_TrapList[_index].localPosition.x, 115f, 0), new Vector3(m_TrapList[_index].localPosition.x, -43.7f, 0), m_TrapMoveTimeList[_index]);
        if (m_IsTrapDownList[_index]) {

            // Traps 0 and 2 cover the full stroke in about one second, and traps 1 and 3 take
            // about two seconds.
            if (_index == 0 || _index == 2) {
                m_TrapMoveTimeList[_index] += 1f * Time.deltaTime;
            }
            else {
                m_TrapMoveTimeList[_index] += 0.5f * Time.deltaTime;
            }

            // Turns the trap around once t reaches the end of the stroke. The position uses the
            // updated t on the next frame.
            if(m_TrapMoveTimeList[_index] >= 1f) {
                m_IsTrapDownList[_index] = false;
            }
        }
        else {

            // 1, 3 빠름
            if (_index == 0 || _index == 2) {
                m_TrapMoveTimeList[_index] -= 1f * Time.deltaTime;
            }
            // 2, 4 느림
            else {
                m_TrapMoveTimeList[_index] -= 0.5f * Time.deltaTime;
            }

            if (m_TrapMoveTimeList[_index] <= 0f) {
                m_IsTrapDownList[_index] = true;
            }
        }
    }
	
	
    /// <summary>
    /// Needs four entries in m_TrapList as well as in the two state lists, or these calls go out of
    /// range.
    /// </summary>
    void Update () {
        Trap_Move(0);
        Trap_Move(1);
        Trap_Move(2);
        Trap_Move(3);

	}



    // 버튼 누르기.
    private void Set_PushButton(int _index)
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_31_s74);
        // A pressed button is hidden, and its hidden state is what SolutionCheck counts.
        m_ButtonList[_index].SetActive(false);
        SolutionCheck();
    }
    public void Set_PushButton_1()
    {
        Set_PushButton(0);
    }
    public void Set_PushButton_2()
    {
        Set_PushButton(1);
    }
    public void Set_PushButton_3()
    {
        Set_PushButton(2);
    }
    public void Set_PushButton_4()
    {
        Set_PushButton(3);
    }


    // 정답판별.
    private void SolutionCheck()
    {
        bool _IsSuccess = true;
        
        for(int i = 0; i < m_ButtonList.Count; i++) {
            if (m_ButtonList[i].activeSelf) {
                _IsSuccess = false;
                break;
            }
        }

        if (_IsSuccess) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_33_s204);
            m_CoverClose.SetActive(false);
            m_CoverOpen.SetActive(true);
            m_IsSuccess = true;
            Hint_Controller.GetInstance().Set_HintClear(9);
        }
    }
}
