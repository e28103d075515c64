/*
 * Background behaviour for chapter 2; Start and Update do nothing.
 */
using UnityEngine;
using COMMON;

public class Chapter_2_BG : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
