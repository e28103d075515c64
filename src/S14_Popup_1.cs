/*
 * Using the "s4_reagent" item here consumes it, shows the drawing, clears hint 2 and reports code
 * 0. Any other item is ignored.
 */
using UnityEngine;

public class S14_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Drawing_1;
    
    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("s4_reagent") == true)
        {
            // ЛчПюЕх. ЙИСю ГЛКЮИІ ПЙЕИ ИИЕщБт
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Drawing_1.SetActive(true);

            Hint_Controller.GetInstance().Set_HintClear(2);

            m_SuccessFunc(0);
        }
    }
}
