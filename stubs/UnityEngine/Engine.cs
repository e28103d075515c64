// Stand-in for the Unity engine's runtime: it runs the game's scripts as Unity would (lifecycle,
// frame loop, Invoke, coroutines, SendMessage, scene and prefab loading, Instantiate, Destroy).
// Written from what the game's scripts rely on; the host part drives it through StandIn.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_Live = new List<GameObject>();
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<Object>> s_Resources = new Dictionary<string, Func<Object>>();
        internal static readonly Dictionary<string, Object> s_ResourceCache = new Dictionary<string, Object>();
        internal static readonly List<string> s_Played = new List<string>();
        internal static readonly List<string> s_Saved = new List<string>();
        internal static readonly List<string> s_Errors = new List<string>();
        internal static readonly List<string> s_SceneLoads = new List<string>();
        internal static Action<string> s_LogHandler;
        internal static bool s_CatchErrors;
        internal static string s_ActiveScene;
        internal static float s_ScreenWidth = 1280f, s_ScreenHeight = 720f;
        internal static string s_DataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EscapeRoomGame");

        static double s_Time;
        static int s_Frame;
        static long s_Seq;
        static List<GameObject> s_Building;
        static bool s_AssetMode;
        static string s_PendingScene;
        static AsyncOperation s_PendingOp;
        static int s_PendingFrame;
        static readonly List<Timer> s_Timers = new List<Timer>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_ToDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        class Timer
        {
            public Component Owner;
            public string Name;
            public double Due;
            public long Seq;
            public Action Run;
        }

        internal static double Now { get { return s_Time; } }

        // ---------- objects ----------

        internal static void Register(GameObject go)
        {
            if (s_AssetMode) go.m_IsAsset = true;
            else s_Live.Add(go);
            if (s_Building != null) { go.m_Pending = true; s_Building.Add(go); }
        }

        internal static void Added(Component c)
        {
            var go = c.gameObject;
            if (go.m_IsAsset || go.m_Pending) return;
            if (c is MonoBehaviour mb && go.activeInHierarchy) Wake(mb);
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.m_Children.ToArray())
                foreach (var g in Subtree(child.gameObject)) yield return g;
        }

        static bool Runs(GameObject go) { return !go.m_IsAsset && !go.m_Pending && !go.m_Destroyed; }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_OnEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (!mb.m_OnEnabled) return;
            mb.m_OnEnabled = false;
            Call(mb, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!Runs(go)) return;
            foreach (var g in Subtree(go).ToList())
            {
                foreach (var c in g.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (nowActive) { if (g.activeInHierarchy) Wake(mb); }
                    else
                    {
                        Sleep(mb);
                        StopCoroutines(mb, null);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !Runs(b.gameObject) || !b.gameObject.activeInHierarchy) return;
            if (b.m_Enabled) Wake(mb);
            else Sleep(mb);
        }

        internal static GameObject Find(Func<GameObject, bool> match)
        {
            foreach (var go in s_Live)
                if (!go.m_Destroyed && !go.m_Pending && !go.m_Placeholder && go.activeInHierarchy && match(go)) return go;
            return null;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (var go in s_Live)
            {
                if (go.m_Destroyed || go.m_Pending || go.m_Placeholder || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (var c in go.m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            // In Unity this message is only a warning; here it is also not counted among the
            // errors.
            if (go.transform.m_Parent != null) { Log("DontDestroyOnLoad only works for root GameObjects", false); return; }
            go.m_Keep = true;
        }

        internal static void Destroy(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (!s_ToDestroy.Contains(obj)) s_ToDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var all = Subtree(go).ToList();
                foreach (var g in all)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && Runs(g)) Sleep(mb);
                foreach (var g in all)
                {
                    foreach (var c in g.m_Components.ToArray()) Dispose(c, Runs(g));
                    g.m_Destroyed = true;
                    s_Live.Remove(g);
                }
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                go.transform.m_Parent = null;
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is silently ignored here; Unity refuses it with an error.
                if (c is Transform) return;
                if (c is MonoBehaviour mb && Runs(c.gameObject)) Sleep(mb);
                Dispose(c, Runs(c.gameObject));
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Dispose(Component c, bool callbacks)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, null);
                s_Timers.RemoveAll(t => t.Owner == (object)mb);
                if (callbacks && mb.m_Awoken) Call(mb, "OnDestroy");
            }
            c.m_Destroyed = true;
        }

        // ---------- calling script methods ----------

        internal static MethodInfo Method(Type type, string name, bool withArg = false)
        {
            var key = (type, withArg ? name + "(1)" : name);
            if (s_Methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (withArg ? 1 : 0));
                if (m != null) break;
            }
            s_Methods[key] = m;
            return m;
        }

        internal static object Call(Component target, string name)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return null;
            return Run(target, m, new object[0]);
        }

        static object Run(Component target, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine && target is MonoBehaviour mb && m.Name == "Start") Begin(mb, m.Name, routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Fail(e.InnerException);
                return null;
            }
        }

        static void Fail(Exception e)
        {
            // Unless errors are caught, a script's exception propagates out of the current frame
            // and stops the rest of it, unlike Unity, which logs the exception and carries on with
            // the other scripts.
            if (!s_CatchErrors) ExceptionDispatchInfo.Capture(e).Throw();
            Log(e.ToString(), true);
        }

        // To every script of an active object: a method of that name taking nothing, or one
        // argument (given null), public or not.
        internal static void SendMessage(GameObject go, string name, SendMessageOptions options)
        {
            bool received = false;
            if (go.activeInHierarchy)
            {
                foreach (var c in go.m_Components.ToArray())
                {
                    if (c.m_Destroyed || !(c is MonoBehaviour)) continue;
                    var m = Method(c.GetType(), name);
                    var m1 = m == null ? Method(c.GetType(), name, true) : null;
                    if (m == null && m1 == null) continue;
                    received = true;
                    Run(c, m ?? m1, m != null ? new object[0] : new object[] { null });
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Log("SendMessage " + name + " has no receiver!", true);
        }

        internal static void Log(string message, bool error)
        {
            if (error) s_Errors.Add(message);
            s_LogHandler?.Invoke(message);
        }

        // ---------- Invoke and coroutines ----------

        internal static void Schedule(Component owner, float delay, Action run, string name = null)
        {
            s_Timers.Add(new Timer { Owner = owner, Name = name, Due = s_Time + delay, Seq = s_Seq++, Run = run });
        }

        internal static void Invoke(MonoBehaviour mb, string name, float time)
        {
            if (Method(mb.GetType(), name) == null) { Log("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.", true); return; }
            Schedule(mb, time, () => Call(mb, name), name);
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            s_Timers.RemoveAll(t => t.Owner == (object)mb && t.Name != null && (name == null || t.Name == name));
        }


        internal static Coroutine StartCoroutine(MonoBehaviour mb, string name)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Log("Coroutine '" + name + "' couldn't be started because the the game object '" + mb.name + "' is inactive!", true);
                return null;
            }
            var m = Method(mb.GetType(), name);
            if (m == null) { Log("Coroutine '" + name + "' couldn't be started!", true); return null; }
            var routine = Run(mb, m, new object[0]) as IEnumerator;
            return routine == null ? null : Begin(mb, name, routine);
        }

        static Coroutine Begin(MonoBehaviour mb, string name, IEnumerator routine)
        {
            var co = new Coroutine { m_Owner = mb, m_Name = name, m_Routine = routine };
            s_Coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { co.m_Done = true; Fail(e); return; }
            if (!more) { co.m_Done = true; return; }
            object y = co.m_Routine.Current;
            co.m_WakeFrame = s_Frame + 1;
            co.m_WakeTime = (float)s_Time;
            // Only WaitForSeconds and WaitForSecondsRealtime delay by time, and both count game
            // time; anything else yielded, such as a nested coroutine or an AsyncOperation,
            // resumes on the next frame, unlike Unity, which waits for it to finish.
            if (y is WaitForSeconds w) co.m_WakeTime = (float)(s_Time + w.m_Seconds);
            else if (y is WaitForSecondsRealtime r) co.m_WakeTime = (float)(s_Time + r.m_Seconds);
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (var co in s_Coroutines)
                if (co.m_Owner == (object)mb && (name == null || co.m_Name == name)) co.m_Done = true;
        }

        // ---------- scenes, resources, cloning ----------

        internal static void LoadScene(string name, AsyncOperation op = null)
        {
            // A scene that is not registered throws here, where Unity logs this message as an
            // error and goes on.
            if (!s_Scenes.ContainsKey(name)) throw new InvalidOperationException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            s_PendingScene = name;
            s_PendingOp = op;
            // An asynchronous load takes a frame more, so the scene that asked stays up a while.
            s_PendingFrame = s_Frame + (op == null ? 0 : 1);
        }

        internal static void PerformLoad(string name)
        {
            foreach (var go in s_Live.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_Keep) DestroyNow(go);
            s_ToDestroy.Clear();
            s_ActiveScene = name;
            s_SceneLoads.Add(name);
            Build(s_Scenes[name], false);
        }

        // Objects made while a builder runs wait; then their unassigned references are filled and
        // Awake/OnEnable run, as when Unity loads a scene or a prefab.
        internal static List<GameObject> Build(Action builder, bool asset)
        {
            var outerBuilding = s_Building;
            bool outerAsset = s_AssetMode;
            var made = new List<GameObject>();
            s_Building = made;
            s_AssetMode = asset;
            try
            {
                builder();
                foreach (var go in made.ToList())
                    foreach (var c in go.m_Components.ToArray()) Placeholders.Fill(c);
                if (!asset)
                    foreach (var go in made.ToList())
                        foreach (var c in go.m_Components.ToArray()) Placeholders.Link(c);
            }
            finally
            {
                s_Building = outerBuilding;
                s_AssetMode = outerAsset;
            }
            if (asset) foreach (var go in made) go.m_Pending = false;
            else if (outerBuilding != null) outerBuilding.AddRange(made);
            else Awaken(made);
            return made;
        }

        static void Awaken(List<GameObject> made)
        {
            foreach (var go in made) go.m_Pending = false;
            foreach (var go in made)
                if (!go.m_Destroyed && go.activeInHierarchy)
                    foreach (var c in go.m_Components.ToArray())
                        if (c is MonoBehaviour mb) Wake(mb);
        }

        internal static Object LoadResource(string path)
        {
            if (s_ResourceCache.TryGetValue(path, out var cached)) return cached;
            Object result = null;
            if (s_Resources.TryGetValue(path, out var make))
            {
                Build(() => result = make(), true);
            }
            else
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                // Any file found loads as a TextAsset, unlike Unity, where the type of a loaded
                // asset follows its import settings.
                if (file != null) result = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            if (result != null) s_ResourceCache[path] = result;
            return result;
        }

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            // Other assets, such as a ScriptableObject, which Unity can also clone, are refused
            // here.
            if (sourceRoot == null) throw new ArgumentException("Only objects of a scene or prefab are instantiated here.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = null;
            var made = new List<GameObject>();
            var outerBuilding = s_Building;
            bool outerAsset = s_AssetMode;
            s_Building = made;
            s_AssetMode = false;
            try
            {
                root = CloneTree(sourceRoot, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) Placeholders.CopyFields(from, (Component)pair.Value, map);
                root.name = sourceRoot.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
            }
            finally
            {
                s_Building = outerBuilding;
                s_AssetMode = outerAsset;
            }
            if (outerBuilding != null) outerBuilding.AddRange(made);
            else Awaken(made);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Placeholder = src.m_Placeholder;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.m_LocalPosition = src.transform.m_LocalPosition;
            go.transform.m_LocalScale = src.transform.m_LocalScale;
            go.transform.m_LocalEuler = src.transform.m_LocalEuler;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.m_Children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cc.transform);
            }
            return go;
        }

        // ---------- the frame loop ----------

        internal static void Step(float dt)
        {
            Time.deltaTime = dt;
            s_Time += dt;
            Time.time = (float)s_Time;
            ++s_Frame;

            foreach (var mb in Behaviours<MonoBehaviour>())
                if (mb.m_OnEnabled && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Call(mb, "Start");
                }
            // Only Start and Update are called each frame; LateUpdate, FixedUpdate and OnGUI are
            // never called, unlike Unity.
            foreach (var mb in Behaviours<MonoBehaviour>())
                if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Call(mb, "Update");
            foreach (var director in Behaviours<Playables.PlayableDirector>())
                if (director.m_Enabled && !director.m_Destroyed) director.Frame(dt);

            var due = s_Timers.Where(t => t.Due <= s_Time + 1e-6).OrderBy(t => t.Due).ThenBy(t => t.Seq).ToList();
            foreach (var t in due)
            {
                if (!s_Timers.Remove(t) || (t.Owner is object && t.Owner.m_Destroyed)) continue;
                t.Run();
            }

            foreach (var co in s_Coroutines.ToList())
            {
                if (co.m_Done) continue;
                if (co.m_Owner.m_Destroyed || !co.m_Owner.gameObject.activeInHierarchy) { co.m_Done = true; continue; }
                if (s_Frame >= co.m_WakeFrame && s_Time + 1e-6 >= co.m_WakeTime) Resume(co);
            }
            s_Coroutines.RemoveAll(co => co.m_Done);

            foreach (var obj in s_ToDestroy.ToList()) DestroyNow(obj);
            s_ToDestroy.Clear();

            if (s_PendingScene != null && s_Frame >= s_PendingFrame)
            {
                string name = s_PendingScene;
                var op = s_PendingOp;
                s_PendingScene = null;
                s_PendingOp = null;
                PerformLoad(name);
                if (op != null) op.isDone = true;
            }

            Input.s_MouseDown = false;
            Input.s_MouseUp = false;
            Input.s_KeysDown.Clear();
        }

        static List<T> Behaviours<T>() where T : Behaviour
        {
            var list = new List<T>();
            foreach (var go in s_Live)
                if (Runs(go) && go.activeInHierarchy)
                    foreach (var c in go.m_Components)
                        if (c is T b) list.Add(b);
            return list;
        }

        // A new engine: the old objects are dropped without callbacks, as when a process ends.
        internal static void Reset()
        {
            foreach (var go in s_Live)
            {
                foreach (var c in go.m_Components) c.m_Destroyed = true;
                go.m_Destroyed = true;
            }
            s_Live.Clear();
            s_Timers.Clear();
            s_Coroutines.Clear();
            s_ToDestroy.Clear();
            s_Scenes.Clear();
            s_Resources.Clear();
            s_ResourceCache.Clear();
            s_Played.Clear();
            s_Saved.Clear();
            s_Errors.Clear();
            s_SceneLoads.Clear();
            s_PendingScene = null;
            s_PendingOp = null;
            s_ActiveScene = null;
            s_Building = null;
            s_AssetMode = false;
            s_Time = 0;
            s_Frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.s_MouseDown = Input.s_MouseUp = false;
            Input.s_KeysDown.Clear();
            Application.isQuitting = false;
            // Random restarts from seed 1 on every reset, so each run gets the same numbers,
            // unlike Unity, which seeds its generator differently at each launch.
            Random.s_Random = new System.Random(1);
            PlayerPrefs.Forget();
        }
    }
}
