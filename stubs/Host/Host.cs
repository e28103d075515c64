// The host's part of the engine stand-in (not a Unity API): what Unity's player would do for the
// game and what the example start and the tests need. It registers scenes (the stand-in for scene
// files) and resources, runs frames, delivers the player's input and reaches objects and fields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        // A new engine: no objects, timers or scenes; saved values kept only when asked, and the
        // static state of the stand-ins and of the given assemblies as a new process has it.
        public static void Reset(string dataPath = null, bool keepSaves = false, params Assembly[] restart)
        {
            Engine.Reset();
            foreach (var a in restart.Prepend(typeof(Engine).Assembly))
                foreach (var t in a.GetTypes())
                {
                    if (t.ContainsGenericParameters) continue;
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
                }
            if (dataPath != null) Engine.s_DataPath = dataPath;
            if (!keepSaves) PlayerPrefs.DeleteAll();
        }

        // Runs a type's static initializer again (reflection's Invoke of it does nothing once run).
        static void Rerun(ConstructorInfo typeInitializer)
        {
            var method = new DynamicMethod("Rerun", null, Type.EmptyTypes, typeInitializer.Module, true);
            var il = method.GetILGenerator();
            il.Emit(OpCodes.Call, typeInitializer);
            il.Emit(OpCodes.Ret);
            ((Action)method.CreateDelegate(typeof(Action)))();
        }

        public static bool CatchErrors { get { return Engine.s_CatchErrors; } set { Engine.s_CatchErrors = value; } }
        public static Action<string> Log { set { Engine.s_LogHandler = value; } }
        public static IReadOnlyList<string> Errors { get { return Engine.s_Errors; } }
        public static IReadOnlyList<string> Played { get { return Engine.s_Played; } }
        public static IReadOnlyList<string> Saved { get { return Engine.s_Saved; } }
        public static IReadOnlyList<string> SceneLoads { get { return Engine.s_SceneLoads; } }
        public static string ActiveScene { get { return Engine.s_ActiveScene; } }
        public static float Time { get { return (float)Engine.Now; } }

        public static void RegisterScene(string name, Action build) { Engine.s_Scenes[name] = build; }
        public static void RegisterResource(string path, Func<Object> build) { Engine.s_Resources[path] = build; }

        // Loads a scene at once, as the player loads the first scene.
        public static void LoadScene(string name) { Engine.PerformLoad(name); }

        public static void Step(float dt = FrameTime) { Engine.Step(dt); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !Application.isQuitting; i++) Engine.Step(FrameTime);
        }

        public static void Press(float x, float y)
        {
            Input.s_MousePosition = new Vector3(x, y, 0);
            Input.s_MouseDown = true;
            Engine.Step(FrameTime);
        }

        public static void Release(float x, float y)
        {
            Input.s_MousePosition = new Vector3(x, y, 0);
            Input.s_MouseUp = true;
            Engine.Step(FrameTime);
        }

        public static void Tap(float x, float y) { Press(x, y); Release(x, y); }

        // A tap on the screen point where the main camera sees a world point.
        public static void TapWorld(Vector3 world)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(world);
            Tap(p.x, p.y);
        }

        public static void Key(KeyCode key)
        {
            Input.s_KeysDown.Add(key);
            Engine.Step(FrameTime);
        }

        // What an NGUI button calls: a public method without arguments on the scripts of the object
        // it names ("Name#N": the Nth object of that name, in the order they were made; "Name": the
        // shown one first). Where a widget of the scene lists that call (a UIButton's onClick, a
        // press or release list), it answers only while such a widget is shown and on (its
        // UIButton and collider), and runs all the calls of that list. A call no widget lists
        // answers on a shown object that is neither a button nor touched (a collider: taps reach
        // it). False when nothing answers.
        public static bool Click(string objectName, string method)
        {
            int hash = objectName.LastIndexOf('#');
            var go = hash < 0 ? GameObject.Find(objectName) ?? Object(objectName)
                : Objects.Where(g => g.name == objectName.Substring(0, hash)).ElementAtOrDefault(int.TryParse(objectName.Substring(hash + 1), out int n) ? n - 1 : -1);
            if (go == null) return false;
            var scripts = go.m_Components.Where(c => !c.m_Destroyed && Engine.Method(c.GetType(), method)?.IsPublic == true).ToList();
            var lists = Widgets().Where(w => w.calls.Any(d => d.m_MethodName == method && scripts.Contains(d.m_Target))).ToList();
            var pressed = lists.FirstOrDefault(w => Answers(w.go)).calls;
            if (scripts.Count == 0 || (lists.Count > 0 ? pressed == null : !go.activeInHierarchy || go.GetComponent<UIButton>() != null || go.GetComponent<Collider2D>() != null)) return false;
            if (pressed != null) foreach (var d in pressed.ToArray()) Engine.Call(d.m_Target, d.m_MethodName);
            else foreach (var c in scripts) Engine.Call(c, method);
            return true;
        }

        // The lists of calls that the widgets of the scene hold, each with the widget's object.
        static IEnumerable<(GameObject go, List<EventDelegate> calls)> Widgets()
        {
            foreach (var go in Objects)
                foreach (var c in go.m_Components.Where(c => !c.m_Destroyed))
                    foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (f.FieldType == typeof(List<EventDelegate>) && f.GetValue(c) is List<EventDelegate> calls) yield return (go, calls);
        }

        static bool Answers(GameObject go)
        {
            var button = go.GetComponent<UIButton>();
            var collider = go.GetComponent<Collider2D>();
            return go.activeInHierarchy && (button == null || button.enabled) && (collider == null || collider.enabled);
        }

        public static IEnumerable<GameObject> Objects
        {
            get { return Engine.s_Live.Where(g => !g.m_Destroyed && !g.m_Pending).ToList(); }
        }

        public static GameObject Object(string name) { return Objects.FirstOrDefault(g => g.name == name); }

        public static T Find<T>() { return FindAll<T>().FirstOrDefault(); }

        public static List<T> FindAll<T>()
        {
            return Objects.SelectMany(g => g.m_Components).Where(c => !c.m_Destroyed).OfType<T>().ToList();
        }

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        // A scene's serialized values: the host part sets what a scene file would hold.
        public static void Set(object target, string field, object value) { Field(target.GetType(), field).SetValue(target, value); }
        public static T Get<T>(object target, string field) { return (T)Field(target.GetType(), field).GetValue(target); }
    }
}
