// The host's part: small helpers the scene and prefab builders use to make objects as a scene
// file holds them (names, parents, active flags, scripts, serialized values, colliders).
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;

public static class Build
{
    // How long a popup's Hide clip runs before its Hide_Popup_End event.
    public const float HideClip = 0.33f;

    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    public static GameObject Obj(string name, Transform parent, float x, float y, bool active = true)
    {
        var go = Obj(name, parent, active);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

    public static T Script<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).Add<T>();
    }

    public static void Set(object target, string field, object value) { Host.Set(target, field, value); }

    public static Sprite Sprite(string name) { return new Sprite(name); }

    public static List<Sprite> Sprites(string prefix, int count)
    {
        var list = new List<Sprite>();
        for (int i = 0; i < count; i++) list.Add(new Sprite(prefix + "_" + i));
        return list;
    }

    public static List<T> List<T>(int count, Func<int, T> make)
    {
        var list = new List<T>();
        for (int i = 0; i < count; i++) list.Add(make(i));
        return list;
    }

    // A button of the scene that calls a script's method (its UIButton.onClick).
    public static GameObject Button(string name, Transform parent, MonoBehaviour target, string method, bool active = true)
    {
        var go = Obj(name, parent, active);
        go.Add<UIButton>().onClick.Add(new EventDelegate(target, method));
        return go;
    }

    // A label whose parent panel can be shown or hidden on its own.
    public static UILabel Label(string name, Transform parent, bool panel = false)
    {
        if (panel) parent = Obj(name + "_Panel", parent).transform;
        return Script<UILabel>(name, parent);
    }

    public static BoxCollider2D Collider(GameObject go, float width, float height)
    {
        var box = go.Add<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    public static Spine.Unity.SkeletonAnimation Skeleton(string name, Transform parent, bool active = true)
    {
        return Script<Spine.Unity.SkeletonAnimation>(name, parent, active);
    }

    // A popup as a scene holds it: hidden, with the animator whose Hide clip ends in
    // Hide_Popup_End.
    public static T Popup<T>(string name, Transform parent) where T : Component
    {
        var go = Obj(name, parent, false);
        go.Add<Animator>().AddEvent("Hide", HideClip, "Hide_Popup_End");
        return go.Add<T>();
    }
}
