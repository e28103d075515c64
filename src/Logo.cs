/*
 * First scene logic: caps the frame rate at 60, starts Game Center login and moves to the title
 * scene after 3 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using COMMON;

public class Logo : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
        // The value is not used; only the getter runs here.
        XmlManager _x = XmlManager.instance;
        Invoke("LogoEnd", 3.0f);
        GameCenterManager.GetInstance().LogIn();
    }
    void LogoEnd()
    {
        SceneManager.LoadScene(eSceneName.Scene_Title.ToString());
    }
}
