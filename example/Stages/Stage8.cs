// Stage 8: room 1 (frames, the fingerprint on the glass, the fingerprint door), room 2 (the hot
// lever, the laser and the safes behind it, the block lock of the next door), room 3 (the gear
// safe that becomes the secret door, the lever of the clear door).
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage8(Stage s)
    {
        // Room 1.
        s.Holder<Obj_Normal_repeat>("cabinet_1", 1, -10, -1, s.Item("s8_tape", 1, -10, 3, true));
        s.Holder<Obj_Normal_repeat>("draw_1", 1, -5, -1, s.Item("s8_key_a", 1, -5, 3, true));

        // The frames: set straight as 1 2 2 1, the picture gives way to the space holding the brush.
        var frames = s.Popup<S8_Popup_1>("PopupFrame", 1, 0, 3, 2, 2);
        Set(frames, "m_FrameList", List(4, i => Button("Frame_" + i, frames.transform, frames, "Set_Frame_" + (i + 1)).transform));
        Set(frames, "m_FrameRotationIndexList", new List<int> { 0, 0, 0, 0 });
        var space = s.Shown("frame_space", 1, 0, -2, false);
        s.Item("s8_brush_1", 1, 0, -2, false, space.transform);
        s.Root.m_Obj_Popup[0].Affects(space, s.Object("frame_picture", 1, 0, 3));

        // The glass: the brush shows the fingerprint, the tape lifts it.
        var glass = s.Popup<S8_Popup_2>("PopupTape", 1, 5, 3, 2, 2);
        Set(glass, "m_FingerCollider", Collider(glass.gameObject, 200, 200));
        glass.Calls(glass, "Set_Finger");
        var print = Obj("Finger_2", glass.transform, false);
        Set(glass, "m_Finger_2", print);
        PopupItem("s8_tape_1", print.transform, true).Calls(glass, "Get_Tape");
        s.Root.m_Obj_Popup[1].Affects(s.Object("font_db_8_28_tape_1", 1, 5, 5));

        // The fingerprint lock opens the door to room 2.
        var fingerLock = s.Popup<S8_Popup_3>("PopupFingerDoor", 1, 9, 3, 2, 2);
        fingerLock.Calls(fingerLock, "Use_Key");
        var door1 = s.Door("Door_Room1", 1, 11, -3, "Next", 2, true);
        s.Root.m_Obj_Popup[2].Affects(s.Shown("FingerButton", 1, 9, 5, false), s.Object("s22_10_2", 1, 9, 1),
            s.Shown("Font_db_8_10", 1, 9, 1, false), door1.gameObject);

        // Room 2: the lever burns until cooled; pulled, it stops the laser and frees the safes.
        s.Holder<Obj_Normal_repeat>("wastebasket_1", 2, -11, -3, s.Item("s8_coolant", 2, -11, 1, true));
        var laser = s.Object<S8_Laser>("Laser", 2, -6, -1, 1, 5);
        var safeA = s.Opens("safe_a_1", 2, -2, -4);
        var safeB = s.Opens("safe_b_1", 2, 1, -4);
        var safeAB = s.Opens("safe_ab_1", 2, 4, -4);
        safeA.Hides(s.Item("s8_key_b", 2, -2, -1.5f, true));
        safeB.Hides(s.Item("s8_drill_1", 2, 1, -1.5f, true));
        safeAB.Hides(s.Item("s8_door_key", 2, 4, -1.5f, true));
        var safe3 = s.Object<S8_Safe_1>("safe_3", 2, 7, -4, 2, 2);
        safe3.gameObject.Add<SpriteRenderer>();
        safe3.Affects(s.Object("safe_3_lock", 2, 7, -4), s.Shown("safe_3_hole", 2, 7, -4, false),
            s.Item("s8_lever", 2, 7, -1.5f, true).gameObject);
        foreach (var safe in new Component[] { safeA, safeB, safeAB, safe3 }) safe.GetComponent<Collider2D>().enabled = false;
        var lever = s.Object<S8_Lever>("Lever", 2, -8, 4, 1.5f, 2);
        Set(lever, "m_SpriteRenderer", lever.gameObject.Add<SpriteRenderer>());
        Set(lever, "m_Collider", lever.GetComponent<Collider2D>());
        lever.Affects(s.Shown("lever_steam", 2, -8, 6, false), s.Shown("lever_up", 2, -8, 4, false),
            s.Shown("lever_down", 2, -8, 3, false), laser.gameObject, safeA.gameObject, safeB.gameObject, safeAB.gameObject, safe3.gameObject);
        s.Holder<Obj_Normal_repeat>("Room2_draw_1", 2, -2, 4, s.Item("s8_drill_2", 2, 1, 4, true));

        // The block lock opens the door to room 3.
        var blocks = s.Popup<S8_Popup_4>("PopupDoor_2", 2, 5, 4, 2, 2);
        blocks.gameObject.tag = "PuzzlePopup";
        Set(blocks, "m_BlockList", List(5, i => Obj("Block_" + i, blocks.transform).transform));
        // Each block's up and down buttons, off once the lock is solved.
        Set(blocks, "m_ButtonColliderList", List(10, i =>
        {
            string method = "Set_Block_" + (i / 2 + 1) + (i % 2 == 0 ? "_Up" : "_Down");
            return (Collider2D)Collider(Button(method.Substring(4), blocks.transform, blocks, method), 100, 100);
        }));
        var door2 = s.Door("Door_Room2", 2, 11, -2, "Next", 3, true);
        s.Root.m_Obj_Popup[3].Affects(door2.gameObject, s.Shown("door2_led_on", 2, 11, 2, false),
            s.Object("door2_led_off", 2, 11, 2), s.Shown("door2_panel_open", 2, 9, 2, false));

        // Room 3: the gear safe (drilled, looked into, its gears set) floats away into the secret door.
        s.Holder<Obj_Normal_repeat>("safe_1_1", 3, -10, -2, s.Item("s8_endoscdpe", 3, -10, 2, true));
        var gears = s.Popup<S8_Popup_5>("safedoor_1", 3, -4, 0, 3, 4);
        s.Root.m_Obj_Popup[4].gameObject.Add<SpriteRenderer>();
        // The drill, then the endoscope go in; through the endoscope the gears' buttons work.
        Collider(gears.gameObject, 200, 200);
        gears.Calls(gears, "Use_Item");
        Set(gears, "m_Hole", Obj("Hole", gears.transform, false));
        var endoscope = Obj("EndoscopeBG", gears.transform, false);
        Set(gears, "m_EndoscopeBG", endoscope);
        foreach (var button in new[] { "1", "2", "3", "4", "Check" }) Button("Button_" + button, endoscope.transform, gears, "Use_Button_" + button);
        Set(gears, "m_GearList", List(4, i => Obj("Gear_" + i, gears.transform).transform));
        Set(gears, "m_AnimationCurve", Shake());
        var secret = s.Door("Door_SecretClear", 3, -4, 0, "SecretClear", 1);
        secret.gameObject.SetActive(false);
        s.Root.m_Obj_Popup[4].Affects(s.Object("safedoor_closed", 3, -4, 0), s.Shown("safedoor_floating", 3, -4, 2, false),
            s.Shown("safedoor_open", 3, -4, 0, false), secret.gameObject);

        // The lever slot takes the lever; pulled, it lifts the shutter of the clear door.
        var clear = s.Door("Door_Clear", 3, 9, 0, "Clear", 1);
        clear.GetComponent<Collider2D>().enabled = false;
        var slot = s.Opens("LeverObj", 3, 3, -4, look: false);
        var pull = s.Opens("Room3_lever_1", 3, 3, -1, parent: slot.transform);
        pull.gameObject.SetActive(false);
        pull.Affects(s.Object("shutter", 3, 9, 0), clear.gameObject);
    }
}
