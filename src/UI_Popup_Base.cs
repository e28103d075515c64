/*
 * Base for popups. It opens the popup, hides it through an optional "Hide" animator trigger, shows
 * or hides an ad banner on enable and disable, and keeps success and fail callbacks plus an ask
 * type for subclasses. The global m_isPopupAni flag blocks new popups while a hide animation runs.
 */
using UnityEngine;
using COMMON;

public class UI_Popup_Base : MonoBehaviour
{
    protected Animator m_PopupAni;
    protected bool _isAni;
    protected vv_Parameter_Handler m_SuccessFunc;
    protected vv_Parameter_Handler m_FailFunc;
    protected bool m_IsSuccess;

    [HideInInspector]
    public bool m_IsPuzzlePopup;

    protected COMMON.eAskPopupType m_eAskPopupType;

    void OnDestroy()
    {
        m_PopupAni = null;
    }

    void OnEnable()
    {
        // A banner appears only once the animator is cached; Show_Popup caches it before
        // activation, so the banner shows from the first opening.
        if (m_PopupAni != null) AdsManager.GetInstance().ShowBanner();
    }

    void OnDisable()
    {
        AdsManager.GetInstance().HideBanner();
    }

    public virtual void Show_Popup()
    {
        // Opening is refused while any popup or transition holds the busy flag.
        if (COMMON.Common.Shared.m_isPopupAni == true) return;

        if (m_PopupAni == null)
        {
            m_PopupAni = GetComponent<Animator>();
        }
        gameObject.SetActive(true);

        // The popup is pushed as an Android button state.
        AndroidButton_Manager.GetInstance().PushState(gameObject);
    }

    public virtual void Set_Gimic(int _index = 0)
    {

    }

    public virtual void Set_AskPopupType(COMMON.eAskPopupType _eAskPopupType)
    {
        m_eAskPopupType = _eAskPopupType;
    }

    // 팝업 숨기는 연출
    public virtual void Pop_Hide_Popup()
    {
        // Sets the global busy flag until Hide_Popup_End, which the Hide animation is expected to
        // call; without an animator the hide ends at once.
        COMMON.Common.Shared.m_isPopupAni = true;

        if (m_PopupAni != null)
        {
            m_PopupAni.SetTrigger("Hide");
        }
        else
        {
            Hide_Popup_End();
        }
    }

    public virtual void Hide_Popup_End()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        // Clears both the global flag and this popup's own animation flag before deactivation.
        _isAni = false;

        gameObject.SetActive(false);
    }

    public virtual void Set_Func(vv_Parameter_Handler _successFunc, vv_Parameter_Handler _failFunc)
    {
        m_SuccessFunc = _successFunc;
        m_FailFunc = _failFunc;
    }

    public virtual bool Get_IsSuccess()
    {
        return m_IsSuccess;
    }
}
