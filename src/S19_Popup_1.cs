/*
 * Lets the player attach a magnet to a key and drag it right along a fixed line to pull the key
 * out. Use_Magnet consumes the magnet item, shows the magnet and parents the key under it.
 * Magnet_Press starts drag tracking, Update then moves the magnet to the pointer's x every frame,
 * and Magnet_Release stops the tracking. Reaching the m_MagnetMaxX marker hides the magnet, grants
 * the magnet item and calls m_SuccessFunc(1).
 */
using UnityEngine;

public class S19_Popup_1 : UI_Popup_Base
{ 
    private UnityEngine.Camera m_UICamera;

    [ SerializeField ] private Collider2D m_KeyCollider;
    [ SerializeField ] private Transform m_Magnet;
    [ SerializeField ] private Transform m_MagnetMaxX;

    /// <summary>
    /// The magnet's world position at Awake: its x is the left limit of the track and its y is the
    /// fixed track height.
    /// </summary>
    private Vector2 m_StartPos;

    private eMagnetState m_MagnetState;
    /// <summary>
    /// 0 while the pointer is held and -1 otherwise; Update drags only while it is 0.
    /// </summary>
    private int m_DragIndex = -1;
    private enum eMagnetState
    {
        eNone,
        eTop,
        eMove
    }
    private void Awake()
    {
        m_UICamera = UnityEngine.GameObject.Find("Camera").GetComponent<Camera>();
        m_MagnetState = eMagnetState.eNone;
        m_StartPos = new Vector2(m_Magnet.position.x, m_Magnet.position.y);
    }
    #region Func
    public void Use_Magnet()
    {
        if(Inventory.Shared.IsUsingItem("s9_magnet"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_KeyCollider.enabled = false;
            m_Magnet.gameObject.SetActive(true);
            // Parenting the key to the magnet makes the key follow the magnet as it is dragged.
            m_KeyCollider.transform.SetParent(m_Magnet.transform);
            m_SuccessFunc(0);
            return;
        }
    }

    private void Press_Magnet()
    {
        if(m_IsSuccess) return;

        m_DragIndex = 0;
        m_MagnetState = eMagnetState.eNone;
    }

    private void Drag_Magnet()
    {
        if(m_IsSuccess) return;

        if(m_MagnetState == eMagnetState.eNone)
        {
            Vector3 _touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
            // Example with a start x of 0 and a max x of 5: a pointer at x = 3 moves the magnet to
            // 3, at x = 6 completes the pull, and at x = -1 snaps it back to 0.
            if(_touchPos.x >= m_StartPos.x && _touchPos.x < m_MagnetMaxX.position.x)
            {
                m_Magnet.position = new Vector3(_touchPos.x, m_StartPos.y, 0);
            }
            else if(_touchPos.x >= m_MagnetMaxX.position.x)
            {
                m_Magnet.position = new Vector3(m_MagnetMaxX.position.x, m_StartPos.y, 0);
                m_Magnet.gameObject.SetActive(false);
                UI_GetItem.GetInstance().Set_Get_Item("s9_magnet_2");
                m_IsSuccess = true;
                m_SuccessFunc(1);
            }
            else
            {
                m_Magnet.position = new Vector3(m_StartPos.x, m_StartPos.y, 0);
            }
        }
    }

    private void Release_Magnet()
    {
        if(m_IsSuccess) return;

        // Press_Magnet always resets the state to eNone, so the value set here only lasts until
        // the next press.
        if(m_Magnet.position.x <= m_StartPos.x) m_MagnetState = eMagnetState.eNone;
        else if(m_Magnet.position.x >= m_MagnetMaxX.position.x) m_MagnetState = eMagnetState.eTop;
        else m_MagnetState = eMagnetState.eMove;
        m_DragIndex = -1;
    }
    #endregion

    #region Input_Func
    public void Magnet_Press()
    {Press_Magnet();}

    public void Magnet_Release()
    {Release_Magnet();}   
    #endregion

    private void Update()
    {
        if(m_IsSuccess) return;

        if(m_DragIndex == 0) Drag_Magnet();
    }
}
