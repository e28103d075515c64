/*
 * Runs a six-page tutorial popup with a Spine animation and a text label per page. Show_Popup
 * reloads the page texts from XmlManager, opens on page 0 with an intro animation, and after 1
 * second switches to that page's looping animation. The arrows wrap between pages 0 and 5 and
 * cancel any pending delayed call. Closing pops the back-button state stack, and Pop_Hide_Popup
 * resets to page 0 and deactivates the popup shortly after.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class Tutorial_Popup : UI_Popup_Base {
    [SerializeField] GameObject m_Button_Close;
    [SerializeField] Spine.Unity.SkeletonAnimation m_Spine_Tutorial;
    [SerializeField] UILabel m_Text;

    private int m_PageNum;
    private List<string> m_HintTextList = new List<string> ();

    void OnEnable() {
        AdsManager.GetInstance ().ShowBanner ();
    }

    void OnDisable() {
        AdsManager.GetInstance ().HideBanner ();
    }

    public override void Show_Popup () {
        // Ignored while another popup animation is running.
        if ( Common.Shared.m_isPopupAni == true )
            return;

        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_ChapterStart_s231 );

        // The text list is rebuilt on every show. Pages index it from 0 to 5, so the tutorial data
        // must provide at least six entries.
        m_HintTextList.Clear ();

        int j = XmlManager.instance.GetTutorialDataCount ();

        for ( int i = 0; i < j; i++ ) {
            m_HintTextList.Add ( XmlManager.instance.LoadTutorialDataByIndex ( i ) );
        }

        this.gameObject.SetActive ( true );

        m_PageNum = 0;
        m_Spine_Tutorial.state.SetAnimation ( 0, "ani_1_0", false );
        m_Text.text = m_HintTextList [ m_PageNum ];

        // Delays the change to the looping animation so the intro clip can play first.
        // Set_Arrow_Left, Set_Arrow_Right and Pop_Hide_Popup cancel this call if it is still
        // pending.
        Invoke ( "Set_Page", 1f );

        AndroidButton_Manager.GetInstance ().PushState ( this.gameObject );
    }

    public override void Pop_Hide_Popup () {
        if ( Common.Shared.m_isPopupAni == true )
            return;

        m_PageNum = 0;
        m_Spine_Tutorial.state.SetAnimation ( 0, "ani_1_0", false );

        CancelInvoke ();

        // Holds the busy flag for the short delay until HideEnd clears it and deactivates the
        // popup.
        Common.Shared.m_isPopupAni = true;
        Invoke ( "HideEnd", 0.01f );
    }

    void HideEnd () {
        Common.Shared.m_isPopupAni = false;
        this.gameObject.SetActive ( false );
    }

    /// <summary>
    /// Maps page n to the looping clip "ani_1_(n+1)" and shows text n. A page outside 0 to 5 keeps
    /// the current animation.
    /// </summary>
    private void Set_Page() {
        if ( m_PageNum == 0 ) {
            m_Spine_Tutorial.state.SetAnimation ( 0, "ani_1_1", true );
        }

        else if ( m_PageNum == 1 ) {
            m_Spine_Tutorial.state.SetAnimation ( 0, "ani_1_2", true );
        }

        else if ( m_PageNum == 2 ) {
            m_Spine_Tutorial.state.SetAnimation ( 0, "ani_1_3", true );
        }

        else if ( m_PageNum == 3 ) {
            m_Spine_Tutorial.state.SetAnimation ( 0, "ani_1_4", true );
        }

        else if ( m_PageNum == 4 ) {
            m_Spine_Tutorial.state.SetAnimation ( 0, "ani_1_5", true );
        }

        else if ( m_PageNum == 5 ) {
            m_Spine_Tutorial.state.SetAnimation ( 0, "ani_1_6", true );
        }

        m_Text.text = m_HintTextList [ m_PageNum ];
    }

    public void Set_Arrow_Left () {
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );

        CancelInvoke ();

        m_PageNum--;

        // Wraps left from page 0 to page 5. The arrow on the other side wraps from 5 back to 0.
        if ( m_PageNum < 0 )
            m_PageNum = 5;

        Set_Page ();
    }

    public void Set_Arrow_Right() {
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );

        CancelInvoke ();

        m_PageNum++;

        if ( m_PageNum > 5 )
            m_PageNum = 0;

        Set_Page ();
    }

    public void Popup_Close () {
        SoundManager.GetInstance ().Play_Common_SE ( eSE.eSE_Button );

        AndroidButton_Manager.GetInstance ().PopState ();
    }
}
