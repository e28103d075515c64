// Stand-in for UnityEngine.Playables and UnityEngine.Timeline: a graph of playables with inputs,
// weights and time; the PlayableDirector component that builds a timeline's graph, plays it on
// awake and evaluates it frame by frame; and the timeline, track and clip assets that make such a
// graph.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace UnityEngine
{
    public interface IExposedPropertyTable { }

    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public Object defaultValue;

        // The stand-in's graphs hold no table of scene references: the clip's own value serves.
        public T Resolve(IExposedPropertyTable resolver) { return defaultValue as T; }
    }
}

namespace UnityEngine.Playables
{
    public struct FrameData
    {
        public float deltaTime;
    }

    public class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
    }

    internal class Node
    {
        public Graph Graph;
        public PlayableBehaviour Behaviour;
        public readonly List<Node> Inputs = new List<Node>();
        public Node Output;
        public double Time;
        // The clip this playable plays, the weight of its input (a clip's is 1 inside its start..end,
        // 0 outside) and the object bound to its track's output.
        public TimelineClip Clip;
        public float Weight = 1f;
        public Object PlayerData;
    }

    internal class Graph
    {
        public IExposedPropertyTable Resolver;
        public readonly List<Node> Nodes = new List<Node>();

        public Node Add(PlayableBehaviour behaviour, int inputCount)
        {
            var n = new Node { Graph = this, Behaviour = behaviour };
            for (int i = 0; i < inputCount; i++) n.Inputs.Add(null);
            Nodes.Add(n);
            return n;
        }
    }

    public struct PlayableGraph
    {
        internal Graph m_Graph;

        internal static PlayableGraph Create(IExposedPropertyTable resolver = null) { return new PlayableGraph { m_Graph = new Graph { Resolver = resolver } }; }
        public IExposedPropertyTable GetResolver() { return m_Graph.Resolver; }

        // Playables that feed no other playable, in the order they were made.
        public Playable GetRootPlayable(int index) { return new Playable(m_Graph.Nodes.Where(n => n.Output == null).ElementAt(index)); }

        internal void Connect(Playable source, int sourceOutputPort, Playable destination, int destinationInputPort)
        {
            var d = destination.m_Node;
            while (d.Inputs.Count <= destinationInputPort) d.Inputs.Add(null);
            d.Inputs[destinationInputPort] = source.m_Node;
            source.m_Node.Output = d;
        }

        internal void Play()
        {
            foreach (var n in m_Graph.Nodes.ToList()) n.Behaviour?.OnGraphStart(new Playable(n));
        }

        // Advances the roots' time and lets every playable process the frame, given the object bound
        // to its output. A playable of weight 0 (a clip outside its time, paused) processes none.
        internal void Evaluate(float deltaTime)
        {
            foreach (var n in m_Graph.Nodes) if (n.Output == null) Advance(n, deltaTime);
            foreach (var n in m_Graph.Nodes.ToList())
                if (n.Weight > 0) n.Behaviour?.ProcessFrame(new Playable(n), new FrameData { deltaTime = deltaTime }, Bound(n));
        }

        static Object Bound(Node n)
        {
            for (; n != null; n = n.Output) if (n.PlayerData != null) return n.PlayerData;
            return null;
        }

        static void Advance(Node n, double dt)
        {
            n.Time += dt;
            foreach (var i in n.Inputs) if (i != null) Advance(i, dt);
        }
    }

    public struct Playable
    {
        internal Node m_Node;
        internal Playable(Node node) { m_Node = node; }

        internal static Playable Create(PlayableGraph graph, int inputCount = 0) { return new Playable(graph.m_Graph.Add(null, inputCount)); }
        public PlayableGraph GetGraph() { return new PlayableGraph { m_Graph = m_Node.Graph }; }
        public int GetInputCount() { return m_Node.Inputs.Count; }
        public Playable GetInput(int inputPort) { return new Playable(m_Node.Inputs[inputPort]); }
        public double GetTime() { return m_Node.Time; }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        internal Node m_Node;

        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0)
        {
            return new ScriptPlayable<T> { m_Node = graph.m_Graph.Add(new T(), inputCount) };
        }

        // The playable gets a copy of the template.
        public static ScriptPlayable<T> Create(PlayableGraph graph, T template, int inputCount = 0)
        {
            var copy = (T)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(template, null);
            return new ScriptPlayable<T> { m_Node = graph.m_Graph.Add(copy, inputCount) };
        }

        public T GetBehaviour() { return (T)m_Node.Behaviour; }

        public static implicit operator Playable(ScriptPlayable<T> playable) { return new Playable(playable.m_Node); }

        public static explicit operator ScriptPlayable<T>(Playable playable)
        {
            if (!(playable.m_Node.Behaviour is T)) throw new InvalidCastException("Can't cast Playable to ScriptPlayable<" + typeof(T).Name + ">");
            return new ScriptPlayable<T> { m_Node = playable.m_Node };
        }
    }

    // Plays on awake, as Unity's default: the first frame its object is active it builds its
    // asset's graph and starts it; each frame then advances the time by the frame time, gives each
    // clip its weight at that time and processes the frame.
    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        internal readonly Dictionary<Object, Object> m_Bindings = new Dictionary<Object, Object>();
        PlayableGraph m_Graph;

        public PlayableAsset playableAsset { get; set; }

        public void SetGenericBinding(Object key, Object value) { m_Bindings[key] = value; }

        internal void Frame(float deltaTime)
        {
            if (m_Graph.m_Graph == null)
            {
                m_Graph = PlayableGraph.Create(this);
                playableAsset.CreatePlayable(m_Graph, gameObject);
                m_Graph.Play();
            }
            double time = m_Graph.GetRootPlayable(0).GetTime() + deltaTime;
            foreach (var n in m_Graph.m_Graph.Nodes)
                if (n.Clip != null) n.Weight = time >= n.Clip.start && time < n.Clip.start + n.Clip.duration ? 1f : 0f;
            m_Graph.Evaluate(deltaTime);
        }
    }
}

