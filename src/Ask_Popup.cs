/*
 * Yes/no popup whose Show_Popup runs the base show and then branches on the ask type.
 */
using UnityEngine;
using COMMON;

public class Ask_Popup : UI_Popup_Base
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_Text;
    [SerializeField]
    private UILabel m_Text_Yes;
    [SerializeField]
    private UILabel m_Text_No;

    public override void Show_Popup()
    {
        base.Show_Popup();

        // Every case only breaks, so the result is the same as the base Show_Popup for every type.
        switch (m_eAskPopupType)
        {
            case eAskPopupType.eCoin_Shortage:
                break;
            case eAskPopupType.eStamina_Shortage:
                break;
            case eAskPopupType.eStamina_Coinable:
                break;
            default:
                break;
        }
    }
}
