/*
 * Models a panel with a black switch pair, a main switch pair and an optional film overlay. Before
 * Set_Gimic converts them, the black switch pair toggles on its own. After that, the main switch
 * pair toggles and also flips the film and background between their off and on variants. Each
 * action passes its own number to m_SuccessFunc: 0 and 1 for the main switch off and on, 2 and 3
 * for film fitted with the switch off or on, and 4 and 5 for the black switch off and on.
 */
using UnityEngine;

public class S19_Popup_3 : UI_Popup_Base
{
    [ SerializeField ] private GameObject m_Black_Switch_Off;
    [ SerializeField ] private GameObject m_Black_Switch_On;

    [ SerializeField ] private GameObject m_Switch_Off;
    [ SerializeField ] private GameObject m_Switch_On;

    [ SerializeField ] private GameObject m_On_BG;

    [ SerializeField ] private GameObject m_Film_On;
    [ SerializeField ] private GameObject m_Film_Off;

    private bool m_IsLeverOn;
    #region Func
    /// <summary>
    /// Named after the object that was tapped: tapping the off switch turns it on, and
    /// Set_Black_Switch_On does the reverse.
    /// </summary>
    public void Set_Black_Switch_Off()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
        m_Black_Switch_Off.SetActive(false);
        m_Black_Switch_On.SetActive(true);
        m_SuccessFunc(5);
    }

    public void Set_Black_Switch_On()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
        m_Black_Switch_Off.SetActive(true);
        m_Black_Switch_On.SetActive(false);
        m_SuccessFunc(4);
    }

    public void Set_Switch_Off()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
        m_Switch_Off.SetActive(false);
        m_Switch_On.SetActive(true);
        // The film is swapped only when its off variant is showing, so a panel without film stays
        // without it.
        if(m_Film_Off.activeSelf)
        {
            m_Film_Off.SetActive(false);
            m_Film_On.SetActive(true);
        }
        m_On_BG.SetActive(true);
        m_SuccessFunc(1);
    }

    public void Set_Switch_On()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
        m_Switch_Off.SetActive(true);
        m_Switch_On.SetActive(false);
        if(m_Film_On.activeSelf)
        {
            m_Film_Off.SetActive(true);
            m_Film_On.SetActive(false);
        }
        m_On_BG.SetActive(false);
        m_SuccessFunc(0);
    }

    public void Use_Film()
    {
        if(Inventory.Shared.IsUsingItem("s9_film"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            // The film variant follows the main switch, so fitting it while the switch is on shows
            // the lit film at once.
            if(m_Switch_On.activeSelf)
            {
                m_Film_On.SetActive(true);
                m_SuccessFunc(3);
            }
            else
            {
                m_Film_Off.SetActive(true);
                m_SuccessFunc(2);
            }
        }
    }
    #endregion

    public override void Set_Gimic(int _index = 0)
    {
        // Index 0 and index 1 both carry the black switch's position over to the main switch and
        // then hide both black switches. Index 0 lights the background only when the black switch
        // was on, while index 1 always lights it. Neither index calls m_SuccessFunc.
        if(_index == 0)
        {
            m_IsLeverOn = true;
            if(m_Black_Switch_Off.activeSelf)
            {
                m_Switch_Off.SetActive(true);
                if(m_Film_On.activeSelf)
                {
                    m_Film_Off.SetActive(true);
                    m_Film_On.SetActive(false);
                }
            }
            else if(m_Black_Switch_On.activeSelf)
            {
                m_Switch_On.SetActive(true);
                if(m_Film_Off.activeSelf)
                {
                    m_Film_Off.SetActive(false);
                    m_Film_On.SetActive(true);
                }
                m_On_BG.SetActive(true);
            }
            m_Black_Switch_Off.SetActive(false);
            m_Black_Switch_On.SetActive(false);
        }
        else if(_index == 1)
        {
            m_On_BG.SetActive(true);
            if(m_Black_Switch_Off.activeSelf)
            {
                m_Switch_Off.SetActive(true);
                if(m_Film_On.activeSelf)
                {
                    m_Film_Off.SetActive(true);
                    m_Film_On.SetActive(false);
                }
            }
            else if(m_Black_Switch_On.activeSelf)
            {
                m_Switch_On.SetActive(true);
                if(m_Film_Off.activeSelf)
                {
                    m_Film_Off.SetActive(false);
                    m_Film_On.SetActive(true);
                }
            }
            m_Black_Switch_Off.SetActive(false);
            m_Black_Switch_On.SetActive(false);  
        }
        else if(_index == 2)
        {
            // Index 2 and index 3 force the film's off or on variant, showing film even when none
            // was fitted through Use_Film.
            m_Film_Off.SetActive(true);
            m_Film_On.SetActive(false);
        }
        else if(_index == 3)
        {
            m_Film_Off.SetActive(false);
            m_Film_On.SetActive(true);
        }
    }
}
