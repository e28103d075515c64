// Stage 4 (chapter 1, stage 4): two rooms. Room 1: the pillow over the first screwdriver, the
// panel (screws, live wire, bulb), the frame over the gloves, the window and drawer over two more
// bulbs, the lamp puzzle (three bulbs, the light order) whose drawer holds pendant A, the shield
// (pendant A frees the sword, pendant B the axe), the table cut open with the sword (the key), the
// door to room 2, and the secret lock (the hidden lever) with its door. Room 2: the way back, the
// box with the second screwdriver, the board (screws, pendant B), the switch box (lock broken with
// the axe, the wire, the cover with two screws, the switch), the hole where the wire fishes up the
// third screwdriver, and the saw that stops when the switch is off (the clear door).
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage4(Stage s)
    {
        // ---------- room 1 ----------
        var driver1 = s.Item("s4_driver_1", 1, -10, -5);
        driver1.GetComponent<Collider2D>().enabled = false;
        var pillow = s.Object<S4_Pillow>("pillow", 1, -10, -5, 2, 2).Off();
        Set(pillow, "m_Driver", driver1.GetComponent<Collider2D>());

        var frame = s.Opens("s3_1_frame_1", 1, -10, 3, look: false);
        s.Item("s4_glove", 1, -10, 3, true, frame.transform);

        var windowBulb = s.Item("s4_bulb", 1, -6, 3);
        windowBulb.GetComponent<Collider2D>().enabled = false;
        var window = s.Object<Obj_Normal_repeat>("s3_1_window_1", 1, -6, 5, 2, 2);
        window.Affects(windowBulb.gameObject);

        var drawerBulb = s.Item("s4_bulb", 1, -2, -6, true);
        var drawer = s.Object<Obj_Normal_repeat>("s3_1_drawer_1", 1, -2, -4, 2, 2);
        drawer.Hides(drawerBulb);

        // The panel: screws off with the first screwdriver, the live wire touched with the gloves, the bulb.
        var panel = s.Popup<S4_Popup_1>("s3_1_panel_1", 1, -6, -1, 2, 2);
        s.Opener().gameObject.Add<SpriteRenderer>();
        s.Opener().Affects(s.Shown("panel_screws", 1, -6, -1, true), s.Shown("panel_lightning", 1, -6, -1, true));
        panel.m_ScrewList = List(4, i => Button("screw_" + (i + 1), panel.transform, panel, "UnLock_Screw_" + (i + 1)));
        panel.m_PanelCollider = Collider(Button("panel_cover", panel.transform, panel, "Open_Panel"), 400, 400).Disabled();
        panel.m_Bulb = PopupItem("s4_bulb_Popup", panel.transform, false).gameObject;
        panel.m_Bulb.Add<UI2DSprite>();
        panel.m_SpineLightning = Button("lightning", panel.transform, panel, "Damage", false);

        // The lamp: sockets 2 to 4 take a bulb each, the on button plays the light order, and its
        // four buttons, held and let go, answer it; the drawer opens on the right order.
        var lamp = s.Popup<S4_Popup_3>("table_Popup", 1, 2, 3, 2, 2);
        s.Opener().Affects(s.Shown("lamp_bulb_2", 1, 2, 3, false), s.Shown("lamp_bulb_3", 1, 2, 3, false), s.Shown("lamp_bulb_4", 1, 2, 3, false));
        for (int i = 2; i <= 4; i++) Button("socket_" + i, lamp.transform, lamp, "Set_Bulb_" + i);
        var on = Button("Button_On", lamp.transform, lamp, "Push_On_Button").Add<UI2DSprite>();
        Collider(on.gameObject, 100, 100).enabled = false;
        Set(lamp, "m_On_Button", on);
        Set(lamp, "m_On_ButtonSpriteList", Sprites("s4_on_button", 2));
        Set(lamp, "m_BulbSpriteList", Sprites("s4_bulb_light", 2));
        Set(lamp, "m_LightSpriteList", Sprites("s4_light", 3));
        Set(lamp, "m_BulbList", List(4, i => Obj("bulb_" + (i + 1), lamp.transform, i == 0).Add<UI2DSprite>()));
        Set(lamp, "m_LightList", List(6, i => Obj("light_" + (i + 1), lamp.transform, false).Add<UI2DSprite>()));
        Set(lamp, "m_ButtonColliderList", List(4, i =>
        {
            var button = Button("PuzzleButton_" + (i + 1), lamp.transform, lamp, "Click_PuzzleButton_" + (i + 1));
            button.Holds(lamp, "Press_PuzzleButton_" + (i + 1), "Release_PuzzleButton_" + (i + 1));
            return (Collider2D)Collider(button, 100, 100);
        }));
        Set(lamp, "m_AnimationCurve", Rise());
        var lampDrawer = Obj("lamp_drawer", lamp.transform, false);
        PopupItem("s4_pendant_a_3", lampDrawer.transform, true);
        Set(lamp, "m_Successs_Drawer", lampDrawer);

        // The shield: pendant A turned twice round frees the sword, pendant B makes the axe.
        var shield = s.Popup<S4_Popup_2>("Shield", 1, 6, 3, 2, 2);
        s.Opener().Affects(s.Shown("shield_sword_1", 1, 6, 3, true), s.Shown("shield_sword_2", 1, 6, 3, false), s.Shown("shield_axe_1", 1, 6, 3, true),
            s.Shown("shield_axe_2", 1, 6, 3, false), s.Shown("shield_pendant_a", 1, 6, 3, false), s.Shown("shield_slot_b", 1, 6, 3, true));
        shield.Calls(shield, "Set_Pendant");
        shield.m_Pendant_A = Obj("pendant_a", shield.transform, false);
        shield.m_Pendant_A.Holds(shield, "Set_Press_Pendant_A", "Set_Release_Pendant_A");
        shield.m_Pendant_B = Obj("pendant_b", shield.transform, false);
        shield.m_Sword_1 = Obj("sword_1", shield.transform);
        shield.m_Sword_2 = PopupItem("s4_sword", shield.transform, false).Calls(shield, "Get_Sword").gameObject;
        shield.m_Axe_1 = Obj("axe_1", shield.transform);
        shield.m_Axe_2 = PopupItem("s4_axe", shield.transform, false).Calls(shield, "Get_Axe").gameObject;

        // The table: its lock cut with the sword, then its drawer with the key.
        var table = s.Opens("s3_1_table_1", 1, 6, -4, look: false);
        var tableOpen = s.Opens("s3_1_table_3_Open", 1, 6, -4, parent: table.transform, look: false);
        tableOpen.gameObject.SetActive(false);
        s.Item("s4_key", 1, 6, -4, true, tableOpen.transform);

        s.Door("Door_Room1", 1, 11, 0, "Next", 2);

        // The secret lock: the hidden lever turned twice round opens the secret door.
        var secretDoor = s.Door("Door_SecretClear", 1, -12, 0, "SecretClear", 1, true);
        var secret = s.Popup<S4_Popup_6>("SecretDoor_lock", 1, -12, 4, 1, 1);
        s.Opener().Affects(secretDoor.gameObject, s.Shown("secret_door_big", 1, -12, 0, false));
        secret.Calls(secret, "Set_Pendant");
        secret.m_SecretKey = Obj("secret_key", secret.transform, false);
        secret.m_SecretKey.Holds(secret, "Set_Press_Pendant_A", "Set_Release_Pendant_A");

        // ---------- room 2 ----------
        s.Door("Door_Room2", 2, -11, 0, "Prev", 1);

        var box = s.Opens("s3_2_box_1", 2, -8, -4, look: false);
        s.Item("s4_driver_2", 2, -8, -4, true, box.transform);

        // The board: screws off with the second screwdriver, pendant B behind it.
        var board = s.Popup<S4_Popup_4>("s3_2_board_1", 2, -4, 2, 2, 2);
        s.Opener().gameObject.Add<SpriteRenderer>();
        s.Opener().Affects(s.Shown("board_screws", 2, -4, 2, true), s.Shown("board_pendant_b", 2, -4, 2, true));
        board.m_ScrewList = List(4, i => Button("screw_" + (i + 1), board.transform, board, "UnLock_Screw_" + (i + 1)));
        board.m_PanelCollider = Collider(Button("board_cover", board.transform, board, "Open_Panel"), 400, 400).Disabled();
        board.m_Pendant_B = PopupItem("s4_pendant_b", board.transform, false).Calls(board, "Get_Pendant").gameObject;

        // The saw: turning, it cuts; stopped (the switch off), it is the way out.
        var sawStop = s.Shown("saw_stop", 2, 8, 0, false);
        var saw = s.Door("SawToothedWheel", 2, 8, 0, "Clear", 2);
        saw.gameObject.Add<Spine.Unity.SkeletonAnimation>().Playing("ani_1_1");
        saw.Affects(sawStop);

        // The switch box: the lock broken with the axe, the wire, two screws, the switch for the saw.
        var box5 = s.Popup<S4_Popup_5>("s3_2_switch_1", 2, 3, 3, 2, 2);
        s.Opener().gameObject.Add<SpriteRenderer>();
        s.Opener().Affects(s.Shown("switch_lock", 2, 3, 3, true), s.Shown("switch_lock_broken", 2, 3, 3, false), s.Shown("switch_cover_2", 2, 3, 3, false),
            s.Shown("switch_cover_3", 2, 3, 3, false), s.Shown("switch_wire", 2, 3, 3, true), s.Shown("switch_screws", 2, 3, 3, true),
            sawStop, saw.gameObject);
        var lockObj = Part<Obj_ActiveChild>("s3_2_switch_p_lock_1", box5.transform).Off().Calls(box5, "Broken_Lock");
        Set(lockObj, "b_activeChild", true);
        Set(box5, "m_LockBrokenObj", Obj("lock_broken", lockObj.transform, false));
        var cover1 = Button("cover_1", box5.transform, box5, "Open_Cover_1").Add<UI2DSprite>();
        Collider(cover1.gameObject, 200, 200);
        Set(box5, "m_Cover_1", cover1);
        var cover2 = Obj("cover_2", box5.transform, false);
        PopupItem("s4_wire_3", cover2.transform, true).Calls(box5, "Get_Wire");
        Set(box5, "m_Cover_2", cover2);
        var cover3 = Collider(Button("cover_3", box5.transform, box5, "Open_Cover_3", false), 200, 200).Disabled();
        Set(box5, "m_Cover_3", cover3);
        Set(box5, "m_Switch_On", Button("switch_on", box5.transform, box5, "Set_Switch_Off", false));
        Set(box5, "m_Switch_Off", Button("switch_off", box5.transform, box5, "Set_Switch_On", false));
        box5.m_ScrewList = List(2, i => Button("cover_screw_" + (i + 1), box5.transform, box5, "UnLock_Screw_" + (i + 1)));

        // The hole: the wire fishes up what lies at its bottom.
        s.Item("s4_wire_4", 2, 3, -5);
    }
}
