/*
 * Wardrobe inner lock with a pendant that is turned by dragging. Using s6_oil removes the stain,
 * and using s6_pipe swaps the latch for the pendant; the pendant can't be grabbed while the stain
 * is shown. A press on the pendant records the drag start, and Update then turns the pendant with
 * the touch point each frame. Four net turns (1440 degrees) light the LED and report step 2. After
 * that, Set_Open_Door hides the lock parts, shows the open door and reports step 3.
 */
using UnityEngine;

public class S6_Popup_3 : UI_Popup_Base
{
    [SerializeField] GameObject m_Door;
    [SerializeField] GameObject m_Board;
    [SerializeField] GameObject m_Stain;
    [SerializeField] GameObject m_Latch_1;
    public GameObject m_Pendant_A;
    [SerializeField] GameObject m_Pendant_A_Shadow;
    [SerializeField] GameObject m_Led;
    [SerializeField] GameObject m_DoorHandle;
    [SerializeField] GameObject m_Door_Open;

    bool m_isSelect_Pendant_A;

    Camera m_UICamera;
    Vector3 m_UITouchPos;

    /// <summary>
    /// Offset chosen at press time so that 180 - touch angle - m_StartZ starts out equal to the
    /// pendant's current z angle.
    /// </summary>
    float m_StartZ;
    /// <summary>
    /// Last pointer angle, expressed in the pendant's own z frame.
    /// </summary>
    float m_CurAngle;
    /// <summary>
    /// Net turning since the first grab, kept between 0 and 1440. It is not reset on release, so
    /// progress carries over between drags.
    /// </summary>
    float m_AddRotateAngle;
    float m_RotateAngle;
    /// <summary>
    /// This class's own completion flag; once set, it ends all drag handling in Update.
    /// </summary>
    bool m_isSuccess;

    Vector3 _touchPos;


    private void Start()
    {
        // Looks up a scene object named "Camera" to convert touch positions into world space.
        m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
    }

