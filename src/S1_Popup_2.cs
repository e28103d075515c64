/*
 * Declares a popup that adds nothing to UI_Popup_Base.
 */
#region NameSpace
using UnityEngine;
#endregion
public class S1_Popup_2 : UI_Popup_Base
{
}
