// Stage 6 (chapter 1, stage 6): two rooms. Room 1: the box with the mop, the stain (wiped with the
// mop taken apart, it shows the frame's order), the frame (six buttons in that order; the first
// key), the locked drawer (the battery and the saw), the battery switch (its button opens the door
// to room 2), the pipe cut off with the saw, the tablet (shows the dial once the lever is pulled)
// and the first safe (the pipe as its latch, the oil on its stain, the pendant turned four times;
// the stethoscope). Room 2: the way back, the shelf the mop reaches (the spanner), the lever behind
// its trap (the spanner disarms it), the oil, the second safe (the stethoscope on its dial, five
// turns; the second key) and the exit.
using StandIn;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage6(Stage s)
    {
        // ---------- room 1 ----------
        var mop = s.Item("s6_mop_1", 1, -11, -5, true);
        var box = s.Object<Obj_Normal_repeat>("s1_1_box_1", 1, -11, -3, 2, 2);
        box.Hides(mop);

        // The stain over the frame's order.
        s.Object("s1_1_stain_order", 1, -7, -5);
        s.Object<Obj_Normal>("s1_1_stain", 1, -7, -5, 2, 2).Off();

        // The frame: six buttons in order, the cover slides up, the key.
        var frame = s.Popup<S6_Popup_1>("s1_1_frame_1", 1, -7, 3, 2, 2);
        s.Opener().gameObject.Add<SpriteRenderer>();
        s.Opener().Affects(s.Shown("frame_pencils", 1, -7, 3, false), s.Shown("frame_key", 1, -7, 3, false));
        var knife = Skeleton("knife", frame.transform).Playing("ani1_1");
        Set(frame, "m_Spine_Knife", knife);
        Set(frame, "m_Cover_1", Obj("cover_1", frame.transform).transform);
        Set(frame, "m_KeyCollider", PopupItem("s6_key1", frame.transform, true).Calls(frame, "Get_Key").GetComponent<Collider2D>().Disabled());
        Set(frame, "m_ButtonList", List(4, i => Button("Button_" + (i + 1), frame.transform, frame, "Button_" + (i + 1))));

        var battery = s.Item("s6_battery", 1, -3, -5, true);
        var saw = s.Item("s6_saw", 1, -1, -5, true);
        var drawer = s.Object<Obj_Normal_repeat>("s1_1_drawer_1", 1, -3, -3, 2, 2);
        drawer.Hides(battery, saw);

        s.Object<Obj_Item>("s6_pipe", 1, -3, 4, 2, 2).Off();

        // The battery switch: the battery, then its button opens the door.
        var door = s.Door("Door_Room1", 1, 11, 0, "Next", 2, true);
        var switchBox = s.Popup<S6_Popup_2>("BatterySwitch", 1, 8, 3, 2, 2);
        s.Opener().Affects(s.Shown("battery_switch_turned", 1, 8, 3, false), door.gameObject);
        // The battery goes in the box; its switch, shown with it, is the button.
        switchBox.Calls(switchBox, "Set_Battery");
        var batteryIn = Obj("battery", switchBox.transform, false);
        Set(switchBox, "m_Battery", batteryIn);
        Button("switch", batteryIn.transform, switchBox, "Use_Button");

        // The tablet: dark until the lever is pulled, then it shows the dial's turns.
        var tabletOn = s.Shown("tablet_on", 1, 1, 3, false);
        var tablet = s.Popup<S6_Popup_4>("s1_1_tablet", 1, 1, 3, 2, 2);
        s.Opener().Affects(tabletOn);
        Set(tablet, "m_Tablet", Obj("tablet_dial", tablet.transform, false));

        // The first safe: the pipe as latch, the oil, the pendant turned four times, the stethoscope.
        var safe = s.Popup<S6_Popup_3>("s1_1_safe_1", 1, 4, -4, 2, 2);
        s.Opener().gameObject.Add<SpriteRenderer>();
        var safeOpen = s.Shown("safe_1_open", 1, 4, -4, false);
        s.Opener().Affects(s.Shown("safe_1_stain", 1, 4, -4, true), s.Shown("safe_1_pendant", 1, 4, -4, false),
            s.Shown("safe_1_led", 1, 4, -4, false), safeOpen, s.Object("safe_1_stet", 1, 4, -4, 0, 0, safeOpen.transform));
        // The pipe and the oil go on the safe; the pendant placed is held and turned; the handle
        // opens the door.
        safe.Calls(safe, "Set_Pendant");
        foreach (var part in new[] { "m_Door", "m_Board", "m_Stain", "m_Latch_1" })
            Set(safe, part, Obj(part.Substring(2).ToLower(), safe.transform));
        Set(safe, "m_DoorHandle", Button("doorhandle", safe.transform, safe, "Set_Open_Door"));
        safe.m_Pendant_A = Obj("pendant_a", safe.transform, false);
        safe.m_Pendant_A.Holds(safe, "Set_Press_Pendant_A", "Set_Release_Pendant_A");
        Set(safe, "m_Pendant_A_Shadow", Obj("pendant_a_shadow", safe.transform, false));
        Set(safe, "m_Led", Obj("led", safe.transform, false));
        var safeDoorOpen = Obj("door_open", safe.transform, false);
        PopupItem("s6_stet", safeDoorOpen.transform, true).Calls(safe, "Get_Item");
        Set(safe, "m_Door_Open", safeDoorOpen);

        // ---------- room 2 ----------
        s.Door("Door_Room2", 2, -11, 0, "Prev", 1);

        var shelf = s.Opens("s1_2_spanner_1", 2, -8, 5, look: false);
        s.Item("s6_spanner", 2, -8, 5, true, shelf.transform);

        // The lever: its trap bites until the spanner disarms it; pulled, it wakes the tablet.
        var lever = s.Object<S6_Switch>("s1_2_lever", 2, -4, 2, 2, 2).Off();
        Set(lever, "m_Trap", Skeleton("lever_trap", lever.transform));
        Set(lever, "m_Wifi", Skeleton("lever_wifi", lever.transform));
        Set(lever, "m_Lever_Off", Obj("lever_off", lever.transform));
        Set(lever, "m_Lever_On", Obj("lever_on", lever.transform, false));
        Set(lever, "m_Tablet", tabletOn);

        s.Item("s6_oil", 2, -4, -5);

        // The second safe: the stethoscope on the dial, five turns, the handle, the key.
        var safe2 = s.Popup<S6_Popup_5>("s1_2_safe_1", 2, 4, -3, 2, 2);
        s.Opener().gameObject.Add<SpriteRenderer>();
        var safe2Open = s.Shown("safe_2_open", 2, 4, -3, false);
        s.Opener().Affects(s.Shown("safe_2_stet", 2, 4, -3, false), safe2Open, s.Object("safe_2_key", 2, 4, -3, 0, 0, safe2Open.transform));
        Set(safe2, "m_Door1", Obj("door", safe2.transform));
        Set(safe2, "m_Disk", Obj("disk", safe2.transform).transform);
        Set(safe2, "m_GreenLed", Obj("green_led", safe2.transform, false).transform);
        Set(safe2, "m_RedLed", Obj("red_led", safe2.transform, false).Add<UI2DSprite>());
        Set(safe2, "m_Stet", Obj("stet", safe2.transform, false));
        // The stethoscope goes on the dial; its arrows, centre and handle are buttons.
        safe2.Calls(safe2, "Set_Stat");
        var controls = new[] { "LeftArrow", "Button_Left_Arrow", "Center", "Button_Center", "RightArrow", "Button_Right_Arrow", "Handle", "Set_Open" };
        for (int i = 0; i < controls.Length; i += 2)
            Set(safe2, "m_" + controls[i] + "_Collider", Collider(Button(controls[i], safe2.transform, safe2, controls[i + 1]), 100, 100));
        Host.Get<Collider2D>(safe2, "m_Handle_Collider").enabled = false;
        var safe2DoorOpen = Obj("open_door", safe2.transform, false);
        PopupItem("s6_key2", safe2DoorOpen.transform, true).Calls(safe2, "Get_Item");
        Set(safe2, "m_OpenDoor", safe2DoorOpen);
        Set(safe2, "m_AnimationCurve", Rise());

        s.Door("Door_Clear", 2, 11, 0, "Clear");
    }
}
