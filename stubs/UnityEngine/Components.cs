// Stand-in for the Unity engine's built-in components and assets (camera, animator, audio, sprites,
// 2D colliders and raycast, resources, saved preferences): they hold and report state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The camera tagged MainCamera, as Unity finds it.
        public static Camera main
        {
            get
            {
                var go = Engine.Find(g => g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Engine.s_ScreenHeight; } }

        // Orthographic: the screen centre looks at the camera's x and y.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Perspective projection is not modelled: the result is the same whatever the camera's
            // projection, unlike Unity, where a perspective camera treats z as a distance.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Engine.s_ScreenWidth / 2f) * UnitsPerPixel, c.y + (p.y - Engine.s_ScreenHeight / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Engine.s_ScreenWidth / 2f, (p.y - c.y) / UnitsPerPixel + Engine.s_ScreenHeight / 2f, p.z - c.z);
        }
    }

    // Records the triggers it is given. What a clip does is scene data: the host part adds the
    // animation events of a trigger's clip (a method called on the object after a delay).
    public class Animator : Behaviour
    {
        internal List<string> m_Triggers = new List<string>();
        internal Dictionary<string, List<KeyValuePair<float, string>>> m_Events = new Dictionary<string, List<KeyValuePair<float, string>>>();

        public IReadOnlyList<string> triggers { get { return m_Triggers; } }
        public string lastTrigger { get { return m_Triggers.Count == 0 ? null : m_Triggers[m_Triggers.Count - 1]; } }

        public void AddEvent(string trigger, float time, string methodName)
        {
            if (!m_Events.TryGetValue(trigger, out var list)) m_Events[trigger] = list = new List<KeyValuePair<float, string>>();
            list.Add(new KeyValuePair<float, string>(time, methodName));
        }

        /// <summary>
        /// Besides recording the name, it schedules each event added for that trigger, whatever
        /// state the animator is in; Unity's SetTrigger only sets an animator parameter.
        /// </summary>
        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
            if (m_Events.TryGetValue(name, out var list))
                foreach (var e in list)
                {
                    string method = e.Value;
                    Engine.Schedule(this, e.Key, () => { if (gameObject.activeInHierarchy) gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver); });
                }
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
        public float length { get; private set; }
    }

    // A clip that does not loop plays for its length.
    public class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused;
        double m_Start;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get { return m_Playing && (loop || clip == null || Engine.Now - m_Start < clip.length); } }
        public bool isPaused { get { return m_Paused; } }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_Start = Engine.Now;
            Engine.s_Played.Add(clip == null ? null : clip.name);
        }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause()
        {
            if (!isPlaying) return;
            m_Playing = false;
            m_Paused = true;
            m_Start = Engine.Now - m_Start;
        }
        public void UnPause()
        {
            if (!m_Paused) return;
            m_Playing = true;
            m_Paused = false;
            m_Start = Engine.Now - m_Start;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name, float width = 100f, float height = 100f) { this.name = name; textureRect = new Rect(0, 0, width, height); }
        public Rect textureRect { get; private set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public abstract class Collider2D : Behaviour
    {
        internal abstract bool Contains(Vector2 local);

        internal bool OverlapPoint(Vector2 world)
        {
            return Contains(transform.InverseTransformPoint(new Vector3(world.x, world.y, transform.position.z)));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        public Vector2 offset { get; set; }

        internal override bool Contains(Vector2 p)
        {
            return Math.Abs(p.x - offset.x) <= size.x / 2 && Math.Abs(p.y - offset.y) <= size.y / 2;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        internal override bool Contains(Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i], b = points[j];
                if ((a.y > p.y) != (b.y > p.y) && p.x < (b.x - a.x) * (p.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        // A ray at a point hits the enabled collider of an active object under that point; where
        // several overlap, the front one (smallest z, then the latest made) is hit.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            // Direction and distance are ignored: only colliders under the origin point are hit,
            // unlike Unity, which casts along the direction for that distance.
            Collider2D best = null;
            foreach (var go in Engine.s_Live)
            {
                if (go.m_Destroyed || go.m_Placeholder || !go.activeInHierarchy || go.layer == 2) continue;
                foreach (var c in go.m_Components)
                    if (c is Collider2D col && col.enabled && !col.m_Destroyed && col.OverlapPoint(origin)
                        && (best == null || col.transform.position.z <= best.transform.position.z))
                        best = col;
            }
            return new RaycastHit2D { collider = best };
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Needs a public parameterless constructor, which Unity's CreateInstance does not require.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path); }
    }

    // Saved values live in a file under Application.persistentDataPath, written at every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;

        static string FilePath { get { return Path.Combine(Engine.s_DataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                    s_Values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                return s_Values;
            }
        }

        internal static void Forget() { s_Values = null; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Engine.s_Saved.Add(key);
            Save();
        }

        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.s_DataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
