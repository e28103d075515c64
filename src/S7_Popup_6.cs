/*
 * Lets the player place a pendant with an item, then spin it by dragging around its centre.
 * Set_Press_Pendant_A records a baseline angle, Update turns each pointer move into a rotation
 * step and adds it to a total kept between -720 and 0, and Set_Release_Pendant_A ends the drag. At
 * -720, which is two full turns, m_isSuccess locks all input and step 1 is reported.
 */
using UnityEngine;

/**
 * S7_Popup_6.cs
 * 스테이지 7 에서 6번 패널
 */
public class S7_Popup_6 : UI_Popup_Base
{
    public GameObject m_Pendant;

    bool m_isSelect_Pendant_A = false;

    Camera m_UICamera = null;
    Vector3 m_UITouchPos;

    float m_StartZ;
    float m_CurAngle;
    float m_AddRotateAngle;

    float m_RotateAngle = 0f;

    bool m_isSuccess = false;

    private void Start()
    {
        this.m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
    }

    public void Set_Pendant()
    {
        if(Inventory.Shared.IsUsingItem("s7_pendant"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen); // #006_28

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            this.m_Pendant.SetActive(true);

            this.m_SuccessFunc(0);
        }
    }

    Vector3 _touchPos;
    void Update()
    {
        if(m_isSuccess)
            return;

        // Runs only while dragging, and only when the pointer has moved more than 0.001 world
        // units since the last handled position.
        if (m_isSelect_Pendant_A && Vector3.Distance(_touchPos, this.m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f && m_AddRotateAngle <= 0 && m_AddRotateAngle >= -720f)
        {
            _touchPos = this.m_UICamera.ScreenToWorldPoint(Input.mousePosition);
            float cur_angle = getAngle(this.m_Pendant.transform.position.x, this.m_Pendant.transform.position.y, _touchPos.x, _touchPos.y);

            float angle = 180 - cur_angle - this.m_StartZ;

            m_RotateAngle = angle - m_CurAngle;
            m_CurAngle = angle;

            // A step of 300 degrees or more means the pointer crossed the ±180 seam of getAngle,
            // so 360 is removed or added: a raw step of 350 counts as -10. Rotate still applies
            // the raw step, which looks the same because a full turn changes nothing.
            if(m_RotateAngle > 0f && m_RotateAngle < 300f)
                m_AddRotateAngle += m_RotateAngle;
            else if(m_RotateAngle > -300f && m_RotateAngle < 0f)
                m_AddRotateAngle += m_RotateAngle;
            else if(m_RotateAngle >= 300f && m_RotateAngle <= 360f)
                m_AddRotateAngle += m_RotateAngle - 360f;
            else if(m_RotateAngle >= -360f && m_RotateAngle <= -300f)
                m_AddRotateAngle += m_RotateAngle + 360f;
                    
            if(m_AddRotateAngle > 0f)
            {
                m_AddRotateAngle = 0f;
                m_Pendant.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            else if(m_AddRotateAngle <= -720f)
            {
                m_AddRotateAngle = -720f;
                m_Pendant.transform.localEulerAngles = new Vector3(0, 0, 0);
                m_isSuccess = true;
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_31_s74); // #006_31

                this.m_SuccessFunc(1);
            }
            else
                m_Pendant.transform.Rotate(Vector3.forward * m_RotateAngle);
        }
    }

    public void Set_Press_Pendant_A()
    {
        if(m_isSuccess)
            return;
            
        this.m_isSelect_Pendant_A = true;

        this._touchPos = this.m_UICamera.ScreenToWorldPoint(Input.mousePosition);
        float cur_angle = getAngle(this.m_Pendant.transform.position.x, this.m_Pendant.transform.position.y, this._touchPos.x, _touchPos.y);
        // Chosen so that the baseline angle equals the pendant's current local Z, which lets a new
        // drag continue from wherever the pendant was left.
        m_StartZ = 180f - cur_angle - this.m_Pendant.transform.localEulerAngles.z;
        m_CurAngle = 180f - cur_angle - m_StartZ;
    }


    public void Set_Release_Pendant_A()
    {
        this.m_isSelect_Pendant_A = false;
    }

    float getAngle(float x1, float y1, float x2, float y2)
     {
         float angle;
         float dx = x2 - x1;
         float dy = y2 - y1;
          
         // Arguments are passed as (dx, dy), so the angle is measured clockwise from straight up:
         // a point directly to the right gives 90, and a point directly below gives 180. 57.29578
         // converts radians to degrees.
         angle = Mathf.Atan2(dx, dy);
         angle *= 57.29578f;
          
         return angle;
     }
}
