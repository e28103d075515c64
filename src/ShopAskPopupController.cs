/*
 * A shared yes/no dialog for the shop. Each Show_ method fills the title, body and two button
 * labels from ask-popup XML entries, stores the callback to run on confirmation, and opens the
 * popup with a click sound only if it is not already visible. Set_Yes and Set_BuyCoin both run the
 * stored callback and pop the Android back-button state, which is how the dialog closes; they do
 * these in different orders. Only one callback is kept, so a later Show_ call replaces the earlier
 * one.
 */
using UnityEngine;

public class ShopAskPopupController : MonoBehaviour
{
    /// <summary>
    /// Set only by Show_HpAskPopup and Show_StaminaAskPopup; the other Show_ methods leave the
    /// previous value in place.
    /// </summary>
    private COMMON.eShopCoin m_eShopType;

    /// <summary>
    /// Stamina amount for the chosen tier, set in Show_StaminaAskPopup. An enum value outside the
    /// five stamina tiers keeps the prior value.
    /// </summary>
    private int m_Count = 0;

    [SerializeField]
    private UI_Popup_Base m_UI_Popup_Base = null;
    [SerializeField]
    private UILabel m_Title = null;
    [SerializeField]
    private UILabel m_Text = null;
    [SerializeField]
    private UILabel m_Yes = null;
    [SerializeField]
    private UILabel m_No = null;

    /// <summary>
    /// The single pending confirmation action. Every Show_ call overwrites it and nothing here
    /// clears it, so it survives after the dialog closes.
    /// </summary>
    private vv_Handler HandlerFuc;

