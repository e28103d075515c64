/*
 * Two popups for the next stage. S15_Popup_1 installs a handle from the s5_lever item and lets the
 * player turn it by dragging. Press and release callbacks toggle a drag flag, and on each frame
 * the pointer moves, Update turns its world position into an angle around the handle. The
 * accumulated turn shows a button after two full turns (-720 degrees). S15_Popup_10 shows a
 * battery when c2_hidden_battery is in use.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class S15_Popup_1 : UI_Popup_Base
{
    public GameObject m_Handle;
    public GameObject m_OnButton;


    private bool m_isSelect_Pendant_A = false;

    private Camera m_UICamera;
    private Vector3 m_UITouchPos;
    private float m_StartZ;

    /// <summary>
    /// Pointer angle from the previous sample, in the handle's rotation frame. Update subtracts it
    /// from the new angle to get the per-frame turn.
    /// </summary>
    private float m_CurAngle;

    /// <summary>
    /// Running total of the turn, kept between 0 and -720. Reaching -720 solves the puzzle.
    /// </summary>
    private float m_AddRotateAngle;
    private float m_RotateAngle;

    private bool m_isSuccess = false;


    Vector3 _touchPos;


    private void Start()
    {
        m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
    }



    public void Set_Pendant()
    {
        if (Inventory.Shared.IsUsingItem("s5_lever") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Handle.SetActive(true);
            GetComponent<Collider2D>().enabled = false;
            m_SuccessFunc(0);
        }
    }

    private void Update()
    {
        if (m_isSuccess == true)
        {
            return;
        }

        // Runs only while the handle is held and the pointer has moved more than 0.001 world units
        // since the last sample.
        if (m_isSelect_Pendant_A == true && Vector3.Distance(_touchPos, m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f)
        {
            if (m_AddRotateAngle <= 0 && m_AddRotateAngle >= -720f)
            {
                _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
                float _curAngle = getAngle(m_Handle.transform.position.x, m_Handle.transform.position.y, _touchPos.x, _touchPos.y);
                float _angle = 180 - _curAngle - m_StartZ;
                // Atan2 wraps at plus or minus 180 degrees, so crossing that line makes the raw
                // difference jump by about 360. The branches below undo the jump. Example: a
                // bearing going from 179 to -179 gives m_RotateAngle 358, which falls in 300 to
                // 360 and adds -2 instead.
                m_RotateAngle = _angle - m_CurAngle;

                m_CurAngle = _angle;

                //정방향, 역방향 계산
                if (m_RotateAngle > 0 && m_RotateAngle < 300f)
                {
                    m_AddRotateAngle += m_RotateAngle;
                }
                else if (m_RotateAngle > -300f && m_RotateAngle < 0)
                {
                    m_AddRotateAngle += m_RotateAngle;
                }
                else if (m_RotateAngle >= 300f && m_RotateAngle <= 360f)
                {
                    m_AddRotateAngle += m_RotateAngle - 360f;
                }
                else if (m_RotateAngle >= -360f && m_RotateAngle <= -300f)
                {
                    m_AddRotateAngle += m_RotateAngle + 360f;
                }


                // Turning back past the start is clamped to 0, and the handle snaps to zero
                // rotation.
                if (m_AddRotateAngle > 0)
                {
                    m_AddRotateAngle = 0;
                    m_Handle.transform.localEulerAngles = new Vector3(0f, 0, 0);
                }
                else if (m_AddRotateAngle <= -720)  //2바퀴
                {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    m_AddRotateAngle = -720f;
                    m_Handle.transform.localEulerAngles = new Vector3(0f, 0, 0);
                    m_isSuccess = true;
                    m_OnButton.SetActive(true);
                    Hint_Controller.GetInstance().Set_HintClear(0);
                }
                else
                {
                    m_Handle.transform.Rotate(new Vector3(0, 0, m_RotateAngle));
                }
            }
        }
    }

    public void Set_Press_Pendant_A()
    {
        if(m_isSuccess == true)
        {
            return;
        }

        m_isSelect_Pendant_A = true;

        _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
        float _startAngle = getAngle(m_Handle.transform.position.x, m_Handle.transform.position.y, _touchPos.x, _touchPos.y);

        // m_StartZ folds in the handle's current z rotation. As a result m_CurAngle starts equal
        // to that rotation, and the first drag step is measured from where the handle already is.
        m_StartZ = 180 - _startAngle - m_Handle.transform.localEulerAngles.z;
        m_CurAngle = 180 - _startAngle - m_StartZ;
    }

    public void Set_Button()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
        m_OnButton.SetActive(false);
        m_SuccessFunc(1);
    }

    public void Set_Release_Pendant_A()
    {
        m_isSelect_Pendant_A = false;
    }

    /// <summary>
    /// Returns the bearing from (x1, y1) to (x2, y2) in degrees, between -180 and 180. Because the
    /// Atan2 arguments are swapped, it is measured from +Y toward +X: a point straight above gives
    /// 0, one to the right gives 90.
    /// </summary>
    private float getAngle(float x1, float y1, float x2, float y2)
    {
        float deltaX = x2 - x1;
        float deltaY = y2 - y1;

        float radian = Mathf.Atan2(deltaX, deltaY);

        float angle = radian * Mathf.Rad2Deg;

        return angle;
    }
}

/// <summary>
/// Battery socket. It ignores use once the battery shows. Otherwise c2_hidden_battery makes the
/// battery appear, plays two sounds together and reports 0.
/// </summary>
public class S15_Popup_10 : UI_Popup_Base
{
    [SerializeField]
    GameObject m_Battery;

    public void Use_SecretKey_Battery()
    {
        if(m_Battery.activeSelf == true)
        {
            return;
        }

        if (Inventory.Shared.IsUsingItem("c2_hidden_battery") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_Battery.SetActive(true);
            m_SuccessFunc(0);
        }
    }
}
