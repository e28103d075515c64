using StandIn;
using UnityEngine;
using Xunit;

public class Stage7Tests : StageTest
{
    [Fact]
    public void Stage_7_is_played_from_the_mouse_to_the_clear_door()
    {
        EnterStage(7);
        Pick("cupboard_1", "s7_sheese_1");
        Pick("cupboard_2", "s7_sheese_2");
        Pick("box_1", "s7_cuckoo");

        // The mouse: nothing in hand bites, the plain cheese is eaten back, the second one puts it to sleep.
        Tap("PopupMouse");
        Click("S7_Popup_1", "Set_Cheese");
        Assert.Equal(4, Life());
        Host.Run(2.1f);
        Use("s7_sheese_1");
        Click("S7_Popup_1", "Set_Cheese");
        Host.Run(1.1f);
        Assert.True(Has("s7_sheese_1"));
        Assert.False(Host.Object("s7_storge_key").GetComponent<Collider2D>().enabled);
        Use("s7_sheese_2");
        Click("S7_Popup_1", "Set_Cheese");
        Host.Run(1.1f);
        Assert.True(Host.Object("s7_storge_key").GetComponent<Collider2D>().enabled);
        Assert.False(Host.Click("S7_Popup_1", "Set_Cheese"));
        Assert.True(Cleared(0));
        Pick("s7_storge_key", true);
        Back();

        Use("s7_storge_key");
        for (int i = 0; i < 3; i++) Tap("Door_Room2");
        Host.Run(0.5f);
        Assert.Equal(2, Room());
        Assert.False(Has("s7_storge_key"));

        // The clock: the cuckoo goes on, each button sweeps the second hand to a number of the code.
        Tap("PopupClock");
        Assert.False(Host.Click("S7_Popup_4", "Set_Button_1"));
        Use("s7_cuckoo");
        Click("S7_Popup_4", "Use_Key");
        Assert.True(Active("clock_bird"));
        Click("S7_Popup_4", "Set_Button_1");
        Host.Run(3.9f);
        Assert.True(Active("BirdOn"));
        Host.Run(2f);
        Assert.False(COMMON.Common.Shared.m_isPopupAni);
        Back();

        // The dial lock: a wrong code leaves it shut, 7 3 5 9 opens it on the bookcase key.
        Tap("PopupSafe");
        var safe = Find<S7_Popup_5>("S7_Popup_5");
        Click("S7_Popup_5", "SolutionCheck");
        Assert.False(Active("CoverOn"));
        Press(safe, "Set_Button_", 6, 2, 4, 8);
        Click("S7_Popup_5", "SolutionCheck");
        Assert.True(Active("CoverOn"));
        Assert.True(Cleared(4));
        Pick("s7_bookcase_key", true);
        Back();

        // The bookcase: its key shows the lights, the god hand lights them all and opens the door.
        Tap("PopupPuzzle");
        var puzzle = Find<S7_Popup_3>("S7_Popup_3");
        Assert.False(Host.Click("S7_Popup_3", "Touch_Button_0_0"));
        Use("s7_bookcase_key");
        Click("S7_Popup_3", "Use_Key");
        Assert.False(Active("bookcase_button"));
        Assert.True(Active("ButtonList"));
        Assert.True(RightTop_Menu.GetInstance().m_GodHandOn.activeSelf);
        GodHand();
        Assert.Equal(0, UserData.coin);
        Assert.True(puzzle.Get_IsSuccess());
        Assert.True(Cleared(2));
        Assert.True(Active("bookcase_2"));
        Assert.True(DoorOpen("Door_Room2_2"));
        Back();

        // The lever: turned back it stays at the start, three turns bring up the door to room 3.
        Pick("draw_1", "s7_knife_2");
        Pick("box_2_1", "s7_lever");
        Tap("PopupLever");
        var lever = Find<S7_Popup_2>("S7_Popup_2");
        Use("s7_lever");
        Click("S7_Popup_2", "Set_Pendant");
        Assert.True(Active("lever_button"));
        Turn(lever, 3, 20);
        Assert.Equal(0f, Host.Get<float>(lever, "m_AddRotateAngle"));
        Turn(lever, 60, -20);
        Assert.True(lever.Get_IsSuccess());
        Assert.True(Active("Door_Room3"));
        Assert.False(Active("lever_1"));
        Back();

        for (int i = 0; i < 3; i++) Tap("Door_Room3");
        Host.Run(0.5f);
        Assert.Equal(3, Room());
        Use("s7_knife_2");
        Tap("Rope");
        Assert.True(Cleared(1));
        Pick("box_3_4", "s7_dough");
        Pick("room3_box_1", "s7_pendant");
        Tap("Door_Room3_Back");
        Host.Run(0.5f);
        Tap("Door_Room2_2");
        Host.Run(0.5f);
        Assert.Equal(4, Room());

        // Room 4: the gas bursts after 15 s and hurts until the dough seals the vent.
        Host.Run(19f);
        Assert.Equal(3, Life());
        Use("s7_dough");
        Tap("DoughObj");
        Assert.True(Cleared(3));
        Assert.True(Active("dough_seal"));
        Host.Run(20f);
        Assert.Equal(3, Life());

        // The pendant lock: two turns clockwise free the clear door.
        Tap("PopupClearDoor");
        var clearLock = Find<S7_Popup_6>("S7_Popup_6");
        Use("s7_pendant");
        Click("S7_Popup_6", "Set_Pendant");
        Assert.True(Active("clear_button"));
        Turn(clearLock, 40, 20);
        Back();
        Tap("Door_Clear");
        Tap("Door_Clear");

        Assert.True(PlayerPrefs.HasKey("Chapter_1_StageClearAni_7"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_8", null));
        Assert.Empty(Host.Errors);
    }
}
