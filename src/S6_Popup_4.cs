/*
 * Set_Tablet shows the tablet object, and nothing else happens here.
 */
using UnityEngine;

public class S6_Popup_4 : UI_Popup_Base
{
    [SerializeField] GameObject m_Tablet;

    public void Set_Tablet()
    {
        m_Tablet.SetActive(true);
    }
}
