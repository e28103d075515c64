/*
 * Shows the ad banner while this object is enabled and hides it when it is disabled.
 */
using UnityEngine;

public class AdsPopup : MonoBehaviour
{
    void OnEnable()
    {
        AdsManager.GetInstance().ShowBanner();
    }

    void OnDisable()
    {
        AdsManager.GetInstance().HideBanner();
    }
}
