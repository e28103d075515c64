/*
 * Links popups to the stage's objects; _index must be inside m_Obj_Popup.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class InGame_Stage : MonoBehaviour
{
    public List<Obj> m_Obj_Popup = new List<Obj>();

    public void Connet_Popup(int _index, UI_Popup_Base _ui_Popup_Base)
    {
        m_Obj_Popup[_index].m_UI_Popup_Base = _ui_Popup_Base;
    }
}
