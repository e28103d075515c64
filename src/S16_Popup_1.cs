/*
 * When the selected item is "s6_glass", Set_Item consumes it, shows the glass, sends index 0 to
 * m_SuccessFunc and passes 0 to Set_HintClear.
 */
using UnityEngine;

public class S16_Popup_1 : UI_Popup_Base
{
    public GameObject m_Glass;

    public void Set_Item()
    {
        if (Inventory.Shared.IsUsingItem("s6_glass"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            this.m_Glass.SetActive(true);
            m_SuccessFunc.Invoke(0);
            Hint_Controller.GetInstance().Set_HintClear(0);
        }
    }
   
}
