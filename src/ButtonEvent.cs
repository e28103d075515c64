/*
 * Forwards Unity UI pointer events to lists of EventDelegate callbacks set in the inspector:
 * pointer down runs the press list, and pointer up runs the release list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class ButtonEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    // 버튼 눌릴 때 기능
    public List<EventDelegate> m_OnPressFuc = new List<EventDelegate>();
    // 버튼 눌렸다가 때질 때 기능
    public List<EventDelegate> m_OnReleaseFuc = new List<EventDelegate>();


    public void OnPointerDown(PointerEventData eventData)
    {
        EventDelegate.Execute(m_OnPressFuc);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        EventDelegate.Execute(m_OnReleaseFuc);
    }

}