    public void Show_CoinfailPopup(vv_Handler _handlerFunc)
    {
        // Re-enables the body text's parent object. Every Show_ method does this first, so a body
        // hidden elsewhere shows again.
        m_Text.transform.parent.gameObject.SetActive(true);

        HandlerFuc = _handlerFunc;

        string str1 = XmlManager.instance.LoadAskPopupDataByIndex(3);
        string str2 = XmlManager.instance.LoadAskPopupDataByIndex(4);
        m_Title.text = str1;
        m_Text.text = str2;

        // All variants use button entry 0 for both labels; only the title and body indexes differ:
        // 3/4 here, 19/20 stamina fail, 23/24 main menu, 27/28 HP, 25/26 stamina, and 29 as the
        // exit body.
        string str3 = XmlManager.instance.LoadAskPopupData_FirstBtn_ByIndex(0);
        string str4 = XmlManager.instance.LoadAskPopupData_SecondBtn_ByIndex(0);
        m_Yes.text = str3;
        m_No.text = str4;

        // If the popup is already open, only its texts and callback are swapped, with no sound and
        // no second Show_Popup.
        if (m_UI_Popup_Base.gameObject.activeSelf == false)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Set_Yes()
    {
        // With no callback stored, Yes does nothing and the popup stays open.
        if (HandlerFuc != null)
        {
            // The popup state is popped before the callback runs. Any popup the callback opens,
            // such as the shop via Set_ShowPopup_StmainaTap, therefore comes after the pop.
            Popup_Close();

            HandlerFuc();
        }
    }

    public void Show_StaminafailPopup(vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        HandlerFuc = _handlerFunc;

        string str1 = XmlManager.instance.LoadAskPopupDataByIndex(19);
        string str2 = XmlManager.instance.LoadAskPopupDataByIndex(20);
        m_Title.text = str1;
        m_Text.text = str2;
        string str3 = XmlManager.instance.LoadAskPopupData_FirstBtn_ByIndex(0);
        string str4 = XmlManager.instance.LoadAskPopupData_SecondBtn_ByIndex(0);

        m_Yes.text = str3;
        m_No.text = str4;

        if (m_UI_Popup_Base.gameObject.activeSelf == false)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Show_MainMenuPopup(vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        HandlerFuc = _handlerFunc;

        string str1 = XmlManager.instance.LoadAskPopupDataByIndex(23);
        string str2 = XmlManager.instance.LoadAskPopupDataByIndex(24);
        m_Title.text = str1;
        m_Text.text = str2;
        string str3 = XmlManager.instance.LoadAskPopupData_FirstBtn_ByIndex(0);
        string str4 = XmlManager.instance.LoadAskPopupData_SecondBtn_ByIndex(0);

        m_Yes.text = str3;
        m_No.text = str4;

        if (m_UI_Popup_Base.gameObject.activeSelf == false)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Popup_Close()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        AndroidButton_Manager.GetInstance().PopState();
    }

    public void Set_BuyCoin()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (HandlerFuc != null)
        {
            HandlerFuc();
        }

        // Unlike Set_Yes, the callback runs first and the state is popped afterward. The pop also
        // happens when no callback is stored.
        AndroidButton_Manager.GetInstance().PopState();
    }

    public void Show_HpAskPopup(COMMON.eShopCoin _eShopStamina, vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        m_eShopType = _eShopStamina;

        HandlerFuc = _handlerFunc;

        string str1 = XmlManager.instance.LoadAskPopupDataByIndex(27);
        string str2 = XmlManager.instance.LoadAskPopupDataByIndex(28);
        m_Title.text = str1;
        m_Text.text = str2;

        string str3 = XmlManager.instance.LoadAskPopupData_FirstBtn_ByIndex(0);
        string str4 = XmlManager.instance.LoadAskPopupData_SecondBtn_ByIndex(0);
        m_Yes.text = str3;
        m_No.text = str4;

        if (m_UI_Popup_Base.gameObject.activeSelf == false)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Show_StaminaAskPopup(COMMON.eShopCoin _eShopStamina, vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        m_eShopType = _eShopStamina;

        // Tier to amount: 1→10, 2→30, 3→50, 4→70, 5→100. These match the stamina added by
        // Shop_Controller's Complete_BuyStamina_ methods.
        if (m_eShopType == COMMON.eShopCoin.eShopStamina_1)
        {
            m_Count = 10;
        }
        else if (m_eShopType == COMMON.eShopCoin.eShopStamina_2)
        {
            m_Count = 30;
        }
        else if (m_eShopType == COMMON.eShopCoin.eShopStamina_3)
        {
            m_Count = 50;
        }
        else if (m_eShopType == COMMON.eShopCoin.eShopStamina_4)
        {
            m_Count = 70;
        }
        else if (m_eShopType == COMMON.eShopCoin.eShopStamina_5)
        {
            m_Count = 100;
        }
        HandlerFuc = _handlerFunc;

        string str1 = XmlManager.instance.LoadAskPopupDataByIndex(25);
        string str2 = XmlManager.instance.LoadAskPopupDataByIndex(26);
        m_Title.text = str1;
        m_Text.text = str2;

        string str3 = XmlManager.instance.LoadAskPopupData_FirstBtn_ByIndex(0);
        string str4 = XmlManager.instance.LoadAskPopupData_SecondBtn_ByIndex(0);
        m_Yes.text = str3;
        m_No.text = str4;

        if (m_UI_Popup_Base.gameObject.activeSelf == false)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
            m_UI_Popup_Base.Show_Popup();
        }
    }

    public void Show_ExitPopup(vv_Handler _handlerFunc)
    {
        m_Text.transform.parent.gameObject.SetActive(true);

        HandlerFuc = _handlerFunc;

        // The exit prompt has an empty title; only body entry 29 is loaded.
        string str1 = string.Empty;
        string str2 = XmlManager.instance.LoadAskPopupDataByIndex(29);

        m_Title.text = str1;
        m_Text.text = str2;

        string str3 = XmlManager.instance.LoadAskPopupData_FirstBtn_ByIndex(0);
        string str4 = XmlManager.instance.LoadAskPopupData_SecondBtn_ByIndex(0);
        m_Yes.text = str3;
        m_No.text = str4;

        if (m_UI_Popup_Base.gameObject.activeSelf == false)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
            m_UI_Popup_Base.Show_Popup();
        }
    }
}
