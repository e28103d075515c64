/*
 * Runs the shop popup's stamina display and recharge timer. Stamina is capped at 100 and gains 1
 * point per 2-minute interval. The end of the current interval is saved under "Stamina_Time" as
 * DateTime ticks, with "0" meaning no countdown. Start catches up on intervals that ran out while
 * the game was closed, then starts TimeLoop, which re-reads the saved deadline every second to add
 * stamina and update the mm:ss label. OnEnable refreshes the labels when the language has changed
 * and restarts the loop when the popup opens again in game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;
using COMMON;

public class Shop_Popup : UI_Popup_Base {
    [SerializeField] UILabel m_Text_Coin;
    [SerializeField] UILabel m_Text_Stamina;
    [SerializeField] UILabel m_Text_Time;
    [SerializeField] UI2DSprite m_Gage;

    [SerializeField] [Header ( "----- Language Text -----" )] UILabel m_Title;
    [SerializeField] UILabel m_Hp_Title;
    [SerializeField] UILabel m_Hp_Text;
    [SerializeField] UILabel m_Hp_Button_Text;

    /// <summary>
    /// Length of one recharge interval in minutes. Every deadline is computed as this value times
    /// 60 seconds.
    /// </summary>
    const int m_FullCountMinute = 2;

    Language m_language;
    /// <summary>
    /// Saved deadline in whole seconds: ticks times 0.0000001, since one tick is 100 ns.
    /// </summary>
    long m_Time;
    bool m_Started;

    private StringBuilder m_Sb = new StringBuilder ();

    void OnEnable() {
        // m_language starts at the enum's default value, so the first OnEnable skips the reload
        // whenever the current language equals that default.
        if ( m_language != UserData.language ) {
            m_Title.text = XmlManager.instance.LoadAskPopupDataByIndex ( 7 );
            m_Hp_Title.text = XmlManager.instance.LoadAskPopupDataByIndex ( 8 );
            m_Hp_Text.text = XmlManager.instance.LoadAskPopupDataByIndex ( 9 );
            m_Hp_Button_Text.text = XmlManager.instance.LoadAskPopupDataByIndex ( 10 );
            m_language = UserData.language;
        }

        // The coroutine is restarted each time the popup is shown after Start has run (which starts
        // it the first time), and only in game.
        // StopAllCoroutines prevents two countdown loops running at once.
        if ( m_Started && AndroidButton_Manager.GetInstance ().GetSceneState () == eSceneType.eInGame ) {
            StopAllCoroutines ();
            StartCoroutine ( "TimeLoop" );
        }

        AdsManager.GetInstance ().ShowBanner ();
    }

    void OnDisable() {
        AdsManager.GetInstance ().HideBanner ();
    }

    void Start() {
        m_Started = true;
        if ( AndroidButton_Manager.GetInstance ().GetSceneState () == eSceneType.eInGame ) {
            // The coin and stamina handlers are registered only in game, so outside the game scene
            // this popup never runs its timer.
            UserData.RegisterCoinCountHandler ( Set_Coin, false );
            UserData.RegisterStaminaCountHandler ( Set_Stamina, false );
            Set_Stamina ();

            long _Count = 0;
            int _StaminaPoint = 0;

            string _timeString = DataManager.Shard.Load_Data ( "Stamina_Time" );

            // Both the deadline and the current time are turned into whole seconds, so _Count is
            // the number of seconds left, negative once the deadline has passed.
            m_Time = ( long ) ( long.Parse ( _timeString ) * 0.0000001 );

            long _currentTime = ( long ) ( System.DateTime.Now.Ticks * 0.0000001 );

            _Count = m_Time - _currentTime;

            // 파싱된 시간이 0 보다 크면
            if ( long.Parse ( _timeString ) > 0 ) {
                while ( true ) {
                    if ( _Count + ( m_FullCountMinute * 60 ) <= 0 ) {
                        _StaminaPoint++;
                        _Count += ( m_FullCountMinute * 60 );
                    }

                    // 넘어버린 경우
                    else if ( ( _Count + ( m_FullCountMinute * 60 ) > 0 ) && _Count < 0 ) {
                        _StaminaPoint++;
                        _Count += ( m_FullCountMinute * 60 );
                    }

                    else
                        break;
                }
            }

            if ( _StaminaPoint > 0 ) {
                UserData.stamina += _StaminaPoint;

                // If stamina is still under the cap, the leftover seconds are shown as minutes and
                // seconds (110 shows "01:50") and a new deadline is saved that many seconds from
                // now.
                if ( UserData.stamina < 100 ) {
                    // 시간 표시
                    int h = Mathf.FloorToInt ( _Count % 86400 / 3600 );
                    int m = Mathf.FloorToInt ( ( _Count % 86400 - h * 3600 ) / 60 );
                    int s = Mathf.FloorToInt ( _Count % 60 );

                    m_Text_Time.text = string.Format ( "{0:00}", m );
                    m_Text_Time.text += string.Format ( ":{0:00}", s );

                    DataManager.Shard.Save_Data ( "Stamina_Time", ( System.DateTime.Now.AddSeconds ( _Count ).Ticks ).ToString () );
                }

                else {
                    // Any surplus above the cap is dropped, and the countdown is cleared by saving
                    // "0".
                    UserData.stamina = 100;
                    m_Text_Time.text = "MAX";
                    DataManager.Shard.Save_Data ( "Stamina_Time", "0" );
                }
            }

            StartCoroutine ( "TimeLoop" );
        }
    }

    public void Set_Coin() {
        m_Text_Coin.text = UserData.coin.ToString ();
    }

    /// <summary>
    /// Fills the gauge at 1% per point (37 gives 0.37), clamped to full above 100, and writes the
    /// "n/100" text.
    /// </summary>
    public void Set_Stamina() {
        if ( UserData.stamina <= 100 )
            m_Gage.fillAmount = 0.01f * UserData.stamina;

        else
            m_Gage.fillAmount = 1.0f;

        // Clears the reused StringBuilder before appending the new text.
        m_Sb.Remove ( 0, m_Sb.Length );
        m_Sb.Append ( UserData.stamina.ToString () );
        m_Sb.Append ( "/100" );
        m_Text_Stamina.text = m_Sb.ToString();

        if ( UserData.stamina >= 100 ) {
            m_Text_Time.text = "MAX";
        }

        if ( UserData.stamina < 100 ) {
            string _Stamina_TimeString = DataManager.Shard.Load_Data ( "Stamina_Time" );

            // 스태미너 시간이 없다면 시간을 설정해주고 스태미너 타임을 갱신해 준다.
            if ( _Stamina_TimeString != null && _Stamina_TimeString.Equals ( "0" ) ) {
                _Stamina_TimeString = System.DateTime.Now.AddMinutes ( m_FullCountMinute ).Ticks.ToString ();
                m_Time = ( long ) ( long.Parse ( _Stamina_TimeString ) * 0.0000001 );
                long _currentTime = ( long ) ( System.DateTime.Now.Ticks * 0.0000001 );

                long _Count = m_Time - _currentTime;

                int h = Mathf.FloorToInt ( ( float ) ( _Count % 86400 / 3600 ) );
                int m = Mathf.FloorToInt ( ( float ) ( ( _Count % 86400 - h * 3600 ) / 60 ) );
                int s = Mathf.FloorToInt ( ( float ) ( _Count % 60 ) );

                m_Text_Time.text = string.Format ( "{0:00}", m );
                m_Text_Time.text += string.Format ( ":{0:00}", s );

                DataManager.Shard.Save_Data ( "Stamina_Time", _Stamina_TimeString );

                return;
            }
        }
    }

    /// <summary>
    /// Ticks once per second for as long as the popup object stays active. Each pass reloads the
    /// saved deadline, so changes written by Set_Stamina or Start take effect on the next pass.
    /// </summary>
    IEnumerator TimeLoop() {
        while ( true ) {
            string _Stamina_TimeString = DataManager.Shard.Load_Data ( "Stamina_Time" );

            long _stamina_Time = 0;

            // 스태미너 시간이 있다면
            if ( _Stamina_TimeString != null && long.Parse ( _Stamina_TimeString ) > 0 ) {
                m_Time = ( long ) ( long.Parse ( _Stamina_TimeString ) * 0.0000001 );
                long _currentTime = ( long ) ( System.DateTime.Now.Ticks * 0.0000001 );

                _stamina_Time = m_Time - _currentTime;

                // When the deadline has passed, one point is added. Stamina then either reaches
                // the cap and the countdown is cleared, or a new deadline 2 minutes from now is
                // saved and shown.
                if ( _stamina_Time <= 0 ) {
                    UserData.stamina++;

                    // 스태미너가 전부 충전 됐으면 정지.
                    if ( UserData.stamina >= 100 ) {
                        m_Text_Time.text = "MAX";
                        DataManager.Shard.Save_Data ( "Stamina_Time", "0" );
                    }

                    else {
                        _Stamina_TimeString = System.DateTime.Now.AddMinutes ( m_FullCountMinute ).Ticks.ToString ();
                        m_Time = ( long ) ( long.Parse ( _Stamina_TimeString ) * 0.0000001 );
                        _stamina_Time = m_Time - _currentTime;

                        int h = Mathf.FloorToInt ( ( float ) ( _stamina_Time % 86400 / 3600 ) );
                        int m = Mathf.FloorToInt ( ( float ) ( ( _stamina_Time % 86400 - h * 3600 ) / 60 ) );
                        int s = Mathf.FloorToInt ( ( float ) ( _stamina_Time % 60 ) );

                        m_Text_Time.text = string.Format ( "{0:00}", m );
                        m_Text_Time.text += string.Format ( ":{0:00}", s );

                        DataManager.Shard.Save_Data ( "Stamina_Time", _Stamina_TimeString );
                    }
                }

                else {
                    // Deadline not reached yet: only the remaining minutes and seconds are
                    // redrawn.
                    int h = Mathf.FloorToInt ( ( float ) ( _stamina_Time % 86400 / 3600 ) );
                    int m = Mathf.FloorToInt ( ( float ) ( ( _stamina_Time % 86400 - h * 3600 ) / 60 ) );
                    int s = Mathf.FloorToInt ( ( float ) ( _stamina_Time % 60 ) );

                    m_Text_Time.text = string.Format ( "{0:00}", m );
                    m_Text_Time.text += string.Format ( ":{0:00}", s );
                }
            }

            yield return new WaitForSeconds ( 1.0f );
        }
    }
}
