/*
 * Runs a cuckoo-clock puzzle. Use_Key places the bird, after which each of the four Set_Button
 * handlers picks how far the hour and minute hands must turn from where the last press left them,
 * stores its own number in m_Index, and starts the MoveSotate coroutine. That coroutine turns the
 * hands clockwise to their targets, waits, sweeps the second hand to a per-button stop where the
 * bird flashes, and then completes the second hand's full turn. Common.Shared.m_isPopupAni acts as
 * a lock from the button press until the second hand's turn ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;
using static COMMON.Common;

public class S7_Popup_4 : UI_Popup_Base
{
    [SerializeField]
    GameObject m_Bird;
    [SerializeField]
    GameObject m_BirdOn;

    [SerializeField]
    Transform m_Hour;
    [SerializeField]
    Transform m_Min;
    [SerializeField]
    Transform m_Sec;

    /// <summary>
    /// Degrees turned so far in the current move; each hand's value is reset to 0 when it reaches
    /// its target.
    /// </summary>
    float m_Angle_Hour;
    float m_Angle_Min;
    float m_Angle_Sec;

    /// <summary>
    /// Target travel for the current move as a negative (clockwise) offset from the hand's position
    /// before the move, not an absolute angle.
    /// </summary>
    float m_Angle_Limite_Hour;
    float m_Angle_Limite_Min;
    float m_Angle_Limite_Sec;

    /// <summary>
    /// Last button pressed, 1 to 4, or 0 before any press; the next press reads it to work out how
    /// far each hand is from its new target.
    /// </summary>
    int m_Index;

    #region << Public Method >>
    public S7_Popup_4()
    {

    }

    public void Use_Key()
    {
        if (Inventory.Shared.IsUsingItem("s7_cuckoo"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            GetComponent<Collider2D>().enabled = false;
            m_Bird.SetActive(true);
            m_SuccessFunc(0);
        }
    }

    public void Set_Button_1()
    {
        // The click sound plays before the guards, so it sounds even when the press is ignored.
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassLock);

        if(!m_Bird.activeSelf) return;
        // Rejects presses while any popup animation, including a running MoveSotate, holds the
        // shared flag; it is cleared only at the end of MoveSotate.
        if(Common.Shared.m_isPopupAni) return;
        Common.Shared.m_isPopupAni = true;

        // Buttons 1 and 2 leave the hour hand at 0 and buttons 3 and 4 at -180, so the travel is 0
        // or -180 depending on the previous press.
        if(m_Index == 1)
        {
            m_Angle_Limite_Hour = 0;
        }
        else if(m_Index == 2)
        {
            m_Angle_Limite_Hour = 0;
        }
        else if(m_Index == 3)
        {
            m_Angle_Limite_Hour = -180;
        }
        else if(m_Index == 4)
        {
            m_Angle_Limite_Hour = -180;
        }

        // Minute targets are -270 for buttons 1 and 3 and -90 for buttons 2 and 4; e.g. after
        // button 1 (at -270), pressing 2 travels -180, and -270 - 180 = -450, which is -90 modulo
        // 360.
        if(m_Index == 1)
        {
            m_Angle_Limite_Min = 0;
        }
        else if(m_Index == 2)
        {
            m_Angle_Limite_Min = -180;
        }
        else if(m_Index == 3)
        {
            m_Angle_Limite_Min = 0;
        }
        else if(m_Index == 4)
        {
            m_Angle_Limite_Min = -180;
        }

        // With no earlier press, the hands start from 0, so the travel equals the absolute target.
        if(m_Index == 0)
        {
            m_Angle_Limite_Hour = 0;
            m_Angle_Limite_Min = -270;
        }
        
        // The second hand always starts this move at 0, so this limit is also its absolute stop.
        m_Angle_Limite_Sec = -210;
        

        m_Index = 1;
        // StartCoroutine looks up the coroutine by this name string, so renaming MoveSotate breaks
        // every button.
        StartCoroutine("MoveSotate");
    }
    public void Set_Button_2()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassLock);

        if(!m_Bird.activeSelf) return;
        if(Common.Shared.m_isPopupAni) return;
        Common.Shared.m_isPopupAni = true;
        
        if(m_Index == 1)
        {
            m_Angle_Limite_Hour = 0;
        }
        else if(m_Index == 2)
        {
            m_Angle_Limite_Hour = 0;
        }
        else if(m_Index == 3)
        {
            m_Angle_Limite_Hour = -180;
        }
        else if(m_Index == 4)
        {
            m_Angle_Limite_Hour = -180;
        }

        if(m_Index == 1)
        {
            m_Angle_Limite_Min = -180;
        }
        else if(m_Index == 2)
        {
            m_Angle_Limite_Min = 0;
        }
        else if(m_Index == 3)
        {
            m_Angle_Limite_Min = -180;
        }
        else if(m_Index == 4)
        {
            m_Angle_Limite_Min = 0;
        }

        if(m_Index == 0)
        {
            m_Angle_Limite_Hour = 0;
            m_Angle_Limite_Min = -90;
        }
        
        m_Angle_Limite_Sec = -90;
        
        m_Index = 2;
        StartCoroutine("MoveSotate");
    }

    public void Set_Button_3()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassLock);

        if(!m_Bird.activeSelf) return;
        if(Common.Shared.m_isPopupAni) return;
        Common.Shared.m_isPopupAni = true;

        if(m_Index == 1)
        {
            m_Angle_Limite_Hour = -180;
        }
        else if(m_Index == 2)
        {
            m_Angle_Limite_Hour = -180;
        }
        else if(m_Index == 3)
        {
            m_Angle_Limite_Hour = 0;
        }
        else if(m_Index == 4)
        {
            m_Angle_Limite_Hour = 0;
        }

        if(m_Index == 1)
        {
            m_Angle_Limite_Min = 0;
        }
        else if(m_Index == 2)
        {
            m_Angle_Limite_Min = -180;
        }
        else if(m_Index == 3)
        {
            m_Angle_Limite_Min = 0;
        }
        else if(m_Index == 4)
        {
            m_Angle_Limite_Min = -180;
        }
        if(m_Index == 0)
        {
            m_Angle_Limite_Hour = -180;
            m_Angle_Limite_Min = -270;
        }

        
        m_Angle_Limite_Sec = -150;
        
        m_Index = 3;
        StartCoroutine("MoveSotate");
    }
    public void Set_Button_4()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassLock);

        if(!m_Bird.activeSelf) return;
        if(Common.Shared.m_isPopupAni) return;
        Common.Shared.m_isPopupAni = true;

        if(m_Index == 1)
        {
            m_Angle_Limite_Hour = -180;
        }
        else if(m_Index == 2)
        {
            m_Angle_Limite_Hour = -180;
        }
        else if(m_Index == 3)
        {
            m_Angle_Limite_Hour = 0;
        }
        else if(m_Index == 4)
        {
            m_Angle_Limite_Hour = 0;
        }

        if(m_Index == 1)
        {
            m_Angle_Limite_Min = -180;
        }
        else if(m_Index == 2)
        {
            m_Angle_Limite_Min = 0;
        }
        else if(m_Index == 3)
        {
            m_Angle_Limite_Min = -180;
        }
        else if(m_Index == 4)
        {
            m_Angle_Limite_Min = 0;
        }
        if(m_Index == 0)
        {
            m_Angle_Limite_Hour = -180;
            m_Angle_Limite_Min = -90;
        }
        
        m_Angle_Limite_Sec = -270;
        
        m_Index = 4;
        StartCoroutine("MoveSotate");
    }

    /// <summary>
    /// Needs m_Index already set to the new button, because the snap positions below are chosen
    /// from it.
    /// </summary>
    IEnumerator MoveSotate()
    {
        bool _hourCheck = false;
        bool _minCheck = false;
        while (true)
        {
            yield return null;

            // Turns 200 degrees per second clockwise; at 60 fps that is about -3.33 degrees per
            // frame, so a 180-degree move takes about 0.9 s.
            float _rotation = -1f * Time.deltaTime * 200;
            
            if(!_hourCheck)
            {
                // A travel of 0 fails this test on the first frame, so that hand snaps in place
                // without moving.
                if(m_Angle_Hour + _rotation > m_Angle_Limite_Hour)
                {
                    m_Hour.Rotate(new Vector3(0, 0, _rotation));
                    m_Angle_Hour += _rotation;
                }
                else
                {
                    // Instead of adding the last partial step, the hand snaps to its exact
                    // absolute angle, so frame-rate rounding never accumulates across presses.
                    if(m_Index == 1)
                    {
                        m_Hour.eulerAngles = new Vector3(0,0,0);
                    }
                    else if(m_Index == 2)
                    {
                        m_Hour.eulerAngles = new Vector3(0,0,0);
                    }
                    else if(m_Index == 3)
                    {
                        m_Hour.eulerAngles = new Vector3(0,0,-180);
                    }
                    else if(m_Index == 4)
                    {
                        m_Hour.eulerAngles = new Vector3(0,0,-180);
                    }
                    m_Angle_Hour = 0;
                    _hourCheck = true;
                }
            }

            if(!_minCheck)
            {
                if(m_Angle_Min + _rotation > m_Angle_Limite_Min)
                {
                    m_Min.Rotate(new Vector3(0, 0, _rotation));
                    m_Angle_Min += _rotation;
                }
                else
                {
                    if(m_Index == 1)
                    {
                        m_Min.eulerAngles = new Vector3(0,0,-270);
                    }
                    else if(m_Index == 2)
                    {
                        m_Min.eulerAngles = new Vector3(0,0,-90);
                    }
                    else if(m_Index == 3)
                    {
                        m_Min.eulerAngles = new Vector3(0,0,-270);
                    }
                    else if(m_Index == 4)
                    {
                        m_Min.eulerAngles = new Vector3(0,0,-90);
                    }
                    m_Angle_Min = 0;
                    _minCheck = true;
                }
            }

            if(_hourCheck && _minCheck)
            {
                break;
            }
        }

        // Both hands must reach their targets before the second hand starts, one second later.
        yield return new WaitForSeconds(1.0f);

        bool _Check = false;
        while(true)
        {
            yield return null;

            float _rotation = -1f * Time.deltaTime * 200;

            // The second hand keeps turning until it completes -360, passing through the
            // per-button stop on the way.
            if(m_Angle_Sec + _rotation > -360)
            {
                if(m_Angle_Sec + _rotation > m_Angle_Limite_Sec)
                {
                    m_Angle_Sec += _rotation;
                    m_Sec.Rotate(new Vector3(0, 0, _rotation));
                }
                else
                {
                    // _Check makes the stop and the bird flash happen once per move; later frames
                    // keep turning toward -360.
                    if(!_Check)
                    {
                        if(m_Index == 1)
                        {
                            m_Sec.eulerAngles = new Vector3(0,0,-210);
                        }
                        else if(m_Index == 2)
                        {
                            m_Sec.eulerAngles = new Vector3(0,0,-90);
                        }
                        else if(m_Index == 3)
                        {
                            m_Sec.eulerAngles = new Vector3(0,0,-150);
                        }
                        else if(m_Index == 4)
                        {
                            m_Sec.eulerAngles = new Vector3(0,0,-270);
                        }

                        _Check = true;
                        m_Bird.SetActive(false);
                        m_BirdOn.SetActive(true);
                        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                        // This wait pauses the coroutine, so the second hand stands still at its
                        // stop while the flashing bird is shown.
                        yield return new WaitForSeconds(1.0f);
                        m_Bird.SetActive(true);
                        m_BirdOn.SetActive(false);
                    }
                    else
                    {
                        m_Angle_Sec += _rotation;
                        m_Sec.Rotate(new Vector3(0, 0, _rotation));
                    }
                    
                }
            }
            else
            {
                // The full turn resets the second hand to 0, so the next move starts from a known
                // angle, and only then is the shared lock released.
                m_Sec.eulerAngles = new Vector3(0,0,0);
                m_Angle_Sec = 0;
                Common.Shared.m_isPopupAni = false;
                break;
            }
        }
    }

    #endregion

}
