/*
 * Fixes the panel when the s8_tape_1 item is used: the tape is consumed and shown, the red LED is
 * swapped for the green one, step 0 is reported and hint 0 is cleared. Any other item, or none,
 * leaves the panel unchanged.
 */
using UnityEngine;

/**
 * S8_Popup_3.cs
 * 스테이지 8 에서 3번 패널
 */
public class S8_Popup_3 : UI_Popup_Base
{
    [SerializeField] GameObject m_Tape;

    [SerializeField] GameObject m_Red_Led;
    [SerializeField] GameObject m_Green_Led;

    public void Use_Key()
    {
        if(Inventory.Shared.IsUsingItem("s8_tape_1"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet); // #006_8

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            this.m_Tape.SetActive(true);
            this.m_Red_Led.SetActive(false);
            this.m_Green_Led.SetActive(true);

            this.m_SuccessFunc(0);
            Hint_Controller.GetInstance().Set_HintClear(0);
        }
    }
}
