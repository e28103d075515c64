/*
 * Runs a ticket machine popup. Each of the red, blue and yellow tickets lights its own slot. Three
 * buttons each reveal one item on the first press and only click on later presses. In both button
 * lists, index 0 is yellow, 1 is blue and 2 is red.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S13_Popup_1 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Item_Hammer;
    [SerializeField] private GameObject m_Item_Key;
    [SerializeField] private GameObject m_Item_Ironball;
    [SerializeField] private List<GameObject> m_Button_Off_List = new List<GameObject>();
    [SerializeField] private List<GameObject> m_Button_On_List = new List<GameObject>();

    bool m_IsHammerGet;
    bool m_IsKeyGet;
    bool m_IsIronballGet;

    public void Use_Ticket()
    {
        // A slot takes its ticket only while its on object is hidden, so a second ticket of the
        // same colour is not consumed. The three checks are separate ifs rather than else-ifs and
        // run in red, blue, yellow order.
        if(!m_Button_On_List[2].activeSelf && Inventory.Shared.IsUsingItem("s3_ticket_red"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Button_Off_List[2].SetActive(true);
            m_Button_On_List[2].SetActive(true);
        }
        if (!m_Button_On_List[1].activeSelf && Inventory.Shared.IsUsingItem("s3_ticket_blue"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Button_Off_List[1].SetActive(true);
            m_Button_On_List[1].SetActive(true);
        }
        if (!m_Button_On_List[0].activeSelf && Inventory.Shared.IsUsingItem("s3_ticket_yellow"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Button_Off_List[0].SetActive(true);
            m_Button_On_List[0].SetActive(true);
        }
    }

    public void Use_Button_Hammer()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);

        // The flag keeps the item from being revealed twice; the click sound plays on every press
        // either way.
        if (!m_IsHammerGet)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
            m_Item_Hammer.SetActive(true);
            m_IsHammerGet = true;
        }
    }
    public void Use_Button_Key()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);

        if (!m_IsKeyGet)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
            m_Item_Key.SetActive(true);
            m_IsKeyGet = true;
        }
    }
    public void Use_Button_Ironball()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);

        if (!m_IsIronballGet)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
            m_Item_Ironball.SetActive(true);
            m_IsIronballGet = true;
        }
    }

    /// <summary>
    /// Plays only the click sound, with no other effect.
    /// </summary>
    public void Use_Button_OffSound()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);
    }
}
