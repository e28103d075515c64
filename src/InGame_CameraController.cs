/*
 * Controls the in-game ProCamera2D camera: it turns ProCamera2D on and off, applies a one-time
 * orthographic size for each room, and shakes the view on damage. A shake moves either this
 * camera's transform or the CameraTarget object, depending on whether AndroidButton_Manager
 * reports a state count above zero. It also moves the UI camera, then puts both back at the
 * positions captured when the shake began. A coroutine ticks every 0.01 seconds and lowers the
 * shake power until it reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Com.LuisPedroFonseca.ProCamera2D;

public class InGame_CameraController : MonoBehaviour
{
    private ProCamera2D m_ProCamera2D;

    private Transform m_CameraTarget;

    // Hierarchy 카메라(UI 흔들림)
    [SerializeField]
    private Camera m_UICamera;

    // 카메라 Shake 
    private bool m_isDamageShake;       // 진동중인지 여부
    private Vector3 m_DamageStartPos;   // 흔들리기 전 카메라 포지션
    private Vector3 m_DamageUIStartPos;   // 흔들리기 전 카메라 포지션
    private float m_ShakePower = 1f;    // 흔드는 힘에 대한 정보
    private float m_ShakePowerAdd = 0.03f;     // 다음번 흔드는 힘 차이

    // 각 방 카메라 사이즈 초기화 리스트
    private List<float> m_StartCameraSizeList = new List<float>();

    private static InGame_CameraController instance = null;


    void OnDestroy()
    {
        m_ProCamera2D = null;
    }

    public static InGame_CameraController GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(InGame_CameraController)) as InGame_CameraController;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }


    void Awake()
    {
        instance = this;

        m_ProCamera2D = GetComponent<ProCamera2D>();

        m_ProCamera2D.transform.position = new Vector3(0, 0.4f, -10);
    }


    void Start()
    {
        // Slot 0 holds a -1 placeholder, and slots 1 to 3 hold the camera's starting size; a
        // non-positive slot means there is nothing left to apply.
        m_StartCameraSizeList.Add( -1);
        m_StartCameraSizeList.Add( GetComponent<Camera>().orthographicSize);
        m_StartCameraSizeList.Add( GetComponent<Camera>().orthographicSize);
        m_StartCameraSizeList.Add( GetComponent<Camera>().orthographicSize);
    }


    // 프로카메라 On / OFF
    public void Set_ProCameraOff()
    {
        m_ProCamera2D.enabled = false;
    }

    public void Set_ProCameraOn()
    {
        // ProCamera2D is turned back on only when the state count is zero; otherwise the call does
        // nothing.
        if (AndroidButton_Manager.GetInstance().Get_StateCount() == 0)
        {
            m_ProCamera2D.enabled = true;
        }
    }

    // 룸에 따라 카메라 사이즈 변경
    public void Set_CameraSize()
    {
        int _roomNum = ChangeRoom.Shared.Get_RoomNum();
        // Room n reads slot n - 1 and marks it -1 after use, so each size applies once. For
        // example, room 2 applies the start size once, while room 1 reaches the placeholder and
        // changes nothing. Room 0 or any room above 4 throws.
        if (m_StartCameraSizeList[_roomNum-1] > 0)
        {
            GetComponent<Camera>().orthographicSize = m_StartCameraSizeList[_roomNum - 1];
            m_StartCameraSizeList[_roomNum - 1] = -1;
        }
    }


    // 데미지 받았을 시 카메라 쉐이크
    public void Set_DamageShake(bool _isBig)
    {
        if(m_CameraTarget == null)
        {
            // The CameraTarget object is found by name once and then cached; if no such object
            // exists, .transform throws NullReferenceException.
            m_CameraTarget = GameObject.Find("CameraTarget").transform;
        }

        if (AndroidButton_Manager.GetInstance().Get_StateCount() > 0)
        {
            m_DamageStartPos = transform.position;
        }
        else
        {
            m_DamageStartPos = m_CameraTarget.position;
        }

        m_DamageUIStartPos = m_UICamera.transform.position;

        if (!_isBig)
        {
            m_ShakePowerAdd = 0.02f;
        }
        else
        {
            m_ShakePowerAdd = 0.04f;
        }

        // A call during a shake only resets the power to 1 and does not start a second coroutine.
        if (!m_isDamageShake)
        {
            m_isDamageShake = true;
            m_ShakePower = 1f;
            StartCoroutine("ShakeLoop");
        }
        else
        {
            m_ShakePower = 1f;
        }
    }

    private IEnumerator ShakeLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            DamageShakeLoop();
        }
    }

    private void DamageShakeLoop()
    {
        if (m_isDamageShake)
        {
            if (m_ShakePower > 0)
            {
                // The power drops by 1.3 per second of frame time, so starting from 1 it reaches
                // zero after about 0.77 seconds of summed deltaTime.
                m_ShakePower -= 1.3f * Time.deltaTime;
            }
            else 
            {

                m_isDamageShake = false;
                m_ShakePower = 0f;

                if (AndroidButton_Manager.GetInstance().Get_StateCount() > 0)
                {
                    transform.position = m_DamageStartPos;
                }
                else
                {
                    m_CameraTarget.position = m_DamageStartPos;
                }

                m_UICamera.transform.position = m_DamageUIStartPos;

                // Stopping by name works because the coroutine was started with the same string.
                StopCoroutine("ShakeLoop");
                return;
            }

            // For example, a power of 1 and a step of 0.04 give a random offset of up to 0.04 in
            // length; the world position moves by seven times that, up to 0.28, and the UI camera
            // moves by up to 0.04.
            Vector2 _shakeAmt = UnityEngine.Random.insideUnitCircle * m_ShakePower * m_ShakePowerAdd;

            // 카메라 시작 위치에 난수 만큼 변경
            if (AndroidButton_Manager.GetInstance().Get_StateCount() > 0)
            {
                transform.position = new Vector3(m_DamageStartPos.x + _shakeAmt.x * 7, m_DamageStartPos.y + _shakeAmt.y * 7, m_DamageStartPos.z);
            }
            else
            {
                m_CameraTarget.position = new Vector3(m_DamageStartPos.x + _shakeAmt.x * 7, m_DamageStartPos.y + _shakeAmt.y * 7, m_DamageStartPos.z);
            }

            m_UICamera.transform.position = new Vector3(m_DamageUIStartPos.x + _shakeAmt.x, m_DamageUIStartPos.y + _shakeAmt.y, m_DamageUIStartPos.z);
        }
    }

    
}
