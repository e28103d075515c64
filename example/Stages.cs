// The host's part: the stage prefabs StageManager loads from Resources, standing in for the prefab
// files. Prefab/Stage_N holds the stage's objects under an InGame_Stage, Prefab/SN_List its popups
// (child i is the popup of the InGame_Stage's opener i), Prefab/SN_SE_List its sounds. What a stage
// holds is written in Stages/StageN.cs, as a method StageN(Stage).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using static Build;

public class Stage
{
    public readonly int N;
    public readonly InGame_Stage Root;
    public readonly Transform Popups;
    public readonly StageSoundList Sounds;

    public Stage(int n)
    {
        N = n;
        Root = Script<InGame_Stage>("Stage_" + n);
        Popups = Obj("S" + n + "_List").transform;
        Sounds = Script<StageSoundList>("S" + n + "_SE_List");
        Host.Set(Sounds, "m_SE_Stage_AudioClipList", Stages.SoundClips(n));
    }

    // Rooms sit 35 units apart on x, as the camera target moves between them.
    public static Vector3 InRoom(int room, float x, float y) { return new Vector3(35 * (room - 1) + x, 0.4f + y, 0); }

    // An object of the stage at (x, y) in a room, tappable where a size is given.
    public GameObject Object(string name, int room, float x, float y, float w = 0, float h = 0, Transform parent = null)
    {
        var go = Obj(name, parent ?? Root.transform);
        go.transform.position = InRoom(room, x, y);
        if (w > 0) Collider(go, w, h);
        return go;
    }

    public T Object<T>(string name, int room, float x, float y, float w = 0, float h = 0, Transform parent = null) where T : Component
    {
        return Object(name, room, x, y, w, h, parent).Add<T>();
    }

    // A door going Prev, Next, Clear or SecretClear; child 0 is its open look, and a puzzle lock
    // keeps it shut until the code unlocks it.
    public Obj_Door Door(string name, int room, float x, float y, string direction, int moveRoom = 1, bool puzzleLock = false)
    {
        var door = Object<Obj_Door>(name, room, x, y, 3, 5).Off();
        Obj(name + "_Open", door.transform, false);
        Set(door, "direction", Enum.Parse(typeof(Obj_Door).GetNestedType("Direction", BindingFlags.NonPublic), direction));
        Set(door, "m_isPuzzleLock", puzzleLock);
        door.m_MoveRoomNum = moveRoom;
        return door;
    }

    // An item lying in a room in front of what holds it, gone for taps once taken; a hidden one
    // waits for what shows it.
    public Obj_Item Item(string name, int room, float x, float y, bool hidden = false, Transform parent = null)
    {
        var item = Object<Obj_Item>(name, room, x, y, 1.5f, 1.5f, parent).Off();
        item.transform.position += new Vector3(0, 0, -1);
        if (hidden) item.gameObject.SetActive(false);
        return item;
    }

    // An object hiding items that a tap shows (an Obj_ActiveChild gets child 0, its open look).
    public T Holder<T>(string name, int room, float x, float y, params Obj_Item[] items) where T : Obj_ExistHidedItem
    {
        var holder = Object<T>(name, room, x, y, 3, 3).Hides(items);
        if (holder is Obj_ActiveChild) Obj(name + "_Open", holder.transform, false);
        return holder;
    }

    // An object opened once (with what its stage asks for): b_activeChild shows child 0, its open
    // look (or, with no look, the child the caller gives it), and its collider goes off.
    public Obj_ActiveChild Opens(string name, int room, float x, float y, float w = 2, float h = 2, Transform parent = null, bool look = true)
    {
        var obj = Object<Obj_ActiveChild>(name, room, x, y, w, h, parent).Off();
        if (look) Obj(name + "_Open", obj.transform, false);
        Set(obj, "b_activeChild", true);
        return obj;
    }

    // What a room shows without being tapped, shown or hidden as the stage starts.
    public GameObject Shown(string name, int room, float x, float y, bool active)
    {
        var go = Object(name, room, x, y);
        go.SetActive(active);
        return go;
    }

    // A look that the code shows or hides and that has no place of its own.
    public GameObject Shown(string name, bool active) { return Obj(name, Root.transform, active); }

    // The opener of the popup made last.
    public Obj_Popup Opener() { return (Obj_Popup)Root.m_Obj_Popup[Root.m_Obj_Popup.Count - 1]; }

    // A popup of the stage and the object that opens it (an Obj_Popup named as Obj_Popup.cs
    // switches on it), connected as StageManager connects them. The popup is named after its
    // class, or as the game finds it where it does. The popup is a button (for what is used on
    // it) that makes only the calls listed on it; its other buttons list theirs.
    public T Popup<T>(string opener, int room, float x, float y, float w = 1, float h = 1, string name = null) where T : UI_Popup_Base
    {
        var popup = Build.Popup<T>(name ?? typeof(T).Name, Popups);
        popup.gameObject.Add<UIButton>();
        Root.m_Obj_Popup.Add(Object<Obj_Popup>(opener, room, x, y, w, h));
        return popup;
    }
}

