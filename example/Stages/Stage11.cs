// Stage 11 (chapter 2, stage 1). Room 1, the kitchen: a cat guarding a key, four bowls a fish goes
// through, an oven, a fridge and a drawer. Room 2: the hay with the egg and the hidden panel, the
// counter safes holding the coin, and the keypad that unlocks the exit.
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage11(Stage s)
    {
        // An item lying in a room or a popup; picking it up turns its collider off.
        Obj_Item Item(string name, int room, float x, float y, Transform parent = null, bool shown = true, bool touchable = true)
        {
            var item = parent == null ? s.Object<Obj_Item>(name, room, x, y, 1, 1) : Obj(name, parent).Add<Obj_Item>();
            var box = item.GetComponent<BoxCollider2D>() ?? Collider(item.gameObject, 1, 1);
            box.enabled = touchable;
            Set(item, "m_ObjColliderOffList", new List<Collider2D> { box });
            item.gameObject.SetActive(shown);
            return item;
        }
        // A door (0 Prev, 2 Clear) with its open state as child 0.
        Obj_Door Door(string name, int room, float x, float y, int direction, int moveTo = 1)
        {
            var door = s.Object<Obj_Door>(name, room, x, y, 3, 6);
            Obj(name + "_Open", door.transform, false);
            Set(door, "direction", Enum.ToObject(typeof(Obj_Door).GetNestedType("Direction", BindingFlags.NonPublic), direction));
            door.m_MoveRoomNum = moveTo;
            return door;
        }
        List<GameObject> Shown(bool active, params string[] names)
        {
            return new List<GameObject>(Array.ConvertAll(names, name => Obj(name, s.Root.transform, active)));
        }
        GameObject Part(string name, Transform popup, bool active = true) { return Obj(name, popup, active); }
        SkeletonAnimation Spine(GameObject go, string animation) { var spine = go.Add<SkeletonAnimation>(); spine.AnimationName = animation; return spine; }

        var hay = s.Popup<S11_Popup_2>("Popup_Hey", 2, -8, 0, 3, 3);
        var bowl1 = s.Popup<S11_Popup_3>("Spine_Bowl_1", 1, -2, 2, 2, 2);
        var bowl2 = s.Popup<S11_Popup_4>("Spine_Bowl_2", 1, 10, 2, 2, 2);
        var mixing = s.Popup<S11_Popup_5>("Popup_bowl", 1, 2, 2, 2, 2);
        var small = s.Popup<S11_Popup_6>("Popup_bowl_2_1", 1, 6, 2, 2, 2);
        var drawer = s.Popup<S11_Popup_7>("Popup_Drawer", 1, 12, -3, 2, 2);
        var counter = s.Popup<S11_Popup_8>("Popup_Counter", 2, 0, 0, 3, 3);
        var keypad = s.Popup<S11_Popup_9>("Popup_Clear", 2, 6, 2, 2, 2);
        var openers = s.Root.m_Obj_Popup;

        // ---------- room 1 ----------
        var cat = s.Object<S11_CatFish>("Cat", 1, -10, 0, 4, 3);
        Set(cat, "m_Spine_Cat", Spine(Obj("Spine_Cat", cat.transform), "ani_1_1"));
        Set(cat, "m_CatCollider", Item("s1_key", 1, -13, -4, touchable: false).GetComponent<Collider2D>());
        for (int i = 1; i <= 5; i++)
            Set(cat, "m_Fish_" + i, Item("s1_fish_" + i, 1, i == 1 ? -4 : -7, i == 1 ? -5 : -4, shown: i == 1).gameObject);
        Set(cat, "m_Fish_6", Obj("Cat_Fish_6", cat.transform, false));
        foreach (var name in new[] { "s1_fish_1", "s1_fish_2", "s1_fish_3", "s1_fish_4", "s1_fish_5", "s1_key" })
            Set(s.Root.transform.Find(name).GetComponent<Obj_Item>(), "affectedObjs", new List<GameObject> { cat.gameObject });

        Spine(openers[1].gameObject, "ani_1_1");
        Spine(openers[2].gameObject, "ani_2_1");
        Set(openers[3], "affectedObjs", Shown(false, "bowl_1_egg", "bowl_1_mixed", "bowl_1_fish", "bowl_1_empty"));
        Set(openers[4], "affectedObjs", Shown(false, "bowl_2_fish"));

        // The whisk in the oven can be taken while the oven is open.
        var whisk = Item("s1_whisk", 1, 4.5f, -3, touchable: false);
        whisk.gameObject.Add<SpriteRenderer>();
        Set(s.Object<Obj_Normal_repeat>("oven_1_1", 1, 2, -3, 3, 2), "affectedObjs", new List<GameObject> { whisk.gameObject });
        Set(s.Object<Obj_Normal_repeat>("fridge_1_1", 1, 8, -3, 3, 2), "hided_Obj_Items", new[] { Item("s1_fork", 1, 8, -5.5f, shown: false) });
        Door("Door_Room2", 1, 14.5f, 3, 0, 2);

        // ---------- room 2 ----------
        Door("Door_Room1", 2, -14.5f, 3, 0, 1);
        var exit = Door("Door_Room2_Clear", 2, 10, 0, 2);
        Set(exit, "m_isPuzzleLock", true);
        Set(openers[0], "affectedObjs", Shown(true, "hay_top", "hay_egg", "hay_bottom", "hay_board", "hay_hidden_key"));
        Set(openers[6], "affectedObjs", Shown(false, "counter_safe_1_open", "counter_safe_2_open"));
        var clearParts = Shown(true, "clear_screws", "clear_cover");
        clearParts.Add(exit.gameObject);
        Set(openers[7], "affectedObjs", clearParts);

        // ---------- the popups ----------
        Collider(hay.gameObject, 400, 300);
        Set(hay, "m_Hey", List(6, i => Part("Hey_" + (i + 1), hay.transform)));
        Set(hay, "m_ScrewList", List(4, i => { var box = Collider(Part("Screw_" + (i + 1), hay.transform), 20, 20); box.enabled = false; return (Collider2D)box; }));
        Set(hay, "m_EggCollider", Item("s1_egg", 0, 0, 0, hay.transform, touchable: false).GetComponent<Collider2D>());
        var panel = Collider(Part("Board", hay.transform), 100, 100);
        panel.enabled = false;
        Set(hay, "m_PanelCollider", panel);
        var hiddenKey = Item("c2_hidden_key", 0, 0, 0, hay.transform, shown: false);
        Set(hiddenKey, "b_isSecretItem", true);
        Set(hay, "m_Item", hiddenKey.gameObject);

        Set(bowl1, "m_SkeletonAnimation", Spine(Part("Spine_Bowl_3", bowl1.transform), "ani_3_1"));
        Set(bowl2, "m_SkeletonAnimation", Spine(Part("Spine_Bowl_4", bowl2.transform), "ani_4_2"));

        Set(mixing, "m_bowl_1_p_1", Part("bowl_1_p_1", mixing.transform, false));
        Set(mixing, "m_bowl_1_p_2", Part("bowl_1_p_2", mixing.transform, false));
        Set(mixing, "m_bowl_1_p_3", Part("bowl_1_p_3", mixing.transform, false));
        Set(mixing, "m_Fish", Part("Fish", mixing.transform, false));
        Set(small, "m_Fish", Part("Fish", small.transform, false));

        Set(drawer, "m_Hole_1", Part("Hole_1", drawer.transform));
        Set(drawer, "m_Hole_2", Part("Hole_2", drawer.transform, false));
        Set(drawer, "m_Drawer_Close", Part("Drawer_Close", drawer.transform).transform);
        Set(drawer, "m_Drawer_Open", Part("Drawer_Open", drawer.transform, false));
        Set(drawer, "m_Item", Item("s1_friednet", 0, 0, 0, drawer.transform, shown: false).gameObject);
        Set(drawer, "m_AnimationCurve", Shake());

        Set(counter, "m_Safe_1_1", Part("Safe_1_1", counter.transform));
        Set(counter, "m_Safe_1_2", Part("Safe_1_2", counter.transform, false));
        Set(counter, "m_Coin", Part("Coin", counter.transform, false));
        Set(counter, "m_Safe_2_1", Part("Safe_2_1", counter.transform));
        Set(counter, "m_Safe_2_2", Part("Safe_2_2", counter.transform, false));

        Set(keypad, "m_Screw_1", Part("Screw_1", keypad.transform));
        Set(keypad, "m_Screw_2", Part("Screw_2", keypad.transform));
        var keypadCover = Collider(Part("Keypad_Cover", keypad.transform), 200, 200);
        keypadCover.enabled = false;
        Set(keypad, "m_Cover", keypadCover);
        Set(keypad, "m_NumList", List(4, i => Script<UI2DSprite>("Num_" + i, keypad.transform, false)));
        Set(keypad, "m_NumImageList", Sprites("num", 10));
        Set(keypad, "m_NumObj", Part("NumObj", keypad.transform, false));
        Set(keypad, "m_ScreenNum", Part("ScreenNum", keypad.transform, false));
        Set(keypad, "m_ScreenError", Script<UI2DSprite>("ScreenError", keypad.transform, false));
        Set(keypad, "m_ScreenOpen", Part("ScreenOpen", keypad.transform, false));
        Set(keypad, "m_AnimationCurve", Rise());
    }
}