    public void Set_Pendant()
    {
        if (Inventory.Shared.IsUsingItem("s6_pipe"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Latch_1.SetActive(false);
            m_Pendant_A.SetActive(true);
            m_Pendant_A_Shadow.SetActive(true);
            m_SuccessFunc(1);
            Hint_Controller.GetInstance().Set_HintClear(4);
        }
        else if (Inventory.Shared.IsUsingItem("s6_oil"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Stain.SetActive(false);
            m_SuccessFunc(0);
            Hint_Controller.GetInstance().Set_HintClear(5);
        }
    }

    private void Update()
    {
        if (m_isSuccess) return;
        if (m_isSelect_Pendant_A == true)
        {
            // Skips frames in which the pointer hasn't moved.
            if(Vector3.Distance(_touchPos, m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f)
            {
                // Always true until success, because the clamps below keep m_AddRotateAngle within
                // 0..1440.
                if (m_AddRotateAngle >= 0 && m_AddRotateAngle <= 1440f)
                {
                    _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
                    float tempAngle = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
                    // Worked case: atan2 jumps from 179 to -179 as the pointer crosses straight
                    // below the pendant. newAngle then rises by 358, and the step is folded to -2
                    // below.
                    float newAngle = 180 - tempAngle - m_StartZ;
                    m_RotateAngle = newAngle - m_CurAngle;
                    m_CurAngle = newAngle;

                    // Folds the raw difference into a small step. Magnitudes under 300 are taken
                    // as they are, 300 to 360 are wrapped by 360, and larger jumps are ignored.
                    if (m_RotateAngle > 0 && m_RotateAngle < 300)
                    {
                        m_AddRotateAngle += m_RotateAngle;
                    }
                    else if (m_RotateAngle > -300 && m_RotateAngle < 0)
                    {
                        m_AddRotateAngle += m_RotateAngle;
                    }
                    else if (m_RotateAngle >= 300 && m_RotateAngle <= 360)
                    {
                        m_AddRotateAngle += m_RotateAngle - 360;
                    }
                    else if (m_RotateAngle >= -360 && m_RotateAngle <= -300)
                    {
                        m_AddRotateAngle += m_RotateAngle + 360;
                    }

                    // Turning back past the start resets the count and snaps both sprites to 0
                    // degrees.
                    if (m_AddRotateAngle < 0)
                    {
                        m_AddRotateAngle = 0;
                        m_Pendant_A.transform.localEulerAngles = new Vector3(0, 0, 0);
                        m_Pendant_A_Shadow.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                    else if (m_AddRotateAngle > 1440)
                    {
                        // Passing four full turns completes the lock: both sprites snap to 0, the
                        // LED lights and step 2 is reported.
                        m_AddRotateAngle = 1440;
                        m_Pendant_A.transform.localEulerAngles = new Vector3(0, 0, 0);
                        m_Pendant_A_Shadow.transform.localEulerAngles = new Vector3(0, 0, 0);
                        m_isSuccess = true;
                        m_Led.SetActive(true);
                        m_SuccessFunc(2);
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
                    }
                    else
                    {
                        // Rotates by the raw difference, not the folded step; a 358 degree turn
                        // leaves the same orientation as -2.
                        m_Pendant_A.transform.Rotate(new Vector3(0, 0, m_RotateAngle));
                        m_Pendant_A_Shadow.transform.Rotate(new Vector3(0, 0, m_RotateAngle));
                    }
                }
            }
        }
    }

    public void Set_Press_Pendant_A()
    {
        // Grabbing is refused after completion and until the oil has cleared the stain.
        if (m_isSuccess || m_Stain.activeSelf) return;
        m_isSelect_Pendant_A = true;
        _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);

        float tempAngle = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
        // Worked case: a touch angle of 30 and a pendant z of 90 give m_StartZ 60, so m_CurAngle
        // starts at 180 - 30 - 60 = 90.
        m_StartZ = 180 - tempAngle - m_Pendant_A.transform.localEulerAngles.z;
        m_CurAngle = 180 - tempAngle - m_StartZ;
    }

    public void Set_Release_Pendant_A()
    {
        // Release only stops tracking; the accumulated turning is kept.
        m_isSelect_Pendant_A = false;
    }
    /// <summary>
    /// Atan2(dx, dy) with x first measures the direction from the first point to the second from
    /// the up axis, in degrees from -180 to 180. For example, (0,1) gives 0 and (1,0) gives 90.
    /// </summary>
    private float getAngle(float x1, float y1, float x2, float y2)
    {
        float dx = x2 - x1;
        float dy = y2 - y1;

        float rad = Mathf.Atan2(dx, dy);
        float angle = rad * Mathf.Rad2Deg;

        return angle;
    }

    /// <summary>
    /// Maps a world point seen by Camera.main to the same screen spot in the UI camera's world
    /// space.
    /// </summary>
    Vector3 Get_UICameraPos(Vector3 _worldPos)
    {
        Vector2 _startPos = Camera.main.WorldToScreenPoint(_worldPos);
        return m_UICamera.ScreenToWorldPoint(new Vector2(_startPos.x, _startPos.y));
    }

    public void Set_Open_Door()
    {
        // Opening works only after the pendant has been turned four times.
        if(m_isSuccess)
        {
            m_Door.SetActive(false);
            m_Board.SetActive(false);
            m_Stain.SetActive(false);
            m_Latch_1.SetActive(false);
            m_Pendant_A.SetActive(false);
            m_Pendant_A_Shadow.SetActive(false);
            m_Led.SetActive(false);
            m_DoorHandle.SetActive(false);
            m_Door_Open.SetActive(true);
            m_SuccessFunc(3);
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
        }
    }

    public void Get_Item()
    {
        // Reports step 4.
        m_SuccessFunc(4);
    }
}
