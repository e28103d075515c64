using UnityEngine;
using System.Collections.Generic;

public class StageSoundList : MonoBehaviour
{
    [SerializeField]
    private List<AudioClip> m_SE_Stage_AudioClipList = new List<AudioClip>();

    /// <summary>
    /// Index is the stage effect enum value; out of range throws.
    /// </summary>
    public AudioClip Get_Stage_AudioClip(int _index)
    {
        return m_SE_Stage_AudioClipList[_index];
    }
}
