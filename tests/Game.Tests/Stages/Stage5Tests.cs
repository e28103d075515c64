/*
 * Plays stage 5 from the first box to the exit, checking the lives lost to each wrong move and the
 * state each puzzle leaves. It also checks that the hidden pendant lands in the secret slot at
 * index 2 and that the stage sets its GetSecretItem key, which the stage 3 test sets itself before
 * using that pendant. A second test checks the god hand on the picture path: it costs all the
 * coins and is hidden for good after use.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage5Tests : StageTest
{
    [Fact]
    public void Stage_5_is_played_from_the_glasses_to_the_exit_with_the_hidden_pendant()
    {
        EnterStage(5);

        // The glasses show the knife; the knife cuts the curtain and the floor.
        Tap("box_1");
        Pick("s5_glasses");
        Tap("desk_1");
        // The knife cannot be taken from the desk until the glasses are used on it.
        Assert.False(Host.Click("S5_Popup_3", "Get_Knife"));
        Use("s5_glasses");
        Click("S5_Popup_3", "Use_Glasses");
        Pick("s5_knife", true);
        Assert.False(Active("desk_knife"));
        Back();
        Use("s5_knife");
        Tap("curtain_1");
        Tap("floor_1");
        Pick("s5_umbrella");
        Use("s5_umbrella");
        Tap("puzzle_2");
        Pick("s5_lighter_2");

        // The picture's path: a wrong walk shocks and starts again; the right one shows the gem.
        Tap("puzzle_frame_2");
        var grid = Host.Find<S5_Popup_1>();
        // This 13-step walk is wrong; it costs one life, and after 2.1 seconds Button_1 is shown
        // again, so the grid has reset.
        Buttons(grid, "Button_", 1, 5, 6, 14, 10, 9, 13, 15, 7, 8, 16, 12, 4);
        Assert.Equal(4, Life());
        Host.Run(2.1f);
        Assert.True(Active("Button_1"));
        // The right walk presses each of the 16 buttons once; its last ten steps, from 5 to 16,
        // repeat the failed walk from after 1.
        Buttons(grid, "Button_", 2, 3, 11, 12, 4, 1, 5, 6, 14, 10, 9, 13, 15, 7, 8, 16);
        Assert.True(Active("frame_gem"));
        Pick("s5_gem", true);
        Assert.False(Active("frame_gem"));
        Back();

        // The dragon: its handle bites without the gem, and with it opens the door.
        Tap("Dragon");
        Click("S5_Popup_2", "Set_Handle");
        // With no gem set, the handle bites and takes a second life.
        Assert.Equal(3, Life());
        Host.Run(2.1f);
        Use("s5_gem");
        Click("S5_Popup_2", "Set_Gem");
        Assert.True(Active("dragon_hand"));
        Click("S5_Popup_2", "Set_Handle");
        Host.Run(0.6f);
        Assert.True(Active("Door_Room1_1_Open"));
        Back();
        Tap("Door_Room1_1");
        Host.Run(0.6f);
        Assert.Equal(2, Room());

        // The wall: the lighter, the pen, the fire, the key.
        Tap("drawer_1");
        Pick("s5_pen_1");
        Tap("Wall");
        Use("s5_lighter_2");
        Click("S5_Popup_4", "Set_Lighter");
        Assert.True(Active("wall_fire"));
        Use("s5_pen_1");
        Click("S5_Popup_4", "Set_Lighter");
        // After the lighter, the pen costs one more life within 3.1 seconds; another 2.1 seconds
        // moves the fire from ani_2_3 to ani_2_4 before the key can be picked.
        Host.Run(3.1f);
        Assert.Equal(2, Life());
        Assert.Equal("ani_2_3", Find<Spine.Unity.SkeletonAnimation>("wall_fire").AnimationName);
        Host.Run(2.1f);
        Assert.Equal("ani_2_4", Find<Spine.Unity.SkeletonAnimation>("wall_fire").AnimationName);
        Pick("s5_key1", true);
        Back();

        // The locked picture opens on the key and a second tap; the buttons in its order.
        Use("s5_key1");
        Tap("puzzle_frame_1");
        Tap("puzzle_frame_1");
        Assert.True(Active("puzzle_frame_1_order"));
        Tap("puzzle_3");
        var panel = Host.Find<S5_Popup_5>();
        Buttons(panel, "Button_", 1);
        // Pressing Button_1 first is wrong and leaves one life; the right order starts with 4.
        Assert.Equal(1, Life());
        Host.Run(2.1f);
        Buttons(panel, "Button_", 4, 3, 7, 6, 1, 9, 5, 8, 2);
        Assert.True(Active("puzzle_3_key"));
        Pick("s5_key2", true);
        Assert.False(Active("puzzle_3_key"));
        Back();

        // The pen taken apart writes on the mirror: the hidden pendant.
        Dismantle("s5_pen_1");
        Use("s5_pen_2");
        Tap("mirror");
        Pick("c1_hidden_pandent");
        // The pendant goes to secret slot 2, the slot the stage 3 test uses when opening its
        // secret door.
        Assert.Equal("c1_hidden_pandent", Inventory.Shared.m_SecretSlotList[2].Get_ItemName());

        Use("s5_key2");
        Tap("Door_Clear"); Tap("Door_Clear"); Tap("Door_Clear");

        Assert.Equal("False", PlayerPrefs.GetString("Chapter_1_StageClearAni_5"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_6"));
        // This key is set only by finding the hidden pendant on the mirror.
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_Stage_5_GetSecretItem"));
        Assert.Equal(6, Host.FindAll<Hint>().Count(h => Host.Get<bool>(h, "m_IsClear")));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_god_hand_walks_the_picture_path_for_100_coins()
    {
        EnterStage(5);

        Tap("puzzle_frame_2");
        var menu = Host.Find<RightTop_Menu>();
        Assert.True(menu.m_GodHandOn.activeSelf);
        GodHand();

        // The god hand takes all the coins and solves the path at once.
        Assert.Equal(0, UserData.coin);
        Assert.True(Active("frame_gem"));
        Assert.Equal("True", PlayerPrefs.GetString("S5_Popup_1_UseGodHand"));
        Assert.False(menu.m_GodHandOn.activeSelf);
        Back();
        Tap("puzzle_frame_2");
        // Once used, the god hand button stays hidden when the picture is opened again, as
        // S5_Popup_1_UseGodHand has been stored.
        Assert.False(menu.m_GodHandOn.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
