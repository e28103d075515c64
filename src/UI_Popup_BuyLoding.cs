/*
 * Spins a loading icon for as long as the object is active, restarting the rotation coroutine on
 * each enable and stopping it on disable.
 */
using UnityEngine;
using System.Collections;

public class UI_Popup_BuyLoding : MonoBehaviour
{
    public Transform m_LodingIcon;

    void OnDestroy()
    {
        m_LodingIcon = null;
    }

    void Start()
    {

    }

    public void Set_BuyLodingText()
    {

    }

    public void Set_RestoreLodingText()
    {

    }

    void OnEnable()
    {
        // Stops any earlier run first, so repeated enables never leave two loops rotating the
        // icon.
        StopCoroutine("LodingLoop");
        StartCoroutine("LodingLoop");
    }

    void OnDisable()
    {
        StopCoroutine("LodingLoop");
    }

    IEnumerator LodingLoop()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time and resumes no sooner than the next frame. At 60 fps
            // this is about 5 degrees per frame, roughly 300 degrees a second, and the icon
            // freezes when the time scale is 0.
            yield return new WaitForSeconds(0.01f);

            m_LodingIcon.localEulerAngles += new Vector3(0f, 0f, 5f);
        }
    }
}
