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

    // An item lying in a room, in front of the furniture.
    public static Obj_Item Item(this Stage s, string name, int room, float x, float y, Transform parent = null, bool active = true)
    {
        var item = s.Thing<Obj_Item>(name, room, x, y, parent, active);
        item.transform.position += new Vector3(0, 0, -1);
        return item;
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

    // A door going Prev, Next, Clear or SecretClear; child 0 is its open state.
    public static Obj_Door Door(this Stage s, string name, int room, float x, float y, string direction, int moveTo = 1)
    {
        var door = s.Object<Obj_Door>(name, room, x, y, 3, 5);
        Set(door, "direction", Enum.Parse(typeof(Obj_Door).GetNestedType("Direction", BindingFlags.NonPublic), direction));
        door.m_MoveRoomNum = moveTo;
        Obj(name + "_Open", door.transform, false);
        return door;
    }

    // The opener of the popup made last.
    public static Obj Opener(this Stage s) { return s.Root.m_Obj_Popup[s.Root.m_Obj_Popup.Count - 1]; }

    // The objects an object's code shows, hides or calls, in the order it indexes them.
    public static void Affects(Obj obj, params GameObject[] objs) { Set(obj, "affectedObjs", new List<GameObject>(objs)); }
}
