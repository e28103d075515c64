using StandIn;
using UnityEngine;
using Xunit;

public class Stage18Tests : StageTest
{
    [Fact]
    public void Stage_18_is_played_from_the_robot_to_the_clear_door()
    {
        EnterStage(18);
        Pick("draw", "s8_gun");
        Tap("knight");
        Assert.Equal(4, Life());
        Host.Run(2.1f);

        // The gun breaks the robot; inside, the spring and the driver. The box holds the stick.
        Use("s8_gun");
        Tap("robot");
        Assert.True(Cleared(0));
        Assert.True(Has("s8_gun"));
        Tap("robot_1");
        Pick("s8_spring");
        Pick("s8_driver");
        Pick("box_1", "s8_stick_1");

        // The knight's door: the spring, then the pendant turned the wrong way stays, turned on
        // moves the desk off the bear safe and frees the door to room 2.
        Tap("Popup_Knightdoor");
        var knightDoor = Find<S18_Popup_4>("S18_Popup_4");
        Use("s8_spring");
        Click("S18_Popup_4", "Set_Spring");
        Assert.True(Active("desk_moved"));
        Turn(knightDoor, 3, -20);
        Assert.Equal(0f, Host.Get<float>(knightDoor, "m_AddRotateAngle"));
        Turn(knightDoor, 45, 20);
        Assert.True(Cleared(5));
        Assert.True(Active("Popup_Bear_Door"));
        Assert.False(Find<Collider2D>("Popup_Knightdoor").enabled);
        Back();

        // The bear safe: a wrong code leaves it shut, 4732 opens the bag on the doll's house key.
        Tap("Popup_Bear_Door");
        var safe = Find<S18_Popup_7>("S18_Popup_7");
        Click("S18_Popup_7", "SolutionCheck");
        Assert.False(Active("Blue"));
        Press(safe, "Touch_NumPad_", 4, 7, 3, 2);
        Click("S18_Popup_7", "SolutionCheck");
        Assert.True(Cleared(8));
        Assert.True(Active("bear_bag"));
        Pick("s8_key", true);
        Back();
        Tap("Door_Room1");
        Tap("Door_Room1");
        Host.Run(0.5f);
        Assert.Equal(2, Room());

        // Room 2: the monster bites; the key opens the doll's house on the vacuum cleaner and nipper.
        Tap("monster");
        Assert.Equal(3, Life());
        Host.Run(2.1f);
        Use("s8_key");
        Tap("doll_door_1");
        Assert.True(Cleared(1));
        Tap("doll_door_1");
        Pick("s8_hoover");
        Pick("s8_nipper");
        Tap("Popup_Sink");
        Use("s8_hoover");
        Click("S18_Popup_2", "Use_Hoover");
        Host.Run(2.4f);
        Got();
        Assert.True(Cleared(3));
        Back();

        // The capsule machine: the coin, two turns, the flap opened on the capsule with the bead.
        Tap("Popup_Gacha");
        var gacha = Find<S18_Popup_3>("S18_Popup_3");
        Use("s8_coin");
        Click("S18_Popup_3", "Set_Coin");
        Assert.True(Active("gacha_coin"));
        Turn(gacha, 40, 20);
        Assert.True(Cleared(4));
        Assert.True(Active("gacha_out"));
        Assert.False(Host.Click("S18_Popup_3", "Get_Item"));
        Click("S18_Popup_3", "Set_CoverOff");
        Assert.True(Active("gacha_capsule"));
        Pick("s8_bead", true);
        Assert.False(Active("gacha_capsule"));
        Click("S18_Popup_3", "Set_CoverOn");
        Assert.True(Active("gacha_closed"));
        Back();
        Use("s8_bead");
        Tap("blue_robot");
        Assert.True(Cleared(9));
        Pick("s8_idcard");

        // The bathroom door: four screws, the cover, the wire; the monster calms, the crocodile shows.
        Tap("Popup_Crocodile_door");
        var bathDoor = Find<S18_Popup_1>("S18_Popup_1");
        Use("s8_driver");
        Press(bathDoor, "Use_Screw_", 1, 1, 1, 1);
        Click("S18_Popup_1", "Set_CoverClose");
        Assert.True(Active("bath_panel_open"));
        Use("s8_nipper");
        Click("S18_Popup_1", "Use_Wire_1");
        Assert.True(Cleared(2));
        Assert.True(Active("Popup_Crocodile"));
        Back();
        Tap("monster");
        Assert.Equal(3, Life());

        // The crocodile: a wrong tooth bites and the teeth come back; 4 1 6 2 3 5 gives the jewel.
        Tap("Popup_Crocodile");
        var crocodile = Find<S18_Popup_5>("S18_Popup_5");
        Click("S18_Popup_5", "Set_Tooth_1");
        Assert.Equal(2, Life());
        Host.Run(2.1f);
        Assert.True(Active("Tooth_0"));
        Buttons(crocodile, "Set_Tooth_", 4, 1, 6, 2, 3, 5);
        Assert.True(Active("crocodile_jewel"));
        Pick("s8_jewel", true);
        Assert.True(Cleared(6));
        Back();

        // Room 1: the jewel in the crown calms the knight; the exit lever brings out the clear door.
        Tap("Door_Room2_Back");
        Host.Run(0.5f);
        Tap("Popup_Crown");
        Use("s8_jewel");
        Click("S18_Popup_6", "Use_Jewel");
        Assert.True(Cleared(7));
        Back();
        Tap("knight");
        Assert.Equal(2, Life());
        Tap("Popup_Lever");
        Assert.False(Host.Click("S18_Popup_9", "Use_LeverMove"));
        Use("s8_idcard");
        Click("S18_Popup_9", "Use_Card");
        Assert.True(Active("LeverCollider"));
        Use("s8_stick_1");
        Click("S18_Popup_9", "Use_Lever");
        Click("S18_Popup_9", "Use_LeverMove");
        Assert.True(Cleared(10));
        Assert.True(Active("Door_Room_Clear"));
        Back();
        Tap("Door_Room_Clear");
        Tap("Door_Room_Clear");

        Assert.True(PlayerPrefs.HasKey("Chapter_2_StageClearAni_8"));
        Assert.Empty(Host.Errors);
    }
}