public static partial class Stages
{
    // The object's own collider as the one its script switches off once it is used.
    public static T Off<T>(this T obj) where T : Obj
    {
        Set(obj, "m_ObjColliderOffList", new List<Collider2D> { obj.GetComponent<Collider2D>() });
        return obj;
    }

    // The objects its code shows, hides or calls, in the order it indexes them.
    public static T Affects<T>(this T obj, params GameObject[] objs) where T : Obj
    {
        Set(obj, "affectedObjs", new List<GameObject>(objs));
        return obj;
    }

    // Items the object hides: they start hidden and it shows them.
    public static T Hides<T>(this T obj, params Obj_Item[] items) where T : Obj_ExistHidedItem
    {
        foreach (var item in items) item.gameObject.SetActive(false);
        Set(obj, "hided_Obj_Items", items);
        return obj;
    }

    // A part of a popup: a button (its collider 100 pixels square) that makes the calls listed on
    // it, an object's Find first.
    public static T Part<T>(string name, Transform parent, bool active = true) where T : Component
    {
        var go = Obj(name, parent, active);
        Collider(go, 100, 100);
        var part = go.Add<T>();
        var button = go.Add<UIButton>();
        if (part is Obj obj) button.onClick.Add(new EventDelegate(obj, "Find"));
        return part;
    }

    // An item in a popup, shown or hidden until its puzzle hands it out; its button calls its
    // Find, and its collider goes off once it is taken.
    public static Obj_Item PopupItem(string name, Transform popup, bool shown)
    {
        return Part<Obj_Item>(name, popup, shown).Off();
    }

    // The button calls that script's method too, after its other calls, as a scene lists a
    // button's calls (a popup's item whose taking the popup hears of, say).
    public static T Calls<T>(this T button, MonoBehaviour target, string method) where T : Component
    {
        button.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
        return button;
    }

    // A part held down and let go: the game's ButtonEvent with the press and release calls.
    public static GameObject Holds(this GameObject part, MonoBehaviour target, string press, string release)
    {
        var held = part.Add<ButtonEvent>();
        held.m_OnPressFuc.Add(new EventDelegate(target, press));
        held.m_OnReleaseFuc.Add(new EventDelegate(target, release));
        return part;
    }

    // A collider off until the code turns it on.
    public static Collider2D Disabled(this Collider2D collider)
    {
        collider.enabled = false;
        return collider;
    }

    // A spine playing its first animation.
    public static Spine.Unity.SkeletonAnimation Playing(this Spine.Unity.SkeletonAnimation spine, string animation)
    {
        spine.AnimationName = animation;
        return spine;
    }

    // The curves popups animate by: a plain rise, and a shake out and back.
    public static AnimationCurve Rise() { return new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)); }

    public static AnimationCurve Shake() { return new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)); }

    // The number screen of a keypad as stages 19 and 20 hold it: its digits, its number, error and
    // open screens, and (where the pad has them) its buttons.
    public static void Keypad(UI_Popup_Base pad, int digits, bool buttons = true)
    {
        if (buttons)
        {
            // Its keys, each a button, under its buttons, which the script shows once the pad is on.
            var keys = Obj("buttons", pad.transform, false);
            Set(pad, "m_ButtonObj", keys);
            foreach (var key in pad.GetType().GetMethods())
                if (key.Name.StartsWith("Touch_NumPad_")) Button(key.Name, keys.transform, pad, key.Name);
        }
        Set(pad, "m_NumList", List(digits, i => Script<UI2DSprite>("num_" + i, pad.transform, false)));
        Set(pad, "m_NumImageList", Sprites("num", 10));
        Set(pad, "m_ScreenNum", Obj("screen_num", pad.transform));
        Set(pad, "m_ScreenError", Script<UI2DSprite>("screen_error", pad.transform, false));
        Set(pad, "m_ScreenOpen", Obj("screen_open", pad.transform, false));
        Set(pad, "m_AnimationCurve", Rise());
    }

    static readonly Dictionary<int, Stage> s_Built = new Dictionary<int, Stage>();

    public static void Register()
    {
        s_Built.Clear();
        for (int n = 1; n <= 20; n++)
        {
            int stage = n;
            Host.RegisterResource("Prefab/Stage_" + n, () => Get(stage).Root.gameObject);
            Host.RegisterResource("Prefab/S" + n + "_List", () => Get(stage).Popups.gameObject);
            Host.RegisterResource("Prefab/S" + n + "_SE_List", () => Get(stage).Sounds.gameObject);
        }
    }

    static Stage Get(int n)
    {
        if (s_Built.TryGetValue(n, out var stage)) return stage;
        stage = new Stage(n);
        typeof(Stages).GetMethod("Stage" + n, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(null, new object[] { stage });
        return s_Built[n] = stage;
    }

    // A stage's sound list: a clip for each of its effects (the stage's block of eSE_InGame,
    // numbered from 0), named as the effect.
    public static List<AudioClip> SoundClips(int n)
    {
        var blocks = new List<List<string>>();
        foreach (var f in typeof(COMMON.eSE_InGame).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if ((int)f.GetValue(null) == 0) blocks.Add(new List<string>());
            blocks[blocks.Count - 1].Add(f.Name);
        }
        return blocks[n - 1].Select(name => new AudioClip(name)).ToList();
    }
}
