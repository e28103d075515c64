using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage2Tests : StageTest
{
    [Fact]
    public void Stage_2_is_played_from_the_monitor_to_the_exit_and_the_card_opens_the_secret_door()
    {
        PlayerPrefs.SetString("Chapter_1_Stage_1_GetSecretItem", "True");
        EnterStage(2);

        // The phone wakes the monitor; its block puzzle shows the board and powers the bell.
        Tap("cabinet_1");
        Pick("s2_phone_2");
        Tap("monitor_1");
        Assert.False(Active("monitor_2"));
        Use("s2_phone_2");
        Tap("monitor_1");
        Tap("monitor_2");
        var blocks = Host.Find<S2_PuzzlePopup_1>();
        var turns = Host.Get<List<int>>(blocks, "m_BlockRotationNumList");
        for (int i = 0; i < 16; i++)
            for (int n = turns[i]; n > 0 && n < 4; n++) Click("S2_PuzzlePopup_1", "Touch_Block_" + (i + 1));
        Assert.True(blocks.Get_IsSuccess());
        Assert.True(Active("historyboard") && Active("bell_lamp"));
        Assert.False(Find<Collider2D>("monitor_2").enabled);
        Back();

        // The bell's button opens the door down.
        Tap("bell_1");
        Click("S2_Popup_2", "Use_Buttom");
        Assert.True(DoorOpen("Door_Room1"));
        Back();
        Tap("Door_Room1");
        Host.Run(0.6f);
        Assert.Equal(2, Room());

        // The press's arrows: a missed stop gasses the player, the god hand solves them.
        Tap("machinepress_1");
        var arrows = Host.Find<S2_PuzzlePopup_2>();
        Damages(() => Click("S2_PuzzlePopup_2", "Stop_Button_2"));
        GodHand();
        Assert.Equal(0, UserData.coin);
        Assert.True(arrows.Get_IsSuccess());
        Assert.True(Active("machinepress_1_open"));
        Assert.False(Active("machinepress_1_closed"));
        Pick("s2_helmet", true);
        Back();

        // The plant pot: nothing in hand shocks, then the helmet and the sponge uncover the pincers.
        Tap("draw_1");
        Pick("s2_sponge");
        Tap("flowerpot_1");
        var plant = Host.Find<S2_Popup_3>();
        Damages(() => Click("Room1_Popup_1", "Select_Dark"));
        Use("s2_helmet");
        Click("Room1_Popup_1", "Select_Dark");
        Use("s2_sponge");
        Click("Room1_Popup_1", "Select_Dark");
        Assert.False(plant.m_Collider2D.enabled);
        Pick("s2_pincers", true);
        Back();

        // The steel plate hides the number; 7739 opens the box with the press key.
        Use("s2_pincers");
        Tap("steelplate_1");
        Assert.True(Active("steelplate_code"));
        Tap("box_1_1");
        var box = Host.Find<S2_PuzzlePopup_3>();
        Click("S2_PuzzlePopup_3", "SolutionCheck");
        Assert.False(Active("s2_boskey_1"));
        Press(box, "Touch_NumPad_", 7, 7, 3, 9);
        Click("S2_PuzzlePopup_3", "SolutionCheck");
        Assert.True(Active("CoverOpen"));
        Assert.False(Host.Object("box_1_1").GetComponent<SpriteRenderer>().enabled);
        Back();
        Pick("s2_boskey_1");

        // The SIM card under the papers goes into the phone.
        Tap("papers_1");
        Tap("papers_1");
        Host.Run(0.4f);
        Pick("s2_usim");
        Combine("s2_phone_2", "s2_usim");
        Assert.True(Has("s2_phone_3") && !Has("s2_phone_2") && !Has("s2_usim"));

        // The gas machine poisons unless the phone is used; then the press key opens the second
        // press and its exit key.
        Damages(() => Tap("Machine"));
        Use("s2_phone_3");
        Tap("Machine");
        Assert.False(Active("Machine_Gas"));
        Use("s2_boskey_1");
        Tap("machinepress_2");
        Tap("machinepress_2");
        Pick("s2_machin_key");

        // The secret card opens the secret door upstairs.
        Tap("Door_Room2");
        Host.Run(0.6f);
        Tap("cardpos_light_1");
        Use("c1_hidden_card", 0);
        Click("S2_Popup_1", "Use_SecretKey");
        Assert.True(Find<Obj_Popup>("cardpos_light_1").b_canEnableSprite);
        Back();
        Tap("Door_SecretClear");
        Assert.True(DoorOpen("Door_SecretClear"));

        Tap("Door_Room1");
        Host.Run(0.6f);
        Use("s2_machin_key");
        Tap("Door_Clear");
        Tap("Door_Clear");
        Tap("Door_Clear");

        Assert.NotNull(PlayerPrefs.GetString("Chapter_1_StageClearAni_2", null));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_3", null));
        AllCleared(6);
        Assert.Empty(Host.Errors);
    }
}
