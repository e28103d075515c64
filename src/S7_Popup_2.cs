/*
 * Runs a dial puzzle: once Set_Pendant places the pendant, the player drags it around its centre.
 * Set_Press_Pendant_A records the grab angle, Update turns each pointer move into a signed angle
 * step and adds it to m_AddRotateAngle, and Set_Release_Pendant_A stops tracking. When the total
 * passes 1080 degrees (three full turns), the puzzle reports success through m_SuccessFunc(1) and
 * swaps the LEDs.
 */
using COMMON;
using UnityEngine;
using static COMMON.Common;

public class S7_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    GameObject m_Pendant_A;
    [SerializeField]
    GameObject m_RedLed;
    [SerializeField]
    GameObject m_GreenLed;

    bool m_isSelect_Pendant_A = false;

    Camera m_UICamera;
    Vector3 m_UITouchPos;

    /// <summary>
    /// m_StartZ is the offset between the pointer's angle and the pendant's rotation at grab time,
    /// m_CurAngle is the pendant angle implied by the last pointer sample, m_RotateAngle is the
    /// latest step, and m_AddRotateAngle is the running total clamped to 0..1080.
    /// </summary>
    float m_StartZ;
    float m_CurAngle;
    float m_AddRotateAngle;
    float m_RotateAngle;

    Vector3 _touchPos;

#region << Public Method >>
    public S7_Popup_2()
    {

    }

    void Start()
    {
        m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
    }
    public void Set_Pendant()
    {
        if (Inventory.Shared.IsUsingItem("s7_lever"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Pendant_A.SetActive(true);
            m_SuccessFunc(0);
            // Disabling the collider keeps the lever from being applied twice.
            GetComponent<Collider2D>().enabled = false;
        }
    }

    private void Update()
    {
        if (m_IsSuccess) return;

        if (m_isSelect_Pendant_A)
        {
            // Skips frames where the pointer hasn't moved, so no zero-size steps are processed.
            if(Vector3.Distance(_touchPos, m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f)
            {
                if (m_AddRotateAngle >= 0 && m_AddRotateAngle <= 1080)
                {
                    _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
                    float _angle = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
                    float _curAngle = 180 - _angle - m_StartZ;

                    m_RotateAngle = _curAngle - m_CurAngle;
                    m_CurAngle = _curAngle;

                    // getAngle jumps by about 360 where atan2 wraps, so steps of 300 or more in
                    // either direction are read as the short way round, e.g. 358 becomes -2 and
                    // -358 becomes +2; steps of exactly 0 add nothing.
                    if (m_RotateAngle > 0 && m_RotateAngle < 300)
                    {
                        m_AddRotateAngle += m_RotateAngle;
                    }
                    else if (m_RotateAngle > -300 && m_RotateAngle < 0)
                    {
                        m_AddRotateAngle += m_RotateAngle;
                    }
                    else if (m_RotateAngle >= 300 && m_RotateAngle <= 360f)
                    {
                        m_AddRotateAngle += m_RotateAngle - 360;
                    }
                    else if (m_RotateAngle >= -360f && m_RotateAngle <= -300)
                    {
                        m_AddRotateAngle += m_RotateAngle + 360;
                    }

                    // Turning backwards past the start clamps the total to 0 and snaps the pendant
                    // upright, so only forward progress counts.
                    if (m_AddRotateAngle < 0)
                    {
                        m_AddRotateAngle = 0;
                        m_Pendant_A.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (m_AddRotateAngle > 1080)
                    {
                        m_AddRotateAngle = 1080;
                        m_Pendant_A.transform.localEulerAngles = new Vector3(0, 0, 0);

                        m_IsSuccess = true;
                        m_RedLed.SetActive(false);
                        m_GreenLed.SetActive(true);
                        
                        m_SuccessFunc(1);

                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Pliers);
                    }
                    else
                    {
                        // The raw step is applied even when it was wrapped above, which is
                        // visually the same rotation because 358 and -2 degrees coincide modulo
                        // 360.
                        m_Pendant_A.transform.Rotate(new Vector3(0, 0, m_RotateAngle));
                    }
                }
            }
        }
    }

    public void Set_Press_Pendant_A()
    {
        if (m_IsSuccess) return;

        m_isSelect_Pendant_A = true;

        _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);

        float _angle = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
        // This offset makes m_CurAngle equal the pendant's current z rotation, so the first drag
        // step measures only pointer movement and doesn't snap the pendant.
        m_StartZ = 180 - _angle - m_Pendant_A.transform.localEulerAngles.z;
        m_CurAngle = 180 - _angle - m_StartZ;
    }

    public void Set_Release_Pendant_A()
    {
        m_isSelect_Pendant_A = false;
    }

    float getAngle(float x1, float y1, float x2, float y2)
    {
        float dx = x2 - x1;
        float dy = y2 - y1;
 
        // The arguments are (dx, dy), not (dy, dx), so the angle is measured clockwise from +Y: a
        // point straight above gives 0 and one to the right gives 90.
        float rad = Mathf.Atan2(dx, dy);
        float degree = rad * Mathf.Rad2Deg;
 
        return degree;
    }

    Vector3 Get_UICameraPos(Vector3 _worldPos)
    {
        var _viewPos = Camera.main.WorldToScreenPoint(_worldPos);
        return m_UICamera.ScreenToWorldPoint(new Vector2(_viewPos.x, _viewPos.y));
    }

#endregion

}
