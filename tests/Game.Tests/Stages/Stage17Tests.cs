using StandIn;
using UnityEngine;
using Xunit;

public class Stage17Tests : StageTest
{
    [Fact]
    public void Stage_17_is_played_from_the_toaster_to_the_clear_door()
    {
        EnterStage(17);
        Pick("fridge_1", "s7_bread_1");
        Tap("oven_fire");
        Assert.Equal(4, Life());
        Host.Run(2.1f);
        Tap("Door_Room_Clear");
        Assert.False(DoorOpen("Door_Room_Clear"));

        // The toaster: empty it bakes nothing; the bread put in and taken back, then toasted.
        Tap("Popup_Toster");
        Click("S17_Popup_1", "Use_Toster");
        Host.Run(3.1f);
        Assert.False(Cleared(0));
        Assert.False(Host.Click("S17_Popup_1", "Get_Bread"));
        Use("s7_bread_1");
        Click("S17_Popup_1", "Use_Item");
        Assert.True(Active("toaster_bread"));
        Click("S17_Popup_1", "Get_Bread");
        Got();
        Assert.False(Active("toaster_bread"));
        Use("s7_bread_1");
        Click("S17_Popup_1", "Use_Item");
        Click("S17_Popup_1", "Use_Toster");
        Host.Run(3.1f);
        Assert.True(Cleared(0));
        Assert.True(Active("toast_pattern"));
        Click("S17_Popup_1", "Get_BreadBake");
        Got();
        Assert.True(Has("s7_bread_2"));
        Assert.False(Active("toast_pattern"));
        Back();

        // The signboard: a wrong code leaves it shut, 9145 opens it on the table key.
        Tap("Popup_Sign");
        var sign = Find<S17_Popup_2>("S17_Popup_2");
        Click("S17_Popup_2", "SolutionCheck");
        Assert.False(Active("SignOpen"));
        Press(sign, "Touch_NumPad_", 9, 1, 4, 5);
        Click("S17_Popup_2", "SolutionCheck");
        Assert.True(Active("SignOpen"));
        Pick("s7_1_key", true);
        Assert.True(Cleared(1));
        Back();

        // The table: the key only unlocks it, the next tap opens it on the cupid and the wire.
        Use("s7_1_key");
        Tap("table_1");
        Assert.False(Has("s7_1_key"));
        Tap("table_1");
        Pick("s7_cupid");
        Pick("s7_wire");

        // The panel: the wire under the sparks shocks; switches off, wire, cupid, switches on, sliders.
        Tap("Popup_Table");
        var panel = Find<S17_Popup_3>("S17_Popup_3");
        Assert.False(Host.Click("S17_Popup_3", "Set_Button_1"));
        Use("s7_wire");
        Click("S17_Popup_3", "Use_Wire");
        Assert.Equal(3, Life());
        Host.Run(2.1f);
        Click("S17_Popup_3", "Use_Switch_1_On");
        Click("S17_Popup_3", "Use_Switch_2_On");
        Assert.False(Active("Spine_Lightning"));
        Click("S17_Popup_3", "Use_Wire");
        Assert.True(Cleared(3));
        Use("s7_cupid");
        Click("S17_Popup_3", "Use_Cupid");
        Assert.True(Cleared(2));
        Assert.True(Active("table_cupid"));
        Click("S17_Popup_3", "Use_Switch_1_Off");
        Click("S17_Popup_3", "Use_Switch_2_Off");
        Assert.False(Active("Spine_Lightning"));
        Assert.True(Find<Collider2D>("Slider_0").enabled);
        Press(panel, "Set_Button_", 1, 3, 2, 4, 0);
        Host.Run(1.5f);
        Assert.True(Cleared(4));
        Assert.True(Active("witch_piece"));
        Back();
        Tap("Door_Room1");
        Host.Run(0.5f);
        Assert.Equal(2, Room());

        // Room 2: the torch shows the code in the soot; the fireplace box opens on the cupboard key.
        Pick("draw_2", "s7_torch_2");
        Tap("Popup_Soot");
        Use("s7_torch_2");
        Click("S17_Popup_5", "Use_Item");
        Assert.True(Active("soot_code"));
        Back();
        Tap("Popup_Box_2");
        var box = Find<S17_Popup_6>("S17_Popup_6");
        Click("S17_Popup_6", "SolutionCheck");
        Assert.False(Active("BoxOpen"));
        Press(box, "Touch_NumPad_", 4, 2, 5, 3);
        Click("S17_Popup_6", "SolutionCheck");
        Assert.True(Cleared(5));
        Assert.True(Active("storybook"));
        Pick("s7_3_key", true);
        Back();
        Use("s7_3_key");
        Tap("cupboard_door_2_1");
        Tap("cupboard_door_2_1");
        Pick("s7_telescope_1");

        // The dish cupboard: each dish turned to its place puts out the lens.
        Tap("Popup_Cupboard");
        var dishes = Find<S17_Popup_7>("S17_Popup_7");
        Press(dishes, "Touch_Dish_", 3, 1, 2, 2, 3, 0, 1, 3);
        Assert.True(dishes.Get_IsSuccess());
        Assert.False(Active("cupboard_dishes"));
        Back();
        Pick("s7_lens");

        // The frame only shakes until the telescope, taken back once and given its lens, stands.
        Tap("frame_1");
        Host.Run(0.8f);
        Assert.True(Active("frame_1"));
        Use("s7_telescope_1");
        Tap("telescope_stand");
        Assert.True(Active("telescope"));
        Tap("telescope_stand");
        Got();
        Assert.False(Active("telescope"));
        Combine("s7_telescope_1", "s7_lens");
        Use("s7_telescope_2");
        Tap("telescope_stand");
        Assert.True(Active("telescope_lens"));
        Tap("frame_1");
        Assert.True(Cleared(6));
        Pick("frame_2", "s7_cow_bone");

        // The cow bone held out to the fire opens the clear door.
        Tap("Door_Room2_Back");
        Host.Run(0.5f);
        Use("s7_cow_bone");
        Tap("oven_fire");
        Assert.True(Cleared(7));
        Assert.True(Active("oven_bone"));
        Tap("Door_Room_Clear");
        Tap("Door_Room_Clear");

        Assert.True(PlayerPrefs.HasKey("Chapter_2_StageClearAni_7"));
        Assert.False(PlayerPrefs.HasKey("Chapter_2_UnlockStage_8"));
        Assert.Equal(3, Life());
        Assert.Empty(Host.Errors);
    }
}
