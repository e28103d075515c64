/*
 * Drives a rotary handle puzzle. Set_Pendant accepts the "s3_lever_3" item, reveals the handle and
 * turns off this popup's collider. Set_Press_Pendant_A captures the handle's current angle
 * relative to the pointer. While the handle is pressed, Update turns each pointer move into an
 * angle change, removes the ±360 jumps, rotates the handle and adds the change to
 * m_AddRotateAngle. That total is kept at or below 0, and reaching -720 (two full turns) solves
 * the puzzle.
 */
using UnityEngine;

public class S13_Popup_5 : UI_Popup_Base
{
    public GameObject m_Handle;
    public GameObject m_Error;
    public GameObject m_Cur;

    private bool m_isSelect_Pendant_A;
    private Camera m_UICamera;
    private Vector3 m_UITouchPos;
    private float m_StartZ;
    private float m_CurAngle;
    /// <summary>
    /// Running sum of unwrapped angle changes since the first press, kept between -720 and 0.
    /// </summary>
    private float m_AddRotateAngle;
    private float m_RotateAngle;
    /// <summary>
    /// This class's own solved flag, separate from m_IsSuccess, so solving here does not touch that
    /// field.
    /// </summary>
    private bool m_isSuccess;

    private void Start()
    {
        // The camera is looked up by the object name "Camera". It must exist before the handle is
        // pressed, because every pointer conversion uses it.
        m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
    }

    public void Set_Pendant()
    {
        if (Inventory.Shared.IsUsingItem("s3_lever_3") == true)
        {
            // ЛчПюЕх
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_Handle.SetActive(true);
            GetComponent<Collider2D>().enabled = false;

            m_SuccessFunc(0);
        }
    }

    private Vector3 _touchPos;

    private void Update()
    {
        if (m_isSuccess == true)
            return;

        // Only runs while the handle is pressed and the pointer has moved more than 0.001 world
        // units since the last sample.
        if (m_isSelect_Pendant_A == true && Vector3.Distance(_touchPos, m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f &&
            m_AddRotateAngle <= 0 && m_AddRotateAngle >= -720)
        {
            _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
            float angle = getAngle(m_Handle.transform.position.x, m_Handle.transform.position.y, _touchPos.x, _touchPos.y);
            // Subtracting m_StartZ, captured at press time, makes the drag continue from the
            // handle's existing rotation.
            float _totalz = 180.0f - angle - m_StartZ;

            m_RotateAngle = _totalz - m_CurAngle;
            m_CurAngle = _totalz;

            // Atan2 jumps by about 360 where it wraps. For example, moving from angle 179 to -179
            // changes _totalz by +358, which the third branch counts as -2. Changes of 360 or more
            // in either direction are dropped.
            if (m_RotateAngle > 0f && m_RotateAngle < 300f)
                m_AddRotateAngle += m_RotateAngle;
            else if (m_RotateAngle > -300f && m_RotateAngle < 0f)
                m_AddRotateAngle += m_RotateAngle;
            else if (m_RotateAngle >= 300f && m_RotateAngle <= 360f)
                m_AddRotateAngle += m_RotateAngle - 360f;
            else if (m_RotateAngle >= -360f && m_RotateAngle <= -300f)
                m_AddRotateAngle += m_RotateAngle + 360f;

            // A positive total is clamped back to 0 and the handle is snapped to zero rotation.
            if (m_AddRotateAngle > 0)
            {
                m_AddRotateAngle = 0;
                m_Handle.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
            else if (m_AddRotateAngle <= -720)
            {
                // ЛчПюЕх
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_31_s74);

                // -720 is two full turns. The handle snaps to zero rotation and m_isSuccess stops
                // Update and further presses.
                m_AddRotateAngle = -720f;
                m_Handle.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                m_isSuccess = true;
                m_Cur.SetActive(false);
                m_Error.SetActive(true);

                Hint_Controller.GetInstance().Set_HintClear(4);

                m_SuccessFunc(1);
            }
            else
            {
                // The handle rotates by the raw change, not the unwrapped one. A 358 turn and a -2
                // turn leave it at the same orientation.
                m_Handle.transform.Rotate(new Vector3(0f, 0f, m_RotateAngle));
            }
        }
    }

    public void Set_Press_Pendant_A()
    {
        if (m_isSuccess == true)
            return;

        m_isSelect_Pendant_A = true;
        _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
        float angle = getAngle(m_Handle.transform.position.x, m_Handle.transform.position.y, _touchPos.x, _touchPos.y);
        // This choice of m_StartZ makes m_CurAngle equal the handle's current z: 180 - angle -
        // (180 - angle - z) = z.
        m_StartZ = 180.0f - angle - m_Handle.transform.localEulerAngles.z;
        m_CurAngle = 180.0f - angle - m_StartZ;
    }

    public void Set_Release_Pendant_A()
    {
        m_isSelect_Pendant_A = false;
    }

    /// <summary>
    /// Atan2(x, y) with the arguments in this order measures from the +y axis toward +x. For
    /// example, a point straight above gives 0 and one straight right gives 90. The factor 57.29578
    /// converts radians to degrees.
    /// </summary>
    private float getAngle(float x1, float y1, float x2, float y2)
    {
        float x = x2 - x1;
        float y = y2 - y1;
        float angle = Mathf.Atan2(x, y);
        float result = angle * 57.29578f;
        return result;
    }
}
