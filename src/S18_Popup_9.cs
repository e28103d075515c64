/*
 * Handles a door panel in three steps. The ID card item turns the light from red to green, hides
 * the door, exposes the lever slot and calls m_SuccessFunc(0). The stick item fits the lever and
 * calls m_SuccessFunc(1). Moving the lever switches it on, calls m_SuccessFunc(2) and clears hint
 * 10.
 */
using UnityEngine;

public class S18_Popup_9 : UI_Popup_Base
{
    [ SerializeField ] private GameObject m_Red;
    [ SerializeField ] private GameObject m_Green;
    [ SerializeField ] private GameObject m_Door;

    [ SerializeField ] private GameObject m_LeverCollider;
    
    [ SerializeField ] private GameObject m_Lever;
    [ SerializeField ] private GameObject m_LeverOn;
    #region Input_Func
    public void Use_Card()
    {
        if(Inventory.Shared.IsUsingItem("s8_idcard"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);           
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Red.SetActive(false);
            m_Green.SetActive(true);
            m_Door.SetActive(false);
            m_LeverCollider.SetActive(true);
            m_SuccessFunc(0);
        }
    }

    public void Use_Lever()
    {
        if(Inventory.Shared.IsUsingItem("s8_stick_1"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_LeverCollider.SetActive(false);
            m_Lever.SetActive(true);
            m_SuccessFunc(1);
        }
    }

    /// <summary>
    /// Runs without any item or state check, so every call plays the switch-on again and calls
    /// m_SuccessFunc(2) again.
    /// </summary>
    public void Use_LeverMove()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);
        m_Lever.SetActive(false);
        m_LeverOn.SetActive(true);
        m_SuccessFunc(2);
        Hint_Controller.GetInstance().Set_HintClear(10);
    }

    #endregion
}
