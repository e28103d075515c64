// Stand-in for the Spine runtime (skeletal animation): it records which animation each skeleton
// plays, on which track and whether it loops.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    [System.Serializable]
    public class TrackEntry
    {
        internal TrackEntry(string animation, bool loop) { Animation = animation; Loop = loop; }
        public string Animation { get; private set; }
        public bool Loop { get; private set; }
    }

    [System.Serializable]
    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return m_Tracks[trackIndex] = new TrackEntry(animationName, loop);
        }

        public TrackEntry GetCurrent(int trackIndex) { return m_Tracks.TryGetValue(trackIndex, out var t) ? t : null; }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        AnimationState m_State;

        public bool loop { get; set; }

        public AnimationState state { get { return m_State ?? (m_State = new AnimationState()); } }

        // Naming an animation plays it on track 0; the name read is what track 0 plays, however it
        // was set.
        public string AnimationName
        {
            get { var t = state.GetCurrent(0); return t == null ? null : t.Animation; }
            set
            {
                if (AnimationName == value) return;
                state.SetAnimation(0, value, loop);
            }
        }
    }
}
