using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage4Tests : GameTest
{
    // The item shown by the get-item popup, taken as the player's tap on it takes it.
    static void TakeItem() { Host.Click("UI_GetItem", "Set_Get_ItemEnd"); Host.Run(0.5f); }

    static void Pick(string name) { Tap(name); TakeItem(); }

    // An item chosen in the inventory and used (secret slots where asked).
    static void Use(string item, bool secret = false)
    {
        InGameManager.GetInstance().Show_Inventory();
        Host.Run(0.1f);
        var inven = Inventory.Shared;
        (secret ? inven.m_SecretSlotList : inven.m_SlotList).First(s => s.Get_ItemName() == item).Select_Item();
        inven.Click_UseButton();
        Host.Run(Build.HideClip + 0.2f);
    }

    // A drag round the popup's centre (the screen's), by steps of 30 degrees: clockwise or not.
    static void Turn(Action press, bool clockwise)
    {
        Func<int, Vector3> at = k => new Vector3(640 + 100 * (float)Math.Sin(k * Math.PI / 6), 360 + 100 * (float)Math.Cos(k * Math.PI / 6), 0);
        Host.Press(640, 460);
        press();
        for (int k = 1; k <= 26; k++) { var p = at(clockwise ? k : -k); Host.Press(p.x, p.y); }
    }

    static bool Active(string name) { return Host.Object(name).activeSelf; }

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
        panel.UnLock_Screw_1(); panel.UnLock_Screw_2(); panel.UnLock_Screw_3();
        Assert.True(Active("panel_screws"));
        panel.UnLock_Screw_4();
        Assert.False(Active("panel_screws"));
        panel.Open_Panel();
        Assert.False(Host.Object("s3_1_panel_1").GetComponent<SpriteRenderer>().enabled);
        panel.Damage();                                           // the live wire, bare-handed
        Assert.Equal(4, InGame_HpController.GetInstance().Get_LifeCount());
        Host.Run(2.1f);
        Use("s4_glove");
        panel.Damage();
        Assert.False(Active("panel_lightning"));
        Host.Click("s4_bulb_Popup", "Find");
        TakeItem();
        Back();

        // Two more bulbs: behind the window, in the drawer.
        Tap("s3_1_window_1");
        Host.TapWorld(bulbs[0].transform.position); Host.Run(0.1f);
        TakeItem();
        Tap("s3_1_drawer_1");
        Host.TapWorld(bulbs[1].transform.position); Host.Run(0.1f);
        TakeItem();

        // The lamp: three bulbs, then the lights answered in their asked order.
        Tap("table_Popup");
        var lamp = Host.Find<S4_Popup_3>();
        Use("s4_bulb"); lamp.Set_Bulb_2();
        Use("s4_bulb"); lamp.Set_Bulb_3();
        Use("s4_bulb"); lamp.Set_Bulb_4();
        Assert.True(Active("lamp_bulb_2") && Active("lamp_bulb_3") && Active("lamp_bulb_4"));
        lamp.Push_On_Button();
        Host.Run(6.5f);
        lamp.Click_PuzzleButton_1();                              // wrong: poison, and the order starts again
        Host.Run(4f);
        Assert.Equal(3, InGame_HpController.GetInstance().Get_LifeCount());
        Assert.Equal(0, Host.Get<int>(lamp, "m_PuzzleSiccessIndex"));
        lamp.Push_On_Button();
        Host.Run(6.5f);
        lamp.Click_PuzzleButton_2(); lamp.Click_PuzzleButton_4(); lamp.Click_PuzzleButton_3();
        lamp.Click_PuzzleButton_4(); lamp.Click_PuzzleButton_1(); lamp.Click_PuzzleButton_3();
        Host.Run(2f);
        Host.Click("s4_pendant_a_3", "Find");
        TakeItem();
        Back();

        // The shield: pendant A turned twice round frees the sword.
        Tap("Shield");
        var shield = Host.Find<S4_Popup_2>();
        Use("s4_pendant_a_3");
        shield.Set_Pendant();
        Assert.True(Active("shield_pendant_a"));
        Turn(shield.Set_Press_Pendant_A, false);
        shield.Set_Release_Pendant_A();
        Assert.True(Active("shield_sword_2"));
        Host.Click("s4_sword", "Find");
        TakeItem();
        shield.Get_Sword();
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
        Assert.Equal(2, ChangeRoom.Shared.Get_RoomNum());

        // The board: the second screwdriver, pendant B.
        Tap("s3_2_box_1");
        Pick("s4_driver_2");
        Use("s4_driver_2");
        Tap("s3_2_board_1");
        var board = Host.Find<S4_Popup_4>();
        board.UnLock_Screw_1(); board.UnLock_Screw_2(); board.UnLock_Screw_3(); board.UnLock_Screw_4();
        board.Open_Panel();
        Host.Click("s4_pendant_b", "Find");
        TakeItem();
        board.Get_Pendant();
        Assert.False(Active("board_pendant_b"));
        Back();

        // The turning saw cuts and does not let the player through.
        var saw = Find<Obj_Door>("SawToothedWheel");
        Tap("SawToothedWheel");
        Assert.Equal(2, InGame_HpController.GetInstance().Get_LifeCount());
        Host.Run(2.1f);
        Tap("SawToothedWheel"); Tap("SawToothedWheel");
        Host.Run(2.1f);
        Assert.False(Active("SawToothedWheel_Open"));
        Assert.False(Host.Get<bool>(saw, "m_isOpen"));

        // Back to the shield: pendant B makes the axe.
        Tap("Door_Room2");
        Host.Run(0.6f);
        Tap("Shield");
        Use("s4_pendant_b");
        shield.Set_Pendant();
        Assert.True(Active("shield_axe_2"));
        Host.Click("s4_axe", "Find");
        TakeItem();
        shield.Get_Axe();
        Assert.False(Active("shield_axe_2"));
        Back();
        Tap("Door_Room1");
        Host.Run(0.6f);

        // The switch box: the lock broken with the axe, the wire.
        Tap("s3_2_switch_1");
        var box = Host.Find<S4_Popup_5>();
        Use("s4_axe");
        Host.Click("s3_2_switch_p_lock_1", "Find");
        box.Broken_Lock();
        Assert.True(Active("switch_lock_broken"));
        box.Open_Cover_1();
        Host.Click("s4_wire_3", "Find");
        TakeItem();
        box.Get_Wire();
        Assert.False(Active("switch_wire"));
        Back();

        // The wire fishes up the third screwdriver from the hole; taken apart, it is free.
        Use("s4_wire_3");
        Pick("s4_wire_4");
        InGameManager.GetInstance().Show_Inventory();
        Inventory.Shared.m_SlotList.First(s => s.Get_ItemName() == "s4_wire_4").Select_Item();
        Inventory.Shared.Click_DismantleButton();
        Host.Run(0.6f);
        TakeItem();
        Back();

        // The switch cover, then the switch off: the saw stops and lets the player out.
        Use("s4_driver_3");
        Tap("s3_2_switch_1");
        box.UnLock_Screw_1(); box.UnLock_Screw_2();
        Assert.False(Active("switch_screws"));
        box.Open_Cover_3();
        box.Set_Switch_Off();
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
        Use("c1_hidden_lever", true);
        secret.Set_Pendant();
        Assert.True(Active("secret_key"));
        Assert.True(Active("secret_door_big"));
        Turn(secret.Set_Press_Pendant_A, true);
        secret.Set_Release_Pendant_A();
        Assert.True(Active("Door_SecretClear_Open"));
        Back();
        Tap("Door_SecretClear");

        Assert.Equal("False", PlayerPrefs.GetString("Chapter_1_StageClearAni_4"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_9"));
        Assert.Empty(Host.Errors);
    }
}
