/*
 * Lets the player fit a spring into the pendant and then drag the pendant around its pivot like a
 * dial. Set_Press_Pendant_A records a reference angle when the pendant is pressed. While the
 * pendant is held, Update turns each pointer move into a signed angle change and adds it to a
 * running total, and Set_Release_Pendant_A stops the tracking. When the total reaches 810 degrees
 * clockwise, the pendant locks at -90 degrees, m_SuccessFunc(1) is called and hint 5 is cleared.
 */
using UnityEngine;

public class S18_Popup_4: UI_Popup_Base
{
    [ SerializeField ] private GameObject m_Pendant_A;
    private bool m_isSelect_Pendant_A = false;

    private Camera m_UICamera;
    private Vector3 m_UITouchPos;

    /// <summary>
    /// Offset between the pointer's angle and the pendant's z rotation at press time, so grabbing
    /// the pendant does not make it jump to the pointer.
    /// </summary>
    private float m_StartZ;

    private float m_CurAngle;
    /// <summary>
    /// Running total of rotation: clockwise drags make it negative, and it is clamped between -810
    /// and 0.
    /// </summary>
    private float m_AddRotateAngle;

    private float m_RotateAngle;

    private bool m_isSuccess;

    private void Start()
    {
        m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
    }
    #region Function
    public void Set_Spring()
    {
        if(Inventory.Shared.IsUsingItem("s8_spring"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Pendant_A.SetActive(true);
            // Turning off this popup's own collider stops the spring from being fitted a second
            // time.
            GetComponent<Collider2D>().enabled = false;
            m_SuccessFunc(0);
        }
    }
    #endregion
    #region Input_Func

    private Vector3 _touchPos;

    private void Update()
    {
        // Once solved, the pendant ignores all further input.
        if(m_isSuccess) return;

        //펜던트A를 선택했고 Touch Pos는 현재 터치위치 현재 터치위치가 이전 터치 위치와 다를때 같으면 회전값 반환됨.)
        if ( m_isSelect_Pendant_A && Vector3.Distance(_touchPos, m_UICamera.ScreenToWorldPoint(Input.mousePosition)) >0.001f)
        {
            // 매 회전마다 이전 터치한 위치를 갱신
            if (m_AddRotateAngle <= 0 && m_AddRotateAngle >= -810)
            {
                _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
                // 1. 증가한 Z각도 구하기(현재 터치위치 펜던트 각도 - 수정된 시작 각도)
                float rotate01 = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
                // Example: the pendant is at the origin with z = 0 and is pressed at (1, 0), so
                // getAngle gives 90, m_StartZ = 90 and m_CurAngle = 0. Moving to (0, -1) gives
                // getAngle 180, so rotate = 180 - 180 - 90 = -90, a quarter turn clockwise.
                float rotate = 180f - rotate01 - m_StartZ;
                // getAngle jumps between +180 and -180 when the pointer passes directly below the
                // pivot, so the raw change can be close to ±360. The branches below shift changes
                // beyond ±300 by 360, so 179 to -179 gives a raw change of 358, which is counted
                // as -2. Rotate still uses the raw value, which ends at the same orientation.
                m_RotateAngle = rotate - m_CurAngle;
                // 2. Z각도에 증가한 Z각도 더해주기.
                m_CurAngle = rotate;

                // 터치 위치에 따른 처리
                if (m_RotateAngle > 0 && m_RotateAngle < 300) m_AddRotateAngle += m_RotateAngle;
                else if (m_RotateAngle > -300 && m_RotateAngle < 0) m_AddRotateAngle += m_RotateAngle;
                else if (m_RotateAngle >= 300 && m_RotateAngle <= 360) m_AddRotateAngle += m_RotateAngle - 360;
                else if (m_RotateAngle >= -360 && m_RotateAngle <= -300) m_AddRotateAngle += m_RotateAngle + 360;

                //터치 중간에 초과되면...
                if (m_AddRotateAngle > 0)
                {
                    // Dragging back counter-clockwise past the start holds the total at 0 and
                    // resets the pendant to its unrotated pose.
                    m_AddRotateAngle = 0;
                    m_Pendant_A.transform.localEulerAngles = new Vector3(0f, 0f, 0f); // 수정된 시작 각도.
                }
                else if (m_AddRotateAngle <= -810)
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                    // -810 is two and a quarter clockwise turns, so -810 modulo 360 is -90, which
                    // matches the final pose.
                    m_AddRotateAngle = -810;
                    m_Pendant_A.transform.localEulerAngles = new Vector3(0f, 0f, -90f); // 수정된 시작 각도.
                    m_isSuccess = true;
                    m_SuccessFunc(1);
                    Hint_Controller.GetInstance().Set_HintClear(5);
                }
                else m_Pendant_A.transform.Rotate(new Vector3(0f, 0f, m_RotateAngle));
            }
        }
    }

    // INPUT_C_버튼 관련 함수
    public void Set_Press_Pendant_A()
    {
        if (m_isSuccess) 
            return;
        
        m_isSelect_Pendant_A = true;

        //터치를 눌렀을 때의 시작 각도 측정.
        _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
        // 2. 처음 터치한 시작점 각도 구하기
        float rotate01 = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
        // Subtracting the current z makes m_CurAngle on the next line equal that z, so the first
        // drag frame measures change from the pendant's existing pose.
        m_StartZ = 180f - rotate01 - m_Pendant_A.transform.localEulerAngles.z; // 수정된 펜던트 각도
        m_CurAngle = 180f - rotate01 - m_StartZ;
    }

    public void Set_Release_Pendant_A()
    {
        m_isSelect_Pendant_A = false;
    }

    //기준점(x1, y1)과 대상위치(X2, Y2)
    private float getAngle(float x1, float y1, float x2, float y2)
    {
        float x = x2 - x1;
        float y = y2 - y1;
        // Atan2 receives (x, y) rather than (y, x), so the angle is measured from the +Y axis and
        // grows clockwise: up is 0, right is 90 and straight down is ±180.
        float angle = Mathf.Atan2(x, y);
        float dgree = angle * Mathf.Rad2Deg;
        return dgree;
    }

    #endregion
}
