/*
 * Holds a label and sets its text to "Failed" when asked.
 */
using UnityEngine;

public class UI_Popup_BuyFailed : MonoBehaviour
{
    public UILabel m_Text;

    void OnDestroy()
    {
        m_Text = null;
    }

    void Start()
    {

    }

    public void Set_BuyFailedText()
    {
        m_Text.text = "Failed";
    }
}
