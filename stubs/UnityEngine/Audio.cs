// Stand-in for UnityEngine.Audio: the mixer holds its exposed parameters (volumes in dB).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();
        public AudioMixer(string name) { this.name = name; }
        /// <summary>
        /// Any name is stored and reported as set, unlike Unity, whose mixer returns false for a
        /// name that is not an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { m_Values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return m_Values.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup(string name) { this.name = name; }
    }
}
