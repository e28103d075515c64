using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage16Tests : StageTest
{
    static string Spine(string name) { return Find<Spine.Unity.SkeletonAnimation>(name).AnimationName; }

    [Fact]
    public void Stage_16_is_played_from_the_drawer_to_the_clear_door()
    {
        EnterStage(16);
        Pick("drawer_1", "s6_glass");
        Pick("box_1", "s6_nipper");
        Tap("Spine_Posion");
        Assert.Equal(4, Life());
        Host.Run(2.1f);

        // The desk: the glass set on it brings out the driver.
        Tap("Popup_Desk");
        Use("s6_glass");
        Click("S16_Popup_1", "Set_Item");
        Assert.True(Cleared(0));
        Back();
        Pick("s6_driver_3");

        // The lever door is shut; the nipper cuts the chain of the other door and it opens at once.
        Tap("Door_Room1");
        Assert.Equal(1, Room());
        Use("s6_nipper");
        Tap("Door_Room1_1");
        Assert.True(Cleared(6));
        Tap("Door_Room1_1");
        Host.Run(0.5f);
        Assert.Equal(2, Room());
        Assert.True(Has("s6_nipper"));

        // Room 2: the nipper, still in hand, cuts the fridge wire; the racket takes the web.
        Tap("frige_wire");
        Assert.True(Cleared(2));
        Pick("frige_1", "s6_tape");
        Pick("box2_1", "s6_racket_1");
        Use("s6_racket_1");
        Tap("web_1");
        Got();
        Assert.True(Has("s6_racket_2"));

        // The LED box in the cupboard: a wrong row resets, four right rows give the gear.
        Tap("Popup_Box");
        Assert.False(Find<S16_Popup_2>("S16_Popup_2").gameObject.activeSelf);
        Tap("Cupboard_1");
        Tap("Popup_Box");
        var box = Find<S16_Popup_2>("S16_Popup_2");
        Assert.False(Host.Click("S16_Popup_2", "Get_Item"));
        Click("S16_Popup_2", "SolutionCheck");
        // A second check during the red fade is ignored.
        Click("S16_Popup_2", "SolutionCheck");
        Assert.True(Active("Led_Red_0"));
        Host.Run(1.2f);
        Assert.False(Active("Led_Red_0"));
        foreach (var row in new[] { new[] { 1, 3, 5 }, new[] { 4, 5 }, new[] { 1, 4 }, new[] { 1, 2, 3 } })
        {
            foreach (var b in row) Click("S16_Popup_2", "Set_Button_" + b + "_Release");
            Click("S16_Popup_2", "SolutionCheck");
        }
        Assert.True(box.Get_IsSuccess());
        Assert.True(Active("box_open"));
        Pick("s6_saw_3", true);
        Assert.False(Active("box_closed"));
        Assert.False(Active("Led_Yellow_0"));
        Back();

        // The switchboard: six screws, two covers, the tape, then a wrong and the right code.
        Tap("Popup_Switchboard");
        var board = Find<S16_Popup_5>("S16_Popup_5");
        Use("s6_driver_3");
        Press(board, "Set_Screw_", 1, 1, 1, 1, 1, 1);
        Assert.True(Cleared(3));
        Click("S16_Popup_5", "Cover_1_Open");
        Click("S16_Popup_5", "Cover_2_Open");
        Use("s6_tape");
        Click("S16_Popup_5", "Use_Tape");
        Assert.True(Cleared(4));
        Assert.True(Active("switch_lamp"));
        Click("S16_Popup_5", "Set_Button_1");
        Click("S16_Popup_5", "SolutionButton");
        Host.Run(1.7f);
        Assert.Equal(0, Host.Get<List<int>>(board, "m_NumIndexList")[0]);
        Press(board, "Set_Button_", 2, 1, 0, 3);
        Click("S16_Popup_5", "SolutionButton");
        Assert.False(Active("wisp"));
        Assert.Equal("ani_2_2", Spine("Spine_Posion"));
        Assert.Equal("ani_1_2", Spine("Spine_PosionDoor"));
        Back();

        Use("s6_racket_2");
        Tap("Spine_LightBug");
        Assert.True(Cleared(7));
        Got();
        Tap("Door_Room2_Back");
        Host.Run(0.5f);
        Assert.Equal(1, Room());
        Tap("Spine_Posion");
        Assert.Equal(4, Life());

        // The gear on its axle arms the dial; turned back it stays, two turns open the lever door.
        Use("s6_saw_3");
        Tap("gear_1");
        Assert.True(Active("gear_2"));
        Tap("Popup_Lever");
        var dial = Find<S16_Popup_3>("S16_Popup_3");
        Turn(dial, 3, 20);
        Assert.Equal(0f, Host.Get<float>(dial, "m_AddRotateAngle"));
        Turn(dial, 40, -20);
        Assert.True(Cleared(1));
        Assert.True(DoorOpen("Door_Room1"));
        Back();
        Tap("Door_Room1");
        Host.Run(0.5f);
        Assert.Equal(3, Room());

        // Room 3: the leaking poison door hurts; the computer's pipes fail once, the god hand solves them.
        Tap("Spine_PosionDoor");
        Assert.Equal(3, Life());
        Host.Run(2.1f);
        Pick("box_3_1", "s6_usb");
        Tap("Popup_Com");
        var pipes = Find<S16_Popup_6>("S16_Popup_6");
        Use("s6_usb");
        Click("S16_Popup_6", "Use_Usb");
        Assert.True(Active("com_text"));
        Assert.True(RightTop_Menu.GetInstance().m_GodHandOn.activeSelf);
        Repeat(() => Click("S16_Popup_6", "Set_Pipe_Rotation_5"), 10);
        Assert.Equal(2, Life());
        Host.Run(2.1f);
        Assert.True(Active("Move"));
        GodHand();
        Assert.Equal(0, UserData.coin);
        Assert.True(pipes.Get_IsSuccess());
        Assert.True(Cleared(5));
        Assert.Equal("ani_1_3", Spine("Spine_PosionDoor"));
        Assert.True(Active("Popup_Trap"));
        Back();

        // The plughole's bottle and the bug make the lantern.
        Pick("plughole", "s6_bottle_1");
        Combine("s6_bottle_1", "s6_bug");
        Assert.True(Has("s6_bottle_2"));
        Assert.True(Cleared(8));

        // The trap box: the lantern lights it, a trap hurts, the four buttons open it on the key.
        Tap("Popup_Trap");
        var trap = Find<S16_Popup_7>("S16_Popup_7");
        Use("s6_bottle_2");
        Assert.False(Host.Click("S16_Popup_7", "Set_PushButton_1"));
        Click("S16_Popup_7", "Use_Item");
        Assert.True(Active("trap_light"));
        Click("S16_Popup_7", "Select_Damage");
        Assert.Equal(1, Life());
        Host.Run(2.1f);
        Buttons(trap, "Set_PushButton_", 1, 2, 3, 4);
        Assert.True(Cleared(9));
        Pick("s6_key", true);
        Back();

        // The secret drawer in the cupboard: a wrong order resets, 2 5 3 1 4 shows the battery.
        Tap("Room3_cupboard_1");
        Tap("Popup_drawer_1");
        var drawer = Find<S16_Popup_4>("S16_Popup_4");
        Assert.False(Host.Click("S16_Popup_4", "Get_SecretItem"));
        Click("S16_Popup_4", "Get_Item");
        Assert.True(Active("drawer_open"));
        Repeat(() => Click("S16_Popup_4", "Button_1_On"), 5);
        Host.Run(0.3f);
        Assert.False(drawer.Get_IsSuccess());
        foreach (var b in new[] { 2, 5, 3, 1, 4 }) Click("S16_Popup_4", "Button_" + b + "_On");
        Host.Run(0.3f);
        Assert.True(Cleared(10));
        Assert.True(Active("drawer_battery"));
        // A button pressed again once the code is in changes nothing.
        Click("S16_Popup_4", "Button_1_On");
        Pick("c2_hidden_battery", true);
        Assert.False(Active("drawer_battery"));
        Back();

        Tap("Door_Room_Clear");
        Use("s6_key");
        for (int i = 0; i < 3; i++) Tap("Door_Room_Clear");

        Assert.True(PlayerPrefs.HasKey("Chapter_2_StageClearAni_6"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_2_UnlockStage_7", null));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_2_Stage_6_GetSecretItem", null));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Stage_16_secret_wall_falls_to_the_hammer_and_its_door_opens_stage_10()
    {
        PlayerPrefs.SetString("Chapter_2_Stage_9_GetSecretItem", "True");
        EnterStage(16);
        Use("c2_hidden_hammer", 3);
        for (int i = 0; i < 3; i++) Tap("wall_secret");
        Assert.True(DoorOpen("Door_SecretClear"));
        Tap("Door_SecretClear");

        Assert.Equal("secret_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_2_UnlockStage_10", null));
        Assert.Empty(Host.Errors);
    }
}
