/*
 * Reveals a finger when the s8_brush_1 item is used on it: the brush is consumed, the finger
 * collider is disabled so this works only once, and m_Finger_2 is shown. Get_Tape reports step 0
 * without any check of its own.
 */
using UnityEngine;

/**
 * S8_Popup_2.cs
 * 스테이지 8 에서 2번 패널
 */
public class S8_Popup_2 : UI_Popup_Base
{
    [SerializeField] Collider2D m_FingerCollider;
    [SerializeField] GameObject m_Finger_2;

    public void Set_Finger()
    {
        if(Inventory.Shared.IsUsingItem("s8_brush_1"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer); // #006_7

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_FingerCollider.enabled = false;
            m_Finger_2.SetActive(true);
        }
    }

    public void Get_Tape()
    {
        m_SuccessFunc(0);
    }
}
