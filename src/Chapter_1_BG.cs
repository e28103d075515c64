/*
 * Background behaviour for chapter 1; Start and Update do nothing.
 */
using UnityEngine;
using COMMON;

public class Chapter_1_BG : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
