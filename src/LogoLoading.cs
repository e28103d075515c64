/*
 * Loads the logo scene as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using COMMON;

public class LogoLoading : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(eSceneName.Scene_Logo.ToString());
    }
}
