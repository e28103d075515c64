/*
 * Four-digit dial lock with a pin and a door. Each dial cycles from 0 to 9 on button release, and
 * releasing the pin checks the code. The right code reports success, moves the lock and pin, and
 * turns on this object's collider so that a tap on it calls Set_Open. Set_Open then hides the door
 * and lock and shows the key.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S9_Popup_6 : UI_Popup_Base {

    [SerializeField] private Transform m_Pin;
    [SerializeField] private GameObject m_Door;
    [SerializeField] private GameObject m_Key;
    [SerializeField] private Transform m_Lock;
    private bool m_IsUnLock;

    [SerializeField] private List<Sprite> m_NumList = new List<Sprite>();
    [SerializeField] private List<UI2DSprite> m_NumButtonList = new List<UI2DSprite>();
    [SerializeField] private List<GameObject> m_NumCoverList = new List<GameObject>();

    /// <summary>
    /// Current digit of each dial, all 0 after Start. The digit also indexes m_NumList, which needs
    /// a sprite for each value from 0 to 9.
    /// </summary>
    private List<int> m_NumButtonIndexList = new List<int>();

    // Use this for initialization
    void Start () {

        m_NumButtonIndexList.Add(0);
        m_NumButtonIndexList.Add(0);
        m_NumButtonIndexList.Add(0);
        m_NumButtonIndexList.Add(0);
    }

    public void Set_Open() {
        if ( !m_IsSuccess ) {
            return;
        }

        // 열린다.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
        // Success index 1 marks the opening; index 0 is sent when the code is solved and index 2
        // from Get_Item.
        m_SuccessFunc(1);

        GetComponent<Collider2D>().enabled = false;
        m_Door.SetActive(false);
        m_Key.SetActive(true);
        m_Lock.gameObject.SetActive(false);
    }

    public void Set_Pin_Press() {

        if ( m_IsSuccess ) {
            return;
        }

        // Pressing moves the pin 41.5 units right of its release position. Releasing returns it
        // there and triggers the code check.
        m_Pin.localPosition = new Vector3(-133.4f, 62.4f, 0f);
    }

    public void Set_Pin_Release() {

        if ( m_IsSuccess ) {
            return;
        }

        m_Pin.localPosition = new Vector3(-174.9f, 62.4f, 0f);

        SolutionCheck();
    }

    private void ButtonPress(int _index) {
        if ( m_IsSuccess ) {
            return;
        }

        m_NumCoverList[_index].SetActive(true);
        // While a button is held, its digit is hidden and a cover is shown. Release restores both
        // and advances the digit.
        m_NumButtonList[_index].color = Color.clear;
    }

    private void ButtonRelease(int _index) {

        if ( m_IsSuccess ) {
            return;
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
        m_NumCoverList[_index].SetActive(false);
        m_NumButtonList[_index].color = Color.white;
        m_NumButtonIndexList[_index]++;

        // Wraps from 9 to 0. Example: a fresh dial takes seven releases to reach 7, while going
        // from 9 to 2 takes three.
        if ( m_NumButtonIndexList[_index] > 9 ) {
            m_NumButtonIndexList[_index] = 0;
        }

        m_NumButtonList[_index].sprite2D = m_NumList[m_NumButtonIndexList[_index]];
    }

    public void Button_1_Press() {
        ButtonPress(0);
    }

    public void Button_1_Release() {
        ButtonRelease(0);
    }

    public void Button_2_Press() {
        ButtonPress(1);
    }

    public void Button_2_Release() {
        ButtonRelease(1);
    }

    public void Button_3_Press() {
        ButtonPress(2);
    }

    public void Button_3_Release() {
        ButtonRelease(2);
    }

    public void Button_4_Press() {
        ButtonPress(3);
    }

    public void Button_4_Release() {
        ButtonRelease(3);
    }

    private void SolutionCheck() {
        
        bool isSuccess = true;

        // The code is only checked when the pin is released, not when a dial changes, so the dials
        // must read 7, 9, 2, 5 at that moment.
        if ( m_NumButtonIndexList[0] == 7
             && m_NumButtonIndexList[1] == 9
             && m_NumButtonIndexList[2] == 2
             && m_NumButtonIndexList[3] == 5 ) {

        } else {
            isSuccess = false;
        }

        if ( isSuccess ) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Show_EarthWorm);
            m_SuccessFunc(0);
            Hint_Controller.GetInstance().Set_HintClear(3);

            // Turned on here so the next tap can reach Set_Open, which turns it off again.
            GetComponent<Collider2D>().enabled = true;

            m_Lock.localPosition = new Vector3(11.6f, -119.7f, 0f);
            m_Pin.localPosition = new Vector3(-133.4f, -3.9f, 0f);

            m_IsSuccess = true;

        } else {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Use_Powder);
        }
    }

    // 걍 아이템 얻는 쪽에서 받기 하나의 함수에서 모두 받도록 함.
    public void Get_Item() {
        m_SuccessFunc(2);
    }

}
