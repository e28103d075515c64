// Stage 12 (chapter 2, stage 2). Room 1: a candlestick, a flower vase, a worm box, the nailed
// cabinet, the pendant mirror and the exit, which opens once the red, blue and yellow balls are set
// in it. Room 2: the ivy-grown terrace (where the hidden key of stage 11 opens a secret door), an
// ink pot, a picture, the bucket, the fish skeleton lock and the hay over a spike trap.
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage12(Stage s)
    {
        // The indices of s.Root.m_Obj_Popup used below line up with this order: 0 is the cabinet,
        // 1 the terrace, 2 the mirror, 3 the picture, 4 the bucket, 5 the fish bones and 6 the
        // spike. Moving a call shifts the later indices.
        var cabinet = s.Popup<S12_Popup_1>("Popup_Cabinat", 1, 5, -3, 3, 3);
        var terrace = s.Popup<S12_Popup_2>("Popup_Terrace", 2, -4, 6, 3, 3);
        var mirror = s.Popup<S12_Popup_3>("Popup_Mirror", 1, -6, 4, 3, 3);
        var picture = s.Popup<S12_Popup_4>("Popup_Ompicture", 2, 8, 6, 3, 3);
        var bucket = s.Popup<S12_Popup_5>("Popup_Bucket", 2, -2, -2, 3, 3);
        var bones = s.Popup<S12_Popup_6>("Popup_Fish", 2, 5, -2, 4, 3);
        var spike = s.Popup<S12_Popup_7>("Popup_Spike", 2, -8, -1, 3, 2);
        var openers = s.Root.m_Obj_Popup;

        // ---------- room 1 ----------
        s.Object<Obj_Normal_repeat>("box_lock", 1, -12, -4, 2, 2).Hides(s.Item("s2_hammer", 1, -12, -1.5f));
        s.Object<Obj_Normal>("wormbox_1", 1, -7, -4, 2, 2).Hides(s.Item("s2_puzzle_4worm", 1, -7, -1.5f));
        s.Object<Obj_Normal>("flowervase_1", 1, -2, -4, 2, 2).Hides(s.Item("s2_puzzle_2snake", 1, -2, -1.5f));
        var candle = s.Object<S12_Candle>("Candlestick", 1, 0, 4, 1, 2);
        Set(candle, "m_Candle_1", Obj("Candle_Lit", candle.transform, false));
        openers[0].Affects(s.Shown("cabinet_closed", true), s.Shown("cabinet_open", false), s.Shown("cabinet_item_1", false), s.Shown("cabinet_item_2", false));
        // The mirror's opener, index 2, also governs the yellow ball item placed just below the
        // mirror at (-6, 1.5).
        openers[2].Affects(s.Shown("mirror_broken", false), s.Item("s2_yellowball", 1, -6, 1.5f, true).gameObject, s.Shown("mirror_open", false));
        // The exit shows the red, blue and yellow balls, all hidden at first. The blue one is
        // picked up in the fish bones popup, and the yellow one is tied to the mirror's opener.
        s.Door("Door_Room1_Clear", 1, 10, 2, "Clear").Affects(s.Shown("Ball_Red", false), s.Shown("Ball_Blue", false), s.Shown("Ball_Yellow", false));
        s.Door("Door_Room2", 1, 12.5f, -4, "Prev", 2);

        // ---------- room 2 ----------
        s.Door("Door_Room1", 2, -12.5f, -5, "Prev");
        s.Object<Obj_Normal_repeat>("shears_1", 2, -10, 7, 2, 2).Hides(s.Item("s2_shears", 2, -10, 4.5f));
        s.Item("s2_candle", 2, -6, -7);
        s.Item("s2_Quill_2", 2, 0, -7);
        // The secret exit starts inactive; the terrace opener below lists it among the objects it
        // affects.
        var secretDoor = s.Door("Door_SecretClear", 2, 2, 6, "SecretClear");
        secretDoor.gameObject.SetActive(false);
        openers[1].Affects(s.Shown("terrace_ivy", true), s.Shown("terrace_cut", false), s.Shown("terrace_taken", false), secretDoor.gameObject, s.Shown("terrace_key", false));
        openers[3].Affects(s.Shown("picture_1", true), s.Item("s2_puzzle_3frog", 2, 8, 3, true).gameObject);
        openers[4].Affects(s.Shown("bucket_broken", true), s.Shown("bucket_mended", false), s.Shown("bucket_full", false));
        openers[5].Affects(s.Shown("fish_bones", true), s.Shown("fish_bones_open", false), s.Shown("fish_bones_empty", false));
        // Three hay stages, with only the first shown at first.
        var hay = s.Object<S12_Hay>("Hay", 2, -8, -1, 3, 2);
        Set(hay, "m_Hay_1", Obj("Hay_1", hay.transform));
        Set(hay, "m_Hay_2", Obj("Hay_2", hay.transform, false));
        Set(hay, "m_Hay_3", Obj("Hay_3", hay.transform, false));
        // The spike popup's opener is handed to the hay and then deactivated. An inactive object
        // takes no touches, so it can't be opened from the room until something activates it.
        Set(hay, "m_Popup_Spike", openers[6].gameObject);
        openers[6].gameObject.SetActive(false);
        openers[6].Affects(s.Shown("rug", true), s.Shown("rug_lifted", false), s.Shown("spike_down", false));

        // ---------- the popups ----------
        var cover = Collider(Button("Cover", cabinet.transform, cabinet, "CoverOpen"), 200, 200).Disabled();
        Set(cabinet, "m_CoverCollider", cover);
        // For i = 1 and 2, each nail is a button calling Use_Nail_i, with its lock shown; the two
        // open nails start hidden.
        for (int i = 1; i <= 2; i++)
        {
            Set(cabinet, "m_Nail_" + i, Button("Nail_" + i, cabinet.transform, cabinet, "Use_Nail_" + i));
            Set(cabinet, "m_NailLock_" + i, Obj("NailLock_" + i, cabinet.transform));
        }
        Set(cabinet, "m_NailOpen_1", Obj("NailOpen_1", cabinet.transform, false));
        Set(cabinet, "m_NailOpen_2", Obj("NailOpen_2", cabinet.transform, false));
        // Both items start hidden and report back to the cabinet through Get_Item_1 and
        // Get_Item_2.
        Set(cabinet, "m_Item_1", PopupItem("s2_puzzle_1hawke", cabinet.transform, false).Calls(cabinet, "Get_Item_1").gameObject);
        Set(cabinet, "m_Item_2", PopupItem("s2_hark", cabinet.transform, false).Calls(cabinet, "Get_Item_2").gameObject);

        // The ivy is the popup itself, its collider off while the quill lies uncut.
        Set(terrace, "m_Collider", Collider(terrace.gameObject, 400, 300));
        terrace.Calls(terrace, "Use_Ivy");
        Set(terrace, "m_Ivy_1", Obj("Ivy_1", terrace.transform));
        Set(terrace, "m_Ivy_2", Obj("Ivy_2", terrace.transform));
        // The quill inside starts untouchable; picking it up calls Get_Item.
        Set(terrace, "m_ItemCollider", PopupItem("s2_Quill_1", terrace.transform, true).Calls(terrace, "Get_Item").GetComponent<Collider2D>().Disabled());
        Set(terrace, "m_Key", Obj("Key", terrace.transform, false));

        Set(mirror, "m_Mirror", Button("Mirror", mirror.transform, mirror, "Set_Mirror"));
        var lever = Obj("Lever", mirror.transform, false);
        // The lever sits at x -93 and LeverMaxX at x 100, both at y 100.5, so they differ only
        // along x, by 193 units.
        lever.transform.localPosition = new Vector3(-93, 100.5f, 0);
        Collider(lever, 40, 40);
        // The lever held and let go (the game's ButtonEvent passes the press and the release).
        lever.Holds(mirror, "Lever_1_Press", "Lever_1_Release");
        Set(mirror, "m_Lever", lever.transform);
        Set(mirror, "m_LeverMaxX", Obj("LeverMaxX", mirror.transform, 100, 100.5f).transform);
        // For "1_Hawke" this sets m_Pandent_1_Hawke to a hidden Pandent_1_Hawke. The four suffixes
        // match the s2_puzzle_ items from the cabinet, the vase, the picture and the worm box.
        foreach (var pendant in new[] { "1_Hawke", "2_Snake", "3_Frog", "4_Worm" })
            Set(mirror, "m_Pandent_" + pendant, Obj("Pandent_" + pendant, mirror.transform, false));
        // Four slots, Slot_1 to Slot_4, each calling Set_Slot_n and starting hidden.
        Set(mirror, "m_SlotList", List(4, i => Button("Slot_" + (i + 1), mirror.transform, mirror, "Set_Slot_" + (i + 1), false)));

        Set(picture, "m_Ompicture_1", Button("Ompicture_1", picture.transform, picture, "Use_Quill"));
        Set(picture, "m_Ompicture_2", Obj("Ompicture_2", picture.transform, false));

        // Each nail has a button (Use_Nail_1, Use_Nail_2) and a hidden nailed-in object, while the
        // broken bucket shows first.
        Set(bucket, "m_Nail_1_Collider", Button("Nail_1_Collider", bucket.transform, bucket, "Use_Nail_1"));
        Set(bucket, "m_Nail_2_Collider", Button("Nail_2_Collider", bucket.transform, bucket, "Use_Nail_2"));
        Set(bucket, "m_Nail_1_Obj", Obj("Nail_1_Obj", bucket.transform, false));
        Set(bucket, "m_Nail_2_Obj", Obj("Nail_2_Obj", bucket.transform, false));
        Set(bucket, "m_BucketBroken_Obj", Obj("BucketBroken", bucket.transform));
        // The hammer button starts hidden and the bucket item's collider starts off, so neither
        // answers at first.
        Set(bucket, "m_HammerCollider", Button("HammerCollider", bucket.transform, bucket, "Use_Hammer", false));
        Set(bucket, "m_BucketCollider", PopupItem("s2_bucket", bucket.transform, true).Calls(bucket, "Get_Bucket").GetComponent<Collider2D>().Disabled());
        Set(bucket, "m_Water", Skeleton("Spine_Water", bucket.transform).Playing("w1_ani"));
        Button("Water", bucket.transform, bucket, "Use_Water");

        // The blue ball is made a child of Head_2, which starts inactive. Unity keeps a child of
        // an inactive object inactive, so the ball shows only along with Head_2.
        var head2 = Obj("Head_2", bones.transform, false);
        PopupItem("s2_blueball", head2.transform, true).Calls(bones, "Get_BlueBall");
        Set(bones, "m_Head_1", Obj("Head_1", bones.transform));
        Set(bones, "m_Head_2", head2);
        Set(bones, "m_Head_3", Obj("Head_3", bones.transform, false));
        // Unlike the other buttons, the tail and the bones are wired by hand with UIButton and
        // EventDelegate. The tail sits at x 269.9, right of the last bone.
        var tail = Obj("Tail", bones.transform, 269.9f, 14f);
        Collider(tail, 40, 40);
        tail.Add<UIButton>().onClick.Add(new EventDelegate(bones, "Touch_Tail"));
        Set(bones, "m_Tail", tail.transform);
        Set(bones, "m_BoneList", List(5, i =>
        {
            // x = -120 + 60 * i puts the five bones at -120, -60, 0, 60 and 120, all at y 14, with
            // Bone_3 in the centre.
            var bone = Obj("Bone_" + (i + 1), bones.transform, -120 + 60 * i, 14f);
            bone.Add<UIButton>().onClick.Add(new EventDelegate(bones, "Touch_Bone_" + (i + 1)));
            return bone.transform;
        }));
        Set(bones, "m_AnimationCurve", Shake());

        Set(spike, "m_SpineSpike", Skeleton("Spine_Spike", spike.transform).Playing("trapani1"));
        Button("Spike", spike.transform, spike, "Touch_Spike");
    }
}
