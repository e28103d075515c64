// Stage 12 (chapter 2, stage 2). Room 1: a candlestick, a flower vase, a worm box, the nailed
// cabinet, the pendant mirror and the exit, which opens once the red, blue and yellow balls are set
// in it. Room 2: the ivy-grown terrace (where the hidden key of stage 11 opens a secret door), an
// ink pot, a picture, the bucket, the fish skeleton lock and the hay over a spike trap.
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage12(Stage s)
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
        // An object that shows its hidden item when opened (or broken).
        T Hides<T>(string name, int room, float x, float y, Obj_Item hidden) where T : Obj_ExistHidedItem
        {
            var holder = s.Object<T>(name, room, x, y, 2, 2);
            Set(holder, "hided_Obj_Items", new[] { hidden });
            return holder;
        }
        // A door (0 Prev, 2 Clear, 3 SecretClear) with its open state as child 0.
        Obj_Door Door(string name, int room, float x, float y, int direction, int moveTo = 1)
        {
            var door = s.Object<Obj_Door>(name, room, x, y, 3, 6);
            Obj(name + "_Open", door.transform, false);
            Set(door, "direction", Enum.ToObject(typeof(Obj_Door).GetNestedType("Direction", BindingFlags.NonPublic), direction));
            door.m_MoveRoomNum = moveTo;
            return door;
        }
        List<GameObject> Shown(params object[] parts)
        {
            // Names of display objects, each shown or hidden by the bool before it.
            var list = new List<GameObject>();
            bool active = true;
            foreach (var part in parts)
                if (part is bool b) active = b;
                else list.Add(part as GameObject ?? Obj((string)part, s.Root.transform, active));
            return list;
        }
        GameObject Part(string name, Transform popup, bool active = true) { return Obj(name, popup, active); }
        SkeletonAnimation Spine(string name, Transform popup, string animation) { var spine = Skeleton(name, popup); spine.AnimationName = animation; return spine; }

        var cabinet = s.Popup<S12_Popup_1>("Popup_Cabinat", 1, 5, -3, 3, 3);
        var terrace = s.Popup<S12_Popup_2>("Popup_Terrace", 2, -4, 6, 3, 3);
        var mirror = s.Popup<S12_Popup_3>("Popup_Mirror", 1, -6, 4, 3, 3);
        var picture = s.Popup<S12_Popup_4>("Popup_Ompicture", 2, 8, 6, 3, 3);
        var bucket = s.Popup<S12_Popup_5>("Popup_Bucket", 2, -2, -2, 3, 3);
        var bones = s.Popup<S12_Popup_6>("Popup_Fish", 2, 5, -2, 4, 3);
        var spike = s.Popup<S12_Popup_7>("Popup_Spike", 2, -8, -1, 3, 2);
        var openers = s.Root.m_Obj_Popup;

        // ---------- room 1 ----------
        Hides<Obj_Normal_repeat>("box_lock", 1, -12, -4, Item("s2_hammer", 1, -12, -1.5f, shown: false));
        Hides<Obj_Normal>("wormbox_1", 1, -7, -4, Item("s2_puzzle_4worm", 1, -7, -1.5f, shown: false));
        Hides<Obj_Normal>("flowervase_1", 1, -2, -4, Item("s2_puzzle_2snake", 1, -2, -1.5f, shown: false));
        var candle = s.Object<S12_Candle>("Candlestick", 1, 0, 4, 1, 2);
        Set(candle, "m_Candle_1", Obj("Candle_Lit", candle.transform, false));
        Set(openers[0], "affectedObjs", Shown("cabinet_closed", false, "cabinet_open", "cabinet_item_1", "cabinet_item_2"));
        Set(openers[2], "affectedObjs", Shown(false, "mirror_broken", Item("s2_yellowball", 1, -6, 1.5f, shown: false).gameObject, "mirror_open"));
        Set(Door("Door_Room1_Clear", 1, 10, 2, 2), "affectedObjs", Shown(false, "Ball_Red", "Ball_Blue", "Ball_Yellow"));
        Door("Door_Room2", 1, 14.5f, -4, 0, 2);

        // ---------- room 2 ----------
        Door("Door_Room1", 2, -14.5f, -5, 0, 1);
        Hides<Obj_Normal_repeat>("shears_1", 2, -10, 7, Item("s2_shears", 2, -10, 9, shown: false));
        Item("s2_candle", 2, -6, -7);
        Item("s2_Quill_2", 2, 0, -7);
        var secretDoor = Door("Door_SecretClear", 2, 2, 6, 3);
        secretDoor.gameObject.SetActive(false);
        Set(openers[1], "affectedObjs", Shown("terrace_ivy", false, "terrace_cut", "terrace_taken", secretDoor.gameObject, "terrace_key"));
        Set(openers[3], "affectedObjs", Shown("picture_1", Item("s2_puzzle_3frog", 2, 8, 3, shown: false).gameObject));
        Set(openers[4], "affectedObjs", Shown("bucket_broken", false, "bucket_mended", "bucket_full"));
        Set(openers[5], "affectedObjs", Shown("fish_bones", false, "fish_bones_open", "fish_bones_empty"));
        var hay = s.Object<S12_Hay>("Hay", 2, -8, -1, 3, 2);
        Set(hay, "m_Hay_1", Obj("Hay_1", hay.transform));
        Set(hay, "m_Hay_2", Obj("Hay_2", hay.transform, false));
        Set(hay, "m_Hay_3", Obj("Hay_3", hay.transform, false));
        Set(hay, "m_Popup_Spike", openers[6].gameObject);
        openers[6].gameObject.SetActive(false);
        Set(openers[6], "affectedObjs", Shown("rug", false, "rug_lifted", "spike_down"));

        // ---------- the popups ----------
        var cover = Collider(Part("Cover", cabinet.transform), 200, 200);
        cover.enabled = false;
        Set(cabinet, "m_CoverCollider", cover);
        foreach (var part in new[] { "m_Nail_1", "m_Nail_2", "m_NailLock_1", "m_NailLock_2" })
            Set(cabinet, part, Part(part.Substring(2), cabinet.transform));
        Set(cabinet, "m_NailOpen_1", Part("NailOpen_1", cabinet.transform, false));
        Set(cabinet, "m_NailOpen_2", Part("NailOpen_2", cabinet.transform, false));
        Set(cabinet, "m_Item_1", Item("s2_puzzle_1hawke", 0, 0, 0, cabinet.transform, shown: false).gameObject);
        Set(cabinet, "m_Item_2", Item("s2_hark", 0, 0, 0, cabinet.transform, shown: false).gameObject);

        Set(terrace, "m_Collider", Collider(terrace.gameObject, 400, 300));
        Set(terrace, "m_Ivy_1", Part("Ivy_1", terrace.transform));
        Set(terrace, "m_Ivy_2", Part("Ivy_2", terrace.transform));
        Set(terrace, "m_ItemCollider", Item("s2_Quill_1", 0, 0, 0, terrace.transform, touchable: false).GetComponent<Collider2D>());
        Set(terrace, "m_Key", Part("Key", terrace.transform, false));

        Set(mirror, "m_Mirror", Part("Mirror", mirror.transform));
        var lever = Part("Lever", mirror.transform, false);
        lever.transform.localPosition = new Vector3(-93, 100.5f, 0);
        Collider(lever, 40, 40);
        Set(mirror, "m_Lever", lever.transform);
        Set(mirror, "m_LeverMaxX", Obj("LeverMaxX", mirror.transform, 100, 100.5f).transform);
        foreach (var pendant in new[] { "1_Hawke", "2_Snake", "3_Frog", "4_Worm" })
            Set(mirror, "m_Pandent_" + pendant, Part("Pandent_" + pendant, mirror.transform, false));
        Set(mirror, "m_SlotList", List(4, i => Part("Slot_" + (i + 1), mirror.transform, false)));

        Set(picture, "m_Ompicture_1", Part("Ompicture_1", picture.transform));
        Set(picture, "m_Ompicture_2", Part("Ompicture_2", picture.transform, false));

        Set(bucket, "m_Nail_1_Collider", Part("Nail_1_Collider", bucket.transform));
        Set(bucket, "m_Nail_2_Collider", Part("Nail_2_Collider", bucket.transform));
        Set(bucket, "m_Nail_1_Obj", Part("Nail_1_Obj", bucket.transform, false));
        Set(bucket, "m_Nail_2_Obj", Part("Nail_2_Obj", bucket.transform, false));
        Set(bucket, "m_BucketBroken_Obj", Part("BucketBroken", bucket.transform));
        Set(bucket, "m_HammerCollider", Part("HammerCollider", bucket.transform, false));
        Set(bucket, "m_BucketCollider", Item("s2_bucket", 0, 0, 0, bucket.transform, touchable: false).GetComponent<Collider2D>());
        Set(bucket, "m_Water", Spine("Spine_Water", bucket.transform, "w1_ani"));

        var head2 = Part("Head_2", bones.transform, false);
        Item("s2_blueball", 0, 0, 0, head2.transform);
        Set(bones, "m_Head_1", Part("Head_1", bones.transform));
        Set(bones, "m_Head_2", head2);
        Set(bones, "m_Head_3", Part("Head_3", bones.transform, false));
        var tail = Obj("Tail", bones.transform, 269.9f, 14f);
        Collider(tail, 40, 40);
        Set(bones, "m_Tail", tail.transform);
        Set(bones, "m_BoneList", List(5, i => Obj("Bone_" + (i + 1), bones.transform, -120 + 60 * i, 14f).transform));
        Set(bones, "m_AnimationCurve", Shake());

        Set(spike, "m_SpineSpike", Spine("Spine_Spike", spike.transform, "trapani1"));
    }
}
