// Stage 16: room 1 (drawer, desk, gear and lever dial, the gas, the secret wall), room 2 behind the
// chained door (fridge wire, web, LED box in the cupboard, switchboard, the light bug), room 3
// behind the lever door (computer pipes, poison door, plughole, trap box, secret drawer, clear door).
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage16(Stage s)
    {
        // Popups in the order of their openers: S16_Popup_1 .. S16_Popup_7.
        var desk = s.Popup<S16_Popup_1>("Popup_Desk", 1, -4, -3, 2, 2);
        var ledBox = s.Popup<S16_Popup_2>("Popup_Box", 2, 2, 2, 2, 2);
        var dial = s.Popup<S16_Popup_3>("Popup_Lever", 1, 4, 2, 2, 2);
        var secret = s.Popup<S16_Popup_4>("Popup_drawer_1", 3, 6, 3, 2, 2);
        var board = s.Popup<S16_Popup_5>("Popup_Switchboard", 2, 6, -2, 2, 2);
        var pipes = s.Popup<S16_Popup_6>("Popup_Com", 3, -2, -2, 2, 2);
        var trap = s.Popup<S16_Popup_7>("Popup_Trap", 3, 2, -2, 2, 2);
        var opener = s.Root.m_Obj_Popup;

        // Room 1.
        s.Holder<Obj_ActiveChild>("drawer_1", 1, -12, -3, s.Item("s6_glass", 1, -12, 2, true));
        s.Holder<Obj_Normal_repeat>("box_1", 1, -8, -3, s.Item("s6_nipper", 1, -8, 2, true));
        var driver = s.Item("s6_driver_3", 1, -4, 2, true);
        var gas = SharedParts.Spine(s, "Spine_Posion", 1, 0, -3, "ani_1").Add<S16_PoisonDoor>();
        Set(gas, "m_SpinePoison", gas.GetComponent<Spine.Unity.SkeletonAnimation>());
        var gear = s.Object<S16_Gear>("gear_1", 1, 4, -3, 2, 2);
        var gearOn = s.Shown("gear_2", 1, 4, -3, false);
        Set(gear, "m_Gear", gearOn);
        var leverDoor = s.Door("Door_Room1", 1, 8, 0, "Next", 3, true);
        s.Door("Door_Room1_1", 1, 12, 0, "Next", 2);
        var wall = s.Object<S16_SecretDoor>("wall_secret", 1, 0, 4, 2, 2);
        Set(wall, "m_SecretDoorSpriteList", Sprites("S16_SecretWall", 3));
        var secretDoor = s.Door("Door_SecretClear", 1, 0, 4, "SecretClear", 1);
        secretDoor.gameObject.SetActive(false);
        Set(wall, "m_SecretDoor", secretDoor);

        // Room 2.
        s.Door("Door_Room2_Back", 2, -10, 0, "Prev", 1);
        var fridge = s.Holder<Obj_Normal_repeat>("frige_1", 2, -6, -2, s.Item("s6_tape", 2, -6, 1, true));
        fridge.GetComponent<Collider2D>().enabled = false;
        var wire = s.Object<S16_Frige>("frige_wire", 2, -6, 4, 2, 2);
        Set(wire, "m_Wire_1", s.Object("wire_1", 2, -6, 4));
        Set(wire, "m_Wire_2", s.Shown("wire_2", 2, -6, 4, false));
        Set(wire, "m_Frige_Collider", fridge.GetComponent<Collider2D>());
        s.Holder<Obj_Normal_repeat>("box2_1", 2, -2, -2, s.Item("s6_racket_1", 2, -2, 1, true));
        Obj("Open", s.Object<Obj_ActiveChild>("web_1", 2, -2, 4, 2, 2).transform, false);
        var cupboard = s.Holder<Obj_Normal_repeat>("Cupboard_1", 2, 2, -2);
        cupboard.Affects(SharedParts.InCupboard(opener[1]));
        var bug = s.Item("Spine_LightBug", 2, 6, 3, true);

        // Room 3.
        s.Door("Door_Room3_Back", 3, -10, 0, "Prev", 1);
        s.Holder<Obj_Normal_repeat>("box_3_1", 3, -6, -2, s.Item("s6_usb", 3, -6, 1, true));
        var poisonDoor = SharedParts.Spine(s, "Spine_PosionDoor", 3, -2, 4, "ani_1_1").Add<S16_PoisonDoor>();
        Set(poisonDoor, "m_SpinePoison", poisonDoor.GetComponent<Spine.Unity.SkeletonAnimation>());
        var plughole = s.Holder<Obj_Normal_repeat>("plughole", 3, 2, 4, s.Item("s6_bottle_1", 3, 2, 1, true));
        plughole.GetComponent<Collider2D>().enabled = false;
        opener[6].gameObject.SetActive(false);
        var cupboard3 = s.Holder<Obj_Normal_repeat>("Room3_cupboard_1", 3, 6, -2);
        cupboard3.Affects(SharedParts.InCupboard(opener[3]));
        s.Door("Door_Room_Clear", 3, 10, 0, "Clear", 1);

        // The desk: the glass set on it brings out the driver.
        desk.Calls(desk, "Set_Item");
        opener[0].Affects(driver.gameObject);

        // The LED box: four rows of five switches, then the gear inside.
        Set(ledBox, "m_Cover", Obj("Cover", ledBox.transform));
        Set(ledBox, "m_Item", PopupItem("s6_saw_3", ledBox.transform, false).Calls(ledBox, "Get_Item").gameObject);
        Set(ledBox, "m_AnimationCurve", new AnimationCurve());
        Set(ledBox, "m_Led_YellowList", List(4, i => Obj("Led_Yellow_" + i, ledBox.transform, i == 0)));
        Set(ledBox, "m_Led_RedList", List(4, i => Script<UI2DSprite>("Led_Red_" + i, ledBox.transform, false)));
        Set(ledBox, "m_Led_GreenList", List(4, i => Obj("Led_Green_" + i, ledBox.transform, false)));
        Set(ledBox, "m_ButtonSpriteList", Sprites("S16_Switch", 2));
        Set(ledBox, "m_ButtonList", List(5, i => Obj("Switch_" + i, ledBox.transform).Holds(ledBox, "Set_Button_" + (i + 1) + "_Press", "Set_Button_" + (i + 1) + "_Release").Add<UI2DSprite>()));
        Button("Check", ledBox.transform, ledBox, "SolutionCheck");
        opener[1].Affects(s.Object("box_bulb", 2, 2, 2), s.Shown("box_open", 2, 2, 2, false), s.Object("box_closed", 2, 2, 2));

        // The lever: the placed gear arms the dial, two turns unlock the door to room 3.
        dial.m_Pendant_A = Obj("Pendant_A", dial.transform).Holds(dial, "Set_Press_Pendant_A", "Set_Release_Pendant_A");
        opener[2].Affects(gearOn, leverDoor.gameObject);

        // The secret drawer: taking the pocket frees the five buttons, 2 5 3 1 4 shows the battery.
        Set(secret, "m_Pocket", Button("Pocket", secret.transform, secret, "Get_Item"));
        Set(secret, "m_Cover", Obj("Cover", secret.transform));
        var battery = PopupItem("c2_hidden_battery", secret.transform, false).Calls(secret, "Get_SecretItem");
        Set(battery, "b_isSecretItem", true);
        Set(secret, "m_Item", battery.gameObject);
        Set(secret, "m_ButtonSpriteList", Sprites("S16_Button", 2));
        var buttons = List(5, i => Button("Button_" + i, secret.transform, secret, "Button_" + (i + 1) + "_On").Add<UI2DSprite>());
        Set(secret, "m_ButtonList", buttons);
        Set(secret, "m_ButtonColliderList", buttons.ConvertAll(b => Disabled(Collider(b.gameObject, 100, 100))));
        opener[3].Affects(s.Object("drawer_pocket", 3, 6, 3), s.Shown("drawer_open", 3, 6, 3, false),
            s.Object("drawer_cover", 3, 6, 3), s.Shown("drawer_battery", 3, 6, 3, false));

        // The switchboard: six screws, two covers, the taped wire, then the code 2 1 0 3.
        Set(board, "m_AnimationCurve", new AnimationCurve());
        Set(board, "m_ScrewList", List(6, i => Button("Screw_" + i, board.transform, board, "Set_Screw_" + (i + 1))));
        Set(board, "m_CoverList", List(2, i => Disabled(Collider(Button("Cover_" + i, board.transform, board, "Cover_" + (i + 1) + "_Open"), 200, 200))));
        Set(board, "m_LineList", List(2, i => i == 0 ? Button("Line_0", board.transform, board, "Use_Tape", false) : Obj("Line_1", board.transform, false)));
        Set(board, "m_NumButtonList", List(4, i => Button("NumButton_" + i, board.transform, board, "Set_Button_" + (i + 1), false)));
        Set(board, "m_On_Button", Button("On_Button", board.transform, board, "SolutionButton", false));
        Set(board, "m_ButtonNumList", List(4, i => Script<UI2DSprite>("Num_" + i, board.transform)));
        Set(board, "m_NumSpriteList", Sprites("S16_Num", 4));
        opener[4].Affects(s.Object("switch_screws_1", 2, 6, -2), s.Object("switch_screws_2", 2, 6, -2),
            s.Object("switch_cover_1", 2, 6, -2), s.Object("switch_cover_2", 2, 6, -2), s.Shown("switch_lamp", 2, 6, 0, false),
            s.Object("wisp", 2, 6, 3), bug.gameObject, gas.gameObject, poisonDoor.gameObject);

        // The computer: the USB brings up sixteen pipes and ten moves.
        Collider(pipes.gameObject, 200, 200);
        pipes.Calls(pipes, "Use_Usb");
        Set(pipes, "m_Usb", Obj("Usb", pipes.transform, false));
        var pipeList = Obj("PipeList", pipes.transform, false);
        Set(pipes, "m_PipeListObj", pipeList);
        Set(pipes, "m_Move", Obj("Move", pipes.transform, false));
        Set(pipes, "m_PipeList", List(16, i => Button("Pipe_" + i, pipeList.transform, pipes, "Set_Pipe_Rotation_" + (i + 1)).transform));
        Set(pipes, "m_NumSpriteList", Sprites("S16_Move", 10));
        Set(pipes, "m_Error", Obj("Error", pipes.transform, false));
        Set(pipes, "m_Success", Obj("Success", pipes.transform, false));
        opener[5].Affects(s.Shown("com_text", 3, -2, -2, false), s.Shown("com_done", 3, -2, -2, false),
            poisonDoor.gameObject, plughole.gameObject, opener[6].gameObject);

        // The trap box: the lantern lights it on four buttons between the traps, which open the
        // cover on the key.
        trap.Calls(trap, "Use_Item");
        Set(trap, "m_LightOff", Obj("LightOff", trap.transform));
        var lit = Obj("LightOn", trap.transform, false);
        Set(trap, "m_LightOn", lit);
        Set(trap, "m_CoverClose", Obj("CoverClose", trap.transform));
        var coverOpen = Obj("CoverOpen", trap.transform, false);
        PopupItem("s6_key", coverOpen.transform, true);
        Set(trap, "m_CoverOpen", coverOpen);
        Set(trap, "m_TrapList", List(4, i => Button("Trap_" + i, lit.transform, trap, "Select_Damage").transform));
        Set(trap, "m_ButtonList", List(4, i => Button("PushButton_" + i, lit.transform, trap, "Set_PushButton_" + (i + 1))));
        opener[6].Affects(s.Shown("trap_light", 3, 2, -2, false));
    }
}

// Parts the stage 16 to 18 prefabs share: tappable spines and openers behind cupboard doors.
static class SharedParts
{
    // A tappable spine playing its first animation.
    public static GameObject Spine(Stage s, string name, int room, float x, float y, string animation)
    {
        var go = s.Object(name, room, x, y, 2, 2);
        go.Add<Spine.Unity.SkeletonAnimation>().Playing(animation);
        return go;
    }

    // An opener behind a cupboard door: drawn, but not tappable until the door opens.
    public static GameObject InCupboard(Obj opener)
    {
        opener.gameObject.Add<SpriteRenderer>();
        opener.GetComponent<Collider2D>().enabled = false;
        return opener.gameObject;
    }

}
