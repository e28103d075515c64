/*
 * Drives a gear lock popup that opens in two item steps: using the drill reveals a hole, then
 * using the endoscope shows the gear view and turns off this object's collider. Four buttons each
 * turn one gear by a 45° clockwise step and track its position in a counter that runs from 0 to 7.
 * The check button opens the hinges and swaps the red LED for green once every counter reads 0. A
 * wrong check plays a hinge shake through FailLoop while the shared popup animation flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S8_Popup_5 : UI_Popup_Base {

    [SerializeField] private GameObject m_Hole;
    [SerializeField] private GameObject m_EndoscopeBG;
    [SerializeField] private GameObject m_Hinge;
    [SerializeField] private GameObject m_Red_Led;
    [SerializeField] private GameObject m_Green_Led;
    [SerializeField] private List<UnityEngine.Transform> m_GearList = new List<UnityEngine.Transform>();
    /// <summary>
    /// Step count per gear, with indexes matching m_GearList. Start fills it with 7, 4, 2, 1, so
    /// the four gears need 1, 4, 6 and 7 presses to reach 0.
    /// </summary>
    private List<int> m_GearAngleNumList = new List<int>();
    [SerializeField] private List<GameObject> m_HingeList = new List<GameObject>();
    [SerializeField] private List<GameObject> m_HingeSuccessList = new List<GameObject>();
    [SerializeField] private AnimationCurve m_AnimationCurve;
    private float m_ErrorTimer;
    /// <summary>
    /// Length of the failure shake in seconds. m_ErrorTimer counts up to it and is reset to 0 when
    /// the shake ends.
    /// </summary>
    private float m_ErrorTime = 1f;

    // Use this for initialization
    void Start () {
        m_GearAngleNumList.Add(7);
        m_GearAngleNumList.Add(4);
        m_GearAngleNumList.Add(2);
        m_GearAngleNumList.Add(1);
    }

    public void Use_Item() {
        // The hole must exist before the endoscope can be used, so this branch blocks the second
        // one until the drill has been used.
        if ( !m_Hole.activeSelf ) {
            if ( Inventory.Shared.IsUsingItem("s8_drill_1") ) {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                m_Hole.SetActive(true);
            }
        } else if ( !m_EndoscopeBG.activeSelf ) {
            if ( Inventory.Shared.IsUsingItem("s8_endoscdpe") ) {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);                
                m_EndoscopeBG.SetActive(true);
                GetComponent<Collider2D>().enabled = false;
            }
        }
    }


    public void Use_Button_1() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        if ( m_IsSuccess ) {
            return;
        }

        m_GearAngleNumList[0]++;

        // 기어 방향은 오른쪽 방향으로 회전한다.
        if ( m_GearAngleNumList[0] > 7) {
            m_GearAngleNumList[0] = 0;
        }

        // One counter step matches this -45° turn, and the counter wraps from 7 to 0, so eight
        // presses (8 × 45° = 360°) bring the gear and its counter back to where they started.
        m_GearList[0].Rotate(new Vector3(0f, 0f, -45f));
    }

    public void Use_Button_2() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        if ( m_IsSuccess ) {
            return;
        }

        m_GearAngleNumList[1]++;

        // 기어 방향은 오른쪽 방향으로 회전한다.
        if ( m_GearAngleNumList[1] > 7 ) {
            m_GearAngleNumList[1] = 0;
        }

        m_GearList[1].Rotate(new Vector3(0f, 0f, -45f));
    }

    public void Use_Button_3() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        if ( m_IsSuccess ) {
            return;
        }

        m_GearAngleNumList[2]++;

        // 기어 방향은 오른쪽 방향으로 회전한다.
        if ( m_GearAngleNumList[2] > 7 ) {
            m_GearAngleNumList[2] = 0;
        }

        m_GearList[2].Rotate(new Vector3(0f, 0f, -45f));
    }

    public void Use_Button_4() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Use_Powder);

        if ( m_IsSuccess ) {
            return;
        }

        m_GearAngleNumList[3]++;

        // 기어 방향은 오른쪽 방향으로 회전한다.
        if ( m_GearAngleNumList[3] > 7 ) {
            m_GearAngleNumList[3] = 0;
        }

        m_GearList[3].Rotate(new Vector3(0f, 0f, -45f));
    }

    public void Use_Button_Check() {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);

        if ( m_IsSuccess ) {
            return;
        }

        bool isSameAngle = true;

        // Passes only when all four counters are 0. From the start values 7,4,2,1, that takes one
        // press on button 1, four on button 2, six on button 3 and seven on button 4.
        for ( int count = 0; count < m_GearAngleNumList.Count; ++count ) {
            if ( m_GearAngleNumList[count] != 0 ) {
                isSameAngle = false;
                break;
            }
        }

        if ( isSameAngle ) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Show_EarthWorm);

            // m_HingeSuccessList is indexed with the same count, so it needs at least as many
            // entries as m_HingeList.
            for ( int count = 0; count < m_HingeList.Count; ++count ) {
                m_HingeList[count].SetActive(false);
                m_HingeSuccessList[count].SetActive(true);
            }

            m_Red_Led.SetActive(false);
            m_Green_Led.SetActive(true);

            m_IsSuccess = true;
            m_SuccessFunc(0);
            Hint_Controller.GetInstance().Set_HintClear(4);

        } else {            
            // The shared flag stays set for the whole shake and is cleared at the end of FailLoop.
            Common.Shared.m_isPopupAni = true;
            StartCoroutine("FailLoop");
        }
    }

    private IEnumerator FailLoop() {

        while ( m_ErrorTimer <= m_ErrorTime ) {
            yield return null;
            // Each frame, the curve value at elapsed/total time (0 to 1) picks a point between the
            // rest position and 1.2 units to the right, so the curve's shape decides the shake.
            // Whether the hinge ends at rest depends on the curve's value near 1.
            m_Hinge.transform.localPosition = Vector3.Lerp(new Vector3(0f, 0f, 0f), new Vector3(1.2f, 0f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTimer = 0f;
        Common.Shared.m_isPopupAni = false;
    }
}
