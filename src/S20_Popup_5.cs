/*
 * Using the held sprayer item swaps the first paper image for the second, reports step 0 through
 * m_SuccessFunc and clears hint 5.
 */
using UnityEngine;

public class S20_Popup_5 : UI_Popup_Base
{
    [SerializeField]
    GameObject m_Paper_1;
    [SerializeField]
    GameObject m_Paper_2;

    #region Touch_Func
    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("s10_sprayer_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_Paper_1.SetActive(false);
            m_Paper_2.SetActive(true);
            m_SuccessFunc(0);

            Hint_Controller.GetInstance().Set_HintClear(5);
        }
    }
    #endregion // Touch_Func
}
