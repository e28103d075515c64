// The host's part: the pieces the stage prefabs of stages 4 to 6 are made of, as their scenes hold
// them (an object whose collider goes off once used, an item, a door with its open state, a popup
// opener's affected objects).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static Build;

public static class RoomParts
{
    // A tappable object of a room whose collider goes off once it is used.
    public static T Thing<T>(this Stage s, string name, int room, float x, float y, Transform parent = null, bool active = true) where T : Obj
    {
        var t = s.Object<T>(name, room, x, y, 2, 2, parent);
        Set(t, "m_ObjColliderOffList", new List<Collider2D> { t.GetComponent<Collider2D>() });
        if (!active) t.gameObject.SetActive(false);
        return t;
    }

    // An item the player takes in a popup.
    public static Obj_Item PopupItem(string name, Transform parent, bool active = false)
    {
        var item = Obj(name, parent, active).Add<Obj_Item>();
        item.gameObject.Add<UI2DSprite>();
        return item;
    }

    // An object of a room that a success shows or hides.
    public static GameObject Shown(this Stage s, string name, int room, float x, float y, bool active)
    {
        var go = s.Object(name, room, x, y);
        go.SetActive(active);
        return go;
    }
}
