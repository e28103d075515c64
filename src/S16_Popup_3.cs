/*
 * Lets the player turn a pendant by dragging around it once Set_Gimic has enabled it. A press
 * records the pointer angle, and Update then adds each frame's angle change to m_AddRotateAngle
 * and rotates the pendant until release. A total past 720 degrees, two full turns, marks success,
 * resets the pendant's rotation and sends index 0 to m_SuccessFunc.
 */
using System;
using UnityEngine;

public class S16_Popup_3 : UI_Popup_Base
{
    public GameObject m_Pendant_A;
    private Camera m_UICamera;
    private Vector3 _touchPos;

    private bool m_isSelect_Pendant_A;

    private Vector3 m_UITouchPos;

    private float m_StartZ;

    private float m_CurAngle;

    /// <summary>
    /// Running total of turned degrees, held between 0 and 720.
    /// </summary>
    private float m_AddRotateAngle;

    private float m_RotateAngle;

    private bool m_isSuccess;

    private Boolean m_OnGear = false;

    private void Start()
    {
        m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
         
    }

    private void Update()
    {
        if (this.m_isSuccess)
        {
            return;
        }
        if (m_OnGear == false)
        {
            return;
        }
        if (this.m_isSelect_Pendant_A && Vector3.Distance(_touchPos, this.m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f && this.m_AddRotateAngle >= 0f && this.m_AddRotateAngle <= 720f)
        {
            this._touchPos = this.m_UICamera.ScreenToWorldPoint(Input.mousePosition);
            float curDegree = this.getAngle(this.m_Pendant_A.transform.position.x, this.m_Pendant_A.transform.position.y, this._touchPos.x, this._touchPos.y);
            // getAngle grows clockwise from straight up, so this angle grows as the pointer moves
            // counterclockwise; m_StartZ aligns it with the pendant's z rotation at press time.
            float angle = 180f - curDegree - this.m_StartZ;
            this.m_RotateAngle = angle - this.m_CurAngle;
            this.m_CurAngle = angle;
            // Atan2 jumps by 360 when the pointer crosses straight down, so deltas of 300 to 360
            // in size are taken the short way round. For example, curDegree going from 179 to -179
            // gives a delta of 358, which adds -2. A delta of exactly 0 adds nothing.
            if (this.m_RotateAngle > 0f && this.m_RotateAngle < 300f)
            {
                this.m_AddRotateAngle = this.m_AddRotateAngle + this.m_RotateAngle;
            }
            else if (this.m_RotateAngle > -300f && this.m_RotateAngle < 0f)
            {
                this.m_AddRotateAngle = this.m_AddRotateAngle + this.m_RotateAngle;
            }
            else if (this.m_RotateAngle >= 300f && this.m_RotateAngle <= 360f)
            {
                this.m_AddRotateAngle = this.m_AddRotateAngle + (this.m_RotateAngle - 360f);
            }
            else if (this.m_RotateAngle >= -360f && this.m_RotateAngle <= -300f)
            {
                this.m_AddRotateAngle = this.m_AddRotateAngle + (this.m_RotateAngle + 360f);
            }
            // Dragging back below 0 clamps the total and snaps the pendant to zero rotation, so
            // backward turns store no negative progress.
            if (this.m_AddRotateAngle < 0f)
            {
                this.m_AddRotateAngle = 0f;
                this.m_Pendant_A.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                return;
            }
            else if (this.m_AddRotateAngle > 720f)
            {
                // Once past 720 the puzzle is done, and m_isSuccess stops both Update and further
                // presses.
                this.m_AddRotateAngle = 720f;
                this.m_Pendant_A.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                this.m_isSuccess = true;
                m_SuccessFunc.Invoke(0);
                Hint_Controller.GetInstance().Set_HintClear(1);
                return;
            }
            else
            {
                this.m_Pendant_A.transform.Rotate(new Vector3(0f, 0f, this.m_RotateAngle));
            }
        }
    }

    public void Set_Press_Pendant_A()
    {
        if (this.m_isSuccess)
        {
            return;
        }
        if (m_OnGear == false)
        {
            return;
        }
        this.m_isSelect_Pendant_A = true;
        this._touchPos = this.m_UICamera.ScreenToWorldPoint(Input.mousePosition);
        float curDegree = this.getAngle(this.m_Pendant_A.transform.position.x, this.m_Pendant_A.transform.position.y, this._touchPos.x, this._touchPos.y);
        // This is chosen so that m_CurAngle starts equal to the pendant's current z rotation, and
        // the first delta is only the pointer's movement.
        this.m_StartZ = 180f - curDegree - this.m_Pendant_A.transform.localEulerAngles.z;
        this.m_CurAngle = 180f - curDegree - this.m_StartZ;
    }

    public void Set_Release_Pendant_A()
    {
        this.m_isSelect_Pendant_A = false;
    }

    /// <summary>
    /// Gives the angle in degrees of the vector from the first point to the second, measured from
    /// +Y toward +X; 57.29578 is degrees per radian.
    /// </summary>
    private float getAngle(float x1, float y1, float x2, float y2)
    {
        float dx = x2 - x1;
        float dy = y2 - y1;
        float rad = Mathf.Atan2(dx, dy);
        float deg = rad * 57.29578f;
        return deg;
    }

    private Vector3 Get_UICameraPos(Vector3 _worldPos)
    {
        Vector2 mainCamPoint = UnityEngine.Camera.main.WorldToScreenPoint(_worldPos);
        Vector3 pos = this.m_UICamera.ScreenToWorldPoint(new Vector2(mainCamPoint.x, mainCamPoint.y));
        return pos;
    }

    /// <summary>
    /// This is the only place m_OnGear becomes true; until then Update and presses return early.
    /// </summary>
    public override void Set_Gimic(int _index = 0)
    {
        m_OnGear = true;
    }
}
