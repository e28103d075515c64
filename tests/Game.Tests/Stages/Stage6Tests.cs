using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage6Tests : StageTest
{
    [Fact]
    public void Stage_6_is_played_from_the_mop_to_the_exit()
    {
        EnterStage(6);

        // The mop taken apart wipes the stain; the frame's buttons in the order under it.
        Tap("s1_1_box_1");
        Pick("s6_mop_1");
        Dismantle("s6_mop_1");
        Use("s6_mop_2");
        Tap("s1_1_stain");
        Assert.False(Find<Collider2D>("s1_1_stain").enabled);
        Tap("s1_1_frame_1");
        var frame = Host.Find<S6_Popup_1>();
        Assert.False(Host.Click("S6_Popup_1", "Get_Key"));
        Buttons(frame, "Button_", 3, 4, 2, 1, 1, 1);
        Assert.Equal(4, Life());
        // A seventh press during the damage scene is ignored.
        Click("S6_Popup_1", "Button_1");
        Host.Run(2.1f);
        Buttons(frame, "Button_", 3, 4, 2, 1, 3, 1);
        Host.Run(1.1f);
        Assert.True(Active("frame_key"));
        Assert.False(Find<SpriteRenderer>("s1_1_frame_1").enabled);
        Pick("s6_key1", true);
        Assert.False(Active("frame_key"));
        Back();

        // The drawer: the battery and the saw; the saw cuts the pipe; the battery opens the door.
        Use("s6_key1");
        Tap("s1_1_drawer_1");
        Tap("s1_1_drawer_1");
        Pick("s6_battery");
        Pick("s6_saw");
        Use("s6_saw");
        Pick("s6_pipe");
        Tap("BatterySwitch");
        Assert.False(Host.Click("S6_Popup_2", "Use_Button"));
        Use("s6_battery");
        Click("S6_Popup_2", "Set_Battery");
        Assert.True(Active("battery_switch_turned"));
        Click("S6_Popup_2", "Use_Button");
        Assert.True(Active("Door_Room1_Open"));
        Back();
        Tap("Door_Room1");
        Host.Run(0.6f);

        // The lever's trap bites; the mop reaches the spanner, which disarms it.
        Tap("s1_2_lever");
        Assert.Equal(3, Life());
        Host.Run(2.1f);
        Use("s6_mop_2");
        Tap("s1_2_spanner_1");
        Pick("s6_spanner");
        Use("s6_spanner");
        Tap("s1_2_lever");
        Tap("s1_2_lever");
        Assert.True(Active("tablet_on"));
        Pick("s6_oil");
        Tap("Door_Room2");
        Host.Run(0.6f);
        Tap("s1_1_tablet");
        Assert.True(Active("tablet_dial"));
        Back();

        // The first safe: the pipe, the oil, four turns of the pendant, the stethoscope.
        Tap("s1_1_safe_1");
        var safe = Host.Find<S6_Popup_3>();
        Assert.False(Host.Click("S6_Popup_3", "Set_Press_Pendant_A"));
        Use("s6_pipe");
        Click("S6_Popup_3", "Set_Pendant");
        Assert.True(Active("safe_1_pendant"));
        Use("s6_oil");
        Click("S6_Popup_3", "Set_Pendant");
        Assert.False(Active("safe_1_stain"));
        Turn(safe, 49, -30);
        Assert.True(Active("safe_1_led"));
        Click("S6_Popup_3", "Set_Open_Door");
        Pick("s6_stet", true);
        Assert.False(Active("safe_1_stet"));
        Back();
        Tap("Door_Room1");
        Host.Run(0.6f);

        // The second safe: the stethoscope, a wrong turn starts over, then the five turns.
        Tap("s1_2_safe_1");
        Use("s6_stet");
        Click("S6_Popup_5", "Set_Stat");
        Assert.True(Active("safe_2_stet"));
        Click("S6_Popup_5", "Button_Right_Arrow"); Click("S6_Popup_5", "Button_Center");
        Assert.True(Active("red_led"));
        Assert.False(Host.Click("S6_Popup_5", "Button_Center"));
        Host.Run(1.7f);
        Assert.False(Active("red_led"));
        Assert.False(Host.Click("S6_Popup_5", "Set_Open"));
        foreach (var (arrow, turns) in new[] { ("Left", 3), ("Left", 2), ("Right", 5), ("Left", 7), ("Right", 4) })
        {
            Repeat(() => Click("S6_Popup_5", "Button_" + arrow + "_Arrow"), turns);
            Click("S6_Popup_5", "Button_Center");
        }
        Click("S6_Popup_5", "Set_Open");
        Assert.True(Active("safe_2_open"));
        Pick("s6_key2", true);
        Assert.False(Active("safe_2_key"));
        Back();

        Use("s6_key2");
        Tap("Door_Clear"); Tap("Door_Clear"); Tap("Door_Clear");

        Assert.Equal("False", PlayerPrefs.GetString("Chapter_1_StageClearAni_6"));
        Assert.Equal("", PlayerPrefs.GetString("Chapter_1_UnlockStage_7"));
        Assert.Equal(8, Host.FindAll<Hint>().Count(h => Host.Get<bool>(h, "m_IsClear")));
        Assert.Empty(Host.Errors);
    }
}