namespace UnityEngine.Timeline
{
    public enum ClipCaps { None = 0 }

    public interface ITimelineClipAsset
    {
        ClipCaps clipCaps { get; }
    }

    public class TimelineClip
    {
        public Object asset { get; set; }
        public string displayName { get; set; }
        public double start { get; set; }
        public double duration { get; set; }
    }

    public abstract class TrackAsset : PlayableAsset
    {
        readonly List<TimelineClip> m_Clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() { return m_Clips; }

        public TimelineClip CreateClip<T>() where T : ScriptableObject, new()
        {
            var clip = new TimelineClip { asset = new T(), displayName = typeof(T).Name };
            m_Clips.Add(clip);
            return clip;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount)
        {
            return Playable.Create(graph, inputCount);
        }

        // As the timeline builds a track: its mixer, with each clip's playable on an input.
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var mixer = CreateTrackMixer(graph, owner, m_Clips.Count);
            for (int i = 0; i < m_Clips.Count; i++)
            {
                var clip = ((PlayableAsset)m_Clips[i].asset).CreatePlayable(graph, owner);
                clip.m_Node.Clip = m_Clips[i];
                graph.Connect(clip, 0, mixer, i);
            }
            return mixer;
        }
    }

    public class TimelineAsset : PlayableAsset
    {
        readonly List<TrackAsset> m_Tracks = new List<TrackAsset>();

        public T CreateTrack<T>() where T : TrackAsset, new()
        {
            var track = new T();
            m_Tracks.Add(track);
            return track;
        }

        // The timeline's playable, with each track's mixer on an input, fed the object that the
        // owner's director binds to that track.
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var root = Playable.Create(graph, m_Tracks.Count);
            var bindings = owner.GetComponent<PlayableDirector>().m_Bindings;
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                var mixer = m_Tracks[i].CreatePlayable(graph, owner);
                bindings.TryGetValue(m_Tracks[i], out mixer.m_Node.PlayerData);
                graph.Connect(mixer, 0, root, i);
            }
            return root;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b) { }
    }
}
