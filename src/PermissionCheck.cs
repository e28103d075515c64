/*
 * Caps the frame rate at 60 and reads an API level from the OS description. At level 23 or above
 * it asks for external-storage read access and loads the logo scene only when access is granted; a
 * denial quits the app. Below 23 it loads the logo scene directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class PermissionCheck : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
        // Takes the three characters after the first hyphen and parses them as the level, so
        // "...API-26 (...)" gives "26 ", and int.Parse allows the trailing space. If there is no
        // hyphen, IndexOf returns -1 and the slice starts at index 0.
        string _str = SystemInfo.operatingSystem.Substring(SystemInfo.operatingSystem.IndexOf("-") + 1, 3);
        int _num = int.Parse(_str);
        // Level 23 is the first at which this code asks for the permission while the app runs.
        if (_num >= 23)
        {
            RequestPermission();
        }
        else
        {
            SceneManager.LoadScene("Scene_Logo");
        }
    }

    public void RequestPermission()
    {
        HG.PermissionManager.RequestPermission("android.permission.READ_EXTERNAL_STORAGE", OnGranted, OnDenied);
    }

    void OnGranted(string obj)
    {
        SceneManager.LoadScene("Scene_Logo");
    }

    void OnDenied(string obj)
    {
        App_Quit();
    }

    public void App_Quit()
    {
        Application.Quit();
    }
}
