/*
 * Tracks a lever that is installed, pulled and then taken back. With lever 1 hidden, using
 * "s4_lever" installs lever 1 (code 0). A tap on lever 1 swaps it for lever 2 and switches the LED
 * from red to green (code 1). A later tap swaps lever 2 for lever 3 and returns "s4_lever" to the
 * player (code 2). Once lever 3 shows, every tap is ignored.
 */
using UnityEngine;

public class S14_Popup_2 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Lever_1;
    [SerializeField]
    private GameObject m_Lever_2;
    [SerializeField]
    private GameObject m_Lever_3;
    [SerializeField]
    private GameObject m_Led_Red, m_Led_Green;

    public void Use_Item()
    {
        if (m_Lever_3.activeSelf == true)
            return;

        if (m_Lever_1.activeSelf == false)
        {
            if (Inventory.Shared.IsUsingItem("s4_lever") == true)
            {
                // ЛчПюЕх
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();

                m_Lever_1.SetActive(true);

                m_SuccessFunc(0);
            }
            else if (m_Lever_2.activeSelf == true)
            {
                m_Lever_2.SetActive(false);
                m_Lever_3.SetActive(true);

                UI_GetItem.GetInstance().Set_Get_Item("s4_lever");

                m_SuccessFunc(2);
            }
        }
        else
        {
            // Pulling happens only once. While lever 1 is active and lever 2 is already showing,
            // taps do nothing.
            if (m_Lever_2.activeSelf == false)
            {
                // ЛчПюЕх. ИэКэЗЏЖѓ
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

                m_Lever_1.SetActive(false);
                m_Lever_2.SetActive(true);

                m_Led_Red.SetActive(false);
                m_Led_Green.SetActive(true);

                m_SuccessFunc(1);
            }
        }
    }
}
