using System.Linq;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage1Tests : StageTest
{
    [Fact]
    public void Stage_1_is_played_from_the_tv_to_the_exit_with_the_secret_card()
    {
        EnterStage(1);
        // The exit key's button waits in the closed wardrobe.
        Assert.False(Host.Click("s1_key3", "Find"));

        // The TV drawer's remote switches the TV on.
        Tap("tvdrawer_1");
        Pick("s1_remocon_2");
        Use("s1_remocon_2");
        Tap("Tv_Off");
        Assert.True(Find<Obj_Normal_repeat>("Tv_Off").b_canEnableSprite);

        // The wardrobe's number lock: a wrong number fails, 2475 opens the wardrobe.
        Tap("wardrobe_door_1");
        var wardrobe = Host.Find<S1_PuzzlePopup_1>();
        Click("S1_PuzzlePopup_1", "Use_Lock");
        Host.Run(0.6f);
        Assert.Equal("Fail", wardrobe.m_LockAni.lastTrigger);
        Assert.False(wardrobe.m_KeyLockObj.activeSelf);
        Press(wardrobe, "Touch_NumPad_", 2, 4, 7, 5);
        Click("S1_PuzzlePopup_1", "Use_Lock");
        Host.Run(1.6f);
        Assert.True(wardrobe.m_KeyLockObj.activeSelf);
        Assert.True(Find<Obj_Popup>("wardrobe_door_1").b_canEnableSprite);
        Back();

        // The frame: razor, powder, then the five fingerprinted buttons; it holds the bathroom key.
        Tap("drawer1_1");
        Pick("s1_razor");
        Tap("drawer2_1");
        Pick("s1_powder");
        Tap("mat1_1");
        Pick("s1_pendant1");
        Tap("frame_1");
        var frame = Host.Find<S1_PuzzlePopup_2>();
        Assert.False(Host.Click("S1_PuzzlePopup_2", "Get_Key"));
        Use("s1_razor");
        Click("S1_PuzzlePopup_2", "Use_Lazor");
        Click("frame_p_bg2");
        Assert.True(Active("frame_cut"));
        Use("s1_powder");
        Click("S1_PuzzlePopup_2", "Set_TouchButton_1");
        Assert.True(frame.m_ButtonFingerList.All(f => f.activeSelf));
        Click("S1_PuzzlePopup_2", "Open_Door");
        Assert.False(frame.m_OpenDoor.activeSelf);
        Buttons(frame, "Set_TouchButton_", 1, 3, 5, 6, 8);
        Click("S1_PuzzlePopup_2", "Open_Door");
        Assert.True(Active("frame_open") && Active("frame_key"));
        Pick("s1_key1", true);
        Assert.False(Active("frame_key"));
        Back();

        // The key opens the bathroom door: unlock, open, go through.
        Use("s1_key1");
        Tap("Door_Room1");
        Tap("Door_Room1");
        Tap("Door_Room1");
        Host.Run(0.6f);
        Assert.Equal(2, Room());

        // The faucet: the spanner frees its key, its water fills the can.
        Tap("mat2_1");
        Pick("s1_spanner_2");
        Pick("s1_sprinkling_1");
        Tap("faucet_1");
        Use("s1_spanner_2");
        Click("faucet_p_key2_1");
        Pick("s1_key2", true);
        Assert.Null(GameObject.Find("faucet_key2"));
        Use("s1_sprinkling_1");
        Pick("s1_sprinkling_2", true);
        Back();

        // The bathroom drawer is locked until its key is used.
        Tap("Room2_drawer_1");
        Assert.False(Active("s1_pendant2"));
        Use("s1_key2");
        Tap("Room2_drawer_1");
        Tap("Room2_drawer_1");
        Pick("s1_pendant2");
        Tap("toilet_1");
        Pick("s1_pendant3");

        // The bird pecks, eats the worm from the watered sand and leaves the secret card.
        Tap("bird_1");
        var bird = Host.Find<S1_Popup_1>();
        Damages(() => Click("Room1_Popup_1", "Select_Bird"));
        Use("s1_sprinkling_2");
        Click("Sand");
        Host.Run(3.1f);
        Pick("s1_worm", true);
        Assert.False(Active("EarthWorm"));
        Use("s1_worm");
        Click("Room1_Popup_1", "Select_Bird");
        Assert.True(bird.m_CardBox.enabled);
        Pick("c1_hidden_card", true);
        Assert.True(Common.Shared.m_IsGetSecretItem);
        Back();
        Tap("Door_Room2");
        Host.Run(0.6f);
        Assert.Equal(1, Room());

        // The wardrobe's inner lock takes the three pendants and gives the exit key.
        Tap("wardrobe_door_1");
        Click("S1_PuzzlePopup_1", "Use_KeyLock");
        Host.Run(0.6f);
        Assert.False(wardrobe.m_KeyLockOpen.activeSelf);
        foreach (var n in new[] { 1, 2, 3 })
        {
            Use("s1_pendant" + n);
            Click("pendant" + n);
        }
        Click("S1_PuzzlePopup_1", "Use_KeyLock");
        Assert.True(wardrobe.m_KeyLockOpen.activeSelf);
        Assert.False(Active("wardrobe_keylock"));
        Pick("s1_key3", true);
        Back();

        Use("s1_key3");
        Tap("Door_Clear");
        Tap("Door_Clear");
        Tap("Door_Clear");

        Assert.NotNull(PlayerPrefs.GetString("Chapter_1_StageClearAni_1", null));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_Stage_1_GetSecretItem", null));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_2", null));
        AllCleared(8);
        Assert.Empty(Host.Errors);
    }
}
