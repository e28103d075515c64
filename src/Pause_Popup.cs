/*
 * Both labels are refilled from the ask-popup texts on every show, so they follow whatever
 * language is set at that moment. Sound is paused on show and unpaused by whichever way the popup
 * is left: the end of the hide, or the main-menu callback.
 */
using UnityEngine;
using COMMON;

/// <summary>
/// 일시 정지 팝업: 열려 있는 동안 효과음을 멈추고, 메인 메뉴는 물어본 뒤 스테이지 선택으로 나간다.
/// </summary>
public class Pause_Popup : UI_Popup_Base
{
    [SerializeField]
    private UILabel m_Text_Title;
    [SerializeField]
    private UILabel m_Text_MainMenu;
    [SerializeField]
    private ShopAskPopupController m_ShopAskPopupController;

    public override void Show_Popup()
    {
        m_Text_Title.text = XmlManager.instance.LoadAskPopupDataByIndex((int)eTextData.ePause_Title);
        m_Text_MainMenu.text = XmlManager.instance.LoadAskPopupDataByIndex((int)eTextData.ePause_MainMenu);
        SoundManager.GetInstance().Set_Pause(true);

        base.Show_Popup();
    }

    public override void Hide_Popup_End()
    {
        SoundManager.GetInstance().Set_Pause(false);

        base.Hide_Popup_End();
    }

    // 메인 메뉴 버튼
    public void Show_MainMenuPopup()
    {
        // Nothing changes here. Only when the controller calls Set_MainMenu back does the pause
        // lift and the scene change.
        m_ShopAskPopupController.Show_MainMenuPopup(Set_MainMenu);
    }

    private void Set_MainMenu()
    {
        // This path never calls Hide_Popup_End itself, so it lifts the sound pause on its own
        // before InGameManager switches scene.
        SoundManager.GetInstance().Set_Pause(false);
        InGameManager.GetInstance().Set_MenuScene();
    }
}
