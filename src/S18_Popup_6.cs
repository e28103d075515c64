/*
 * Accepts the jewel item: using it consumes it, shows the jewel, calls m_SuccessFunc(0) and clears
 * hint 7; any other held item does nothing.
 */
using UnityEngine;

public class S18_Popup_6: UI_Popup_Base
{
    [ SerializeField ] private GameObject m_Jewel;
    #region Input_Func
    public void Use_Jewel()
    {
        if(Inventory.Shared.IsUsingItem("s8_jewel"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Jewel.SetActive(true);
            m_SuccessFunc(0);
            Hint_Controller.GetInstance().Set_HintClear(7);
        }
    }
    #endregion
}
