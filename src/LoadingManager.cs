/*
 * Loading scene that shows a random tip, fades out a black cover over 1 second and loads the
 * in-game scene asynchronously in single mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using COMMON;
public class LoadingManager : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Text;

    [SerializeField]
    private SpriteRenderer m_Black;

    void Start()
    {
        int _size = XmlManager.instance.GetTipDataCount();
        // The int Random.Range excludes its upper bound, so the index is between 0 and _size - 1.
        m_Text.text = XmlManager.instance.LoadTipDataByIndex(Random.Range(0,_size));
        StartCoroutine("StartBlack_Loop");
        SceneManager.LoadSceneAsync(eSceneName.Scene_InGame.ToString(),LoadSceneMode.Single);
    }
    private void OnDisable()
    {
        // Stops the fade if this object is disabled, for example when the loaded scene replaces
        // this one.
        StopAllCoroutines();
    }
    IEnumerator StartBlack_Loop()
    {
        float m_BlackFadeTime = 1f;
        float m_BlackFadeTimer = 0f;
        while (m_BlackFadeTimer <= m_BlackFadeTime)
        {
            yield return null;
            // The fade starts fully black and ends transparent once the timer reaches 1 second.
            m_Black.color = Color.Lerp(new Color(0f, 0f, 0f, 1f), new Color(0f, 0f, 0f, 0f), m_BlackFadeTimer);
            m_BlackFadeTimer += Time.deltaTime;
        }
        m_BlackFadeTimer = 0f;
    }
}
