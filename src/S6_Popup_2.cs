/*
 * Two-stage panel: using the s6_battery item on the empty slot shows the battery and reports step
 * 0. Only after that does the button report step 1 and clear hint 2, and m_IsOpen lets the button
 * work just once.
 */
using UnityEngine;

public class S6_Popup_2 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Battery;
    bool m_IsOpen;

    public void Set_Battery()
    {
        // Once placed, the battery stays shown, so the item can be used here only once.
        if(!m_Battery.activeSelf)
        {
            if(Inventory.Shared.IsUsingItem("s6_battery"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();
                m_Battery.SetActive(true);
                m_SuccessFunc(0);
            }
        }
    }

    public void Use_Button()
    {
        if (m_IsOpen) return;
        if (m_Battery.activeSelf)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
            m_IsOpen = true;
            m_SuccessFunc(1);
            Hint_Controller.GetInstance().Set_HintClear(2);
        }
    }

}
