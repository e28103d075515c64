using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage4Tests : StageTest
{
    [Fact]
    public void Stage_4_is_played_from_the_pillow_to_the_stopped_saw()
    {
        EnterStage(4);
        var bulbs = Host.Objects.Where(g => g.name == "s4_bulb").ToList();

        // The panel: the first screwdriver under the pillow, the gloves behind the frame.
        Tap("pillow");
        Host.Run(0.4f);
        Pick("s4_driver_1");
        Tap("s3_1_frame_1");
        Pick("s4_glove");
        Use("s4_driver_1");
        Tap("s3_1_panel_1");
        var panel = Host.Find<S4_Popup_1>();
        Buttons(panel, "UnLock_Screw_", 1, 2, 3);
        Assert.True(Active("panel_screws"));
        Click("S4_Popup_1", "UnLock_Screw_4");
        Assert.False(Active("panel_screws"));
        Click("S4_Popup_1", "Open_Panel");
        Assert.False(Host.Object("s3_1_panel_1").GetComponent<SpriteRenderer>().enabled);
        Click("S4_Popup_1", "Damage");                            // the live wire, bare-handed
        Assert.Equal(4, Life());
        Host.Run(2.1f);
        Use("s4_glove");
        Click("S4_Popup_1", "Damage");
        Assert.False(Active("panel_lightning"));
        Pick("s4_bulb_Popup", true);
        Back();

        // Two more bulbs: behind the window, in the drawer.
        Tap("s3_1_window_1");
        Host.TapWorld(bulbs[0].transform.position); Host.Run(0.1f);
        Got();
        Tap("s3_1_drawer_1");
        Host.TapWorld(bulbs[1].transform.position); Host.Run(0.1f);
        Got();

        // The lamp: three bulbs, then the lights answered in their asked order.
        Tap("table_Popup");
        var lamp = Host.Find<S4_Popup_3>();
        Use("s4_bulb"); Click("S4_Popup_3", "Set_Bulb_2");
        Use("s4_bulb"); Click("S4_Popup_3", "Set_Bulb_3");
        Use("s4_bulb"); Click("S4_Popup_3", "Set_Bulb_4");
        Assert.True(Active("lamp_bulb_2") && Active("lamp_bulb_3") && Active("lamp_bulb_4"));
        Click("S4_Popup_3", "Push_On_Button");
        Host.Run(6.5f);
        Click("S4_Popup_3", "Click_PuzzleButton_1");              // wrong: poison, and the order starts again
        Host.Run(4f);
        Assert.Equal(3, Life());
        Assert.Equal(0, Host.Get<int>(lamp, "m_PuzzleSiccessIndex"));
        Click("S4_Popup_3", "Push_On_Button");
        Host.Run(6.5f);
        Buttons(lamp, "Click_PuzzleButton_", 2, 4, 3, 4, 1, 3);
        Click("S4_Popup_3", "Click_PuzzleButton_1");              // a seventh press as the lights fade: ignored
        Host.Run(2f);
        Pick("s4_pendant_a_3", true);
        Back();

        // The shield: pendant A turned twice round frees the sword.
        Tap("Shield");
        var shield = Host.Find<S4_Popup_2>();
        Assert.False(Host.Click("S4_Popup_2", "Get_Sword"));
        Use("s4_pendant_a_3");
        Click("S4_Popup_2", "Set_Pendant");
        Assert.True(Active("shield_pendant_a"));
        Turn(shield, 26, -30);
        Assert.True(Active("shield_sword_2"));
        Pick("s4_sword", true);
        Assert.False(Active("shield_sword_2"));
        Back();

        // The table cut open, the key, the door.
        Use("s4_sword");
        Tap("s3_1_table_1");
        Tap("s3_1_table_3_Open");
        Pick("s4_key");
        Use("s4_key");
        Tap("Door_Room1"); Tap("Door_Room1"); Tap("Door_Room1");
        Host.Run(0.6f);
        Assert.Equal(2, Room());

        // The board: the second screwdriver, pendant B.
        Tap("s3_2_box_1");
        Pick("s4_driver_2");
        Use("s4_driver_2");
        Tap("s3_2_board_1");
        Buttons(Host.Find<S4_Popup_4>(), "UnLock_Screw_", 1, 2, 3, 4);
        Click("S4_Popup_4", "Open_Panel");
        Pick("s4_pendant_b", true);
        Assert.False(Active("board_pendant_b"));
        Back();

        // The turning saw cuts and does not let the player through.
        var saw = Find<Obj_Door>("SawToothedWheel");
        Tap("SawToothedWheel");
        Assert.Equal(2, Life());
        Host.Run(2.1f);
        Tap("SawToothedWheel"); Tap("SawToothedWheel");
        Host.Run(2.1f);
        Assert.False(DoorOpen("SawToothedWheel"));
        Assert.False(Host.Get<bool>(saw, "m_isOpen"));

        // Back to the shield: pendant B makes the axe.
        Tap("Door_Room2");
        Host.Run(0.6f);
        Tap("Shield");
        Use("s4_pendant_b");
        Click("S4_Popup_2", "Set_Pendant");
        Assert.True(Active("shield_axe_2"));
        Pick("s4_axe", true);
        Assert.False(Active("shield_axe_2"));
        Back();
        Tap("Door_Room1");
        Host.Run(0.6f);

        // The switch box: the lock broken with the axe, the wire.
        Tap("s3_2_switch_1");
        Use("s4_axe");
        Click("s3_2_switch_p_lock_1");
        Assert.True(Active("switch_lock_broken"));
        Click("S4_Popup_5", "Open_Cover_1");
        Pick("s4_wire_3", true);
        Assert.False(Active("switch_wire"));
        Back();

        // The wire fishes up the third screwdriver from the hole; taken apart, it is free.
        Use("s4_wire_3");
        Pick("s4_wire_4");
        Dismantle("s4_wire_4");

        // The switch cover, then the switch off: the saw stops and lets the player out.
        Use("s4_driver_3");
        Tap("s3_2_switch_1");
        Buttons(Host.Find<S4_Popup_5>(), "UnLock_Screw_", 1, 2);
        Assert.False(Active("switch_screws"));
        Click("S4_Popup_5", "Open_Cover_3");
        Click("S4_Popup_5", "Set_Switch_Off");
        Assert.True(Active("saw_stop"));
        Assert.Equal("ani_1_2", saw.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName);
        Back();
        Tap("SawToothedWheel");

        Assert.Equal("False", PlayerPrefs.GetString("Chapter_1_StageClearAni_4"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_5"));
        Assert.Equal(7, Host.FindAll<Hint>().Count(h => Host.Get<bool>(h, "m_IsClear")));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_hidden_lever_shows_the_secret_door_and_turned_twice_opens_it()
    {
        PlayerPrefs.SetString("Chapter_1_Stage_3_GetSecretItem", "True");
        EnterStage(4);

        Tap("SecretDoor_lock");
        var secret = Host.Find<S4_Popup_6>();
        Use("c1_hidden_lever", 1);
        Click("S4_Popup_6", "Set_Pendant");
        Assert.True(Active("secret_key"));
        Assert.True(Active("secret_door_big"));
        Turn(secret, 26, 30);
        Assert.True(DoorOpen("Door_SecretClear"));
        Back();
        Tap("Door_SecretClear");

        Assert.Equal("False", PlayerPrefs.GetString("Chapter_1_StageClearAni_4"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_9"));
        Assert.Empty(Host.Errors);
    }
}
