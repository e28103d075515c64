/*
 * Runs the settings popup: toggle buttons for music and sound effects, a language cycler, and
 * three link buttons. Start reads the current sound and language state into the button sprites and
 * fills the labels from the popup text table. Each Set_ handler changes the setting through
 * SoundManager or UserData, redraws its own button and plays the button sound. The ad banner is
 * shown while the popup is enabled and hidden when it is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class Setting_Popup : UI_Popup_Base {
    [SerializeField] UI2DSprite m_BGM;
    [SerializeField] UI2DSprite m_SE;
    [SerializeField] UI2DSprite m_Language;

    [Header ( "----- Language Text -----" )]
    [SerializeField] UILabel m_Text_Title;
    [SerializeField] UILabel m_Text_BGM;
    [SerializeField] UILabel m_Text_SE;
    [SerializeField] UILabel m_Text_LanguageTitle;
    [SerializeField] UILabel m_Text_Facebook;
    [SerializeField] UILabel m_Text_Privacy;
    [SerializeField] UILabel m_Text_CantactUs;
    [SerializeField] UILabel m_Text_StartButton;

    Language m_language;
    /// <summary>
    /// Sprite lists use index 0 for the on state and index 1 for the off state, so each needs at
    /// least two entries.
    /// </summary>
    [SerializeField] List<Sprite> m_BGM_SpriteList = new List<Sprite>();
    [SerializeField] List<Sprite> m_SE_SpriteList = new List<Sprite>();
    /// <summary>
    /// Indexed by the Language enum's integer value, so the list order must match the enum's
    /// numbering.
    /// </summary>
    [SerializeField] List<Sprite> m_Language_SpriteList = new List<Sprite> ();

    void OnEnable() {
        AdsManager.GetInstance ().ShowBanner ();
    }

    void OnDisable() {
        AdsManager.GetInstance ().HideBanner ();
    }

    void Start() {
        // Start syncs the toggle sprites with the stored sound state, so the buttons look right
        // before any tap.
        if ( SoundManager.GetInstance ().IsBGM () == true ) {
            m_BGM.sprite2D = m_BGM_SpriteList [ 0 ];
        }

        else {
            m_BGM.sprite2D = m_BGM_SpriteList [ 1 ];
        }

        if ( SoundManager.GetInstance ().IsEffect () == true ) {
            m_SE.sprite2D = m_SE_SpriteList [ 0 ];
        }

        else {
            m_SE.sprite2D = m_SE_SpriteList [ 1 ];
        }

        m_Language.sprite2D = m_Language_SpriteList [ ( int ) UserData.language ];

        // Labels read entries 11 to 17 of the popup text table. Set_Language re-reads the same
        // entries plus 18.
        m_Text_Title.text = XmlManager.instance.LoadAskPopupDataByIndex ( 11 );
        m_Text_BGM.text = XmlManager.instance.LoadAskPopupDataByIndex ( 12 );
        m_Text_SE.text = XmlManager.instance.LoadAskPopupDataByIndex ( 13 );
        m_Text_LanguageTitle.text = XmlManager.instance.LoadAskPopupDataByIndex ( 14 );
        m_Text_Facebook.text = XmlManager.instance.LoadAskPopupDataByIndex ( 15 );
        m_Text_Privacy.text = XmlManager.instance.LoadAskPopupDataByIndex ( 16 );
        m_Text_CantactUs.text = XmlManager.instance.LoadAskPopupDataByIndex ( 17 );
    }

    /// <summary>
    /// Reads the current music state and inverts it, so the sprite set next always matches the new
    /// state: on becomes off with sprite 1, off becomes on with sprite 0.
    /// </summary>
    public void Set_BGM () {
        if ( SoundManager.GetInstance ().IsBGM () == true ) {
            SoundManager.GetInstance ().BGM_Active ( false );
            m_BGM.sprite2D = m_BGM_SpriteList [ 1 ];
        }

        else {
            SoundManager.GetInstance ().BGM_Active ( true );
            m_BGM.sprite2D = m_BGM_SpriteList [ 0 ];
        }

        // The button sound plays after the toggle, so turning effects off does not silence it.
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );
    }

    public void Set_SE () {
        if ( SoundManager.GetInstance ().IsEffect () == true ) {
            SoundManager.GetInstance ().Effect_Active ( false );
            m_SE.sprite2D = m_SE_SpriteList [ 1 ];
        }

        else {
            SoundManager.GetInstance ().Effect_Active ( true );
            m_SE.sprite2D = m_SE_SpriteList [ 0 ];
        }

        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );
    }

    /// <summary>
    /// Cycles UserData.language through Korea, English, EnglishUK, Chinese_Simplified,
    /// Chinese_Traditional, Japanese, Russian, French, German, Italian and back to Korea. A value
    /// outside this chain is left unchanged.
    /// </summary>
    public void Set_Language () {
        // Here the click sound plays before the change, unlike the sound toggles.
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );

        if ( ( int ) UserData.language == ( int ) Language.Korea ) {
            UserData.language = Language.English;
        }

        else if ( UserData.language == Language.English ) {
            UserData.language = Language.EnglishUK;
        }

        else if ( UserData.language == Language.EnglishUK ) {
            UserData.language = Language.Chinese_Simplified;
        }

        else if ( UserData.language == Language.Chinese_Simplified ) {
            UserData.language = Language.Chinese_Traditional;
        }

        else if ( UserData.language == Language.Chinese_Traditional ) {
            UserData.language = Language.Japanese;
        }

        else if ( UserData.language == Language.Japanese ) {
            UserData.language = Language.Russian;
        }

        else if ( UserData.language == Language.Russian ) {
            UserData.language = Language.French;
        }

        else if ( UserData.language == Language.French ) {
            UserData.language = Language.German;
        }

        else if ( UserData.language == Language.German ) {
            UserData.language = Language.Italian;
        }

        else if ( UserData.language == Language.Italian ) {
            UserData.language = Language.Korea;
        }

        // The button sprite and every label are refreshed after the change, so the popup redraws
        // in place without reopening.
        m_Language.sprite2D = m_Language_SpriteList [ ( int ) UserData.language ];

        m_Text_Title.text = XmlManager.instance.LoadAskPopupDataByIndex ( 11 );
        m_Text_BGM.text = XmlManager.instance.LoadAskPopupDataByIndex ( 12 );
        m_Text_SE.text = XmlManager.instance.LoadAskPopupDataByIndex ( 13 );
        m_Text_LanguageTitle.text = XmlManager.instance.LoadAskPopupDataByIndex ( 14 );
        m_Text_Facebook.text = XmlManager.instance.LoadAskPopupDataByIndex ( 15 );
        m_Text_Privacy.text = XmlManager.instance.LoadAskPopupDataByIndex ( 16 );
        m_Text_CantactUs.text = XmlManager.instance.LoadAskPopupDataByIndex ( 17 );
        m_Text_StartButton.text = XmlManager.instance.LoadAskPopupDataByIndex ( 18 );

        // Caches the language in use after this change.
        m_language = UserData.language;
    }

    /// <summary>
    /// The first two link buttons open their external pages in the system browser through
    /// Application.OpenURL.
    /// </summary>
    public void Set_Facebook () {
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );
        Application.OpenURL ( "https://www.facebook.com/examplestudio" );
    }

    public void Set_Privacy () {
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );
        Application.OpenURL ( "http://studio.example/customer/privacy.asp" );
    }

    public void Set_CantactUs () {
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );
        Application.OpenURL ( "https://www.facebook.com/examplestudio" );
    }

    /// <summary>
    /// Closing goes through AndroidButton_Manager's state stack rather than deactivating the popup
    /// here.
    /// </summary>
    public void Popup_Close () {
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );
        AndroidButton_Manager.GetInstance ().PopState ();
    }
}
