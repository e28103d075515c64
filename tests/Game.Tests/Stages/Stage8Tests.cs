using StandIn;
using UnityEngine;
using Xunit;

public class Stage8Tests : StageTest
{
    [Fact]
    public void Stage_8_is_played_to_its_doors_and_left_by_the_secret_one()
    {
        PlayerPrefs.SetString("Chapter_1_Stage_9_GetSecretItem", "True");
        EnterStage(8);
        Pick("cabinet_1", "s8_tape");
        Pick("draw_1", "s8_key_a");

        // The frames set as 1 2 2 1 show the brush behind the picture.
        Tap("PopupFrame");
        var frames = Find<S8_Popup_1>("S8_Popup_1");
        Buttons(frames, "Set_Frame_", 1, 2, 2, 3, 3);
        Assert.False(frames.Get_IsSuccess());
        Click("S8_Popup_1", "Set_Frame_4");
        Assert.True(frames.Get_IsSuccess());
        Assert.False(Active("frame_picture"));
        Back();
        Pick("s8_brush_1");

        // The glass: the brush shows the print, the tape lifts it; the print opens the first door.
        Tap("PopupTape");
        Assert.False(Host.Click("S8_Popup_2", "Get_Tape"));
        Use("s8_brush_1");
        Click("S8_Popup_2", "Set_Finger");
        Assert.True(Active("Finger_2"));
        Use("s8_tape");
        Pick("s8_tape_1", true);
        Assert.False(Has("s8_tape"));
        Assert.False(Active("font_db_8_28_tape_1"));
        Back();
        Tap("PopupFingerDoor");
        Use("s8_tape_1");
        Click("S8_Popup_3", "Use_Key");
        Assert.True(Cleared(0));
        Assert.True(Active("FingerButton"));
        Back();
        Tap("Door_Room1");
        Tap("Door_Room1");
        Host.Run(0.5f);
        Assert.Equal(2, Room());

        // Room 2: the laser and the hot lever burn; cooled and pulled, the lever frees the safes.
        Pick("wastebasket_1", "s8_coolant");
        Tap("Laser");
        Assert.Equal(4, Life());
        Host.Run(2.1f);
        Tap("Lever");
        Assert.Equal(3, Life());
        Host.Run(2.1f);
        Use("s8_coolant");
        Tap("Lever");
        Assert.True(Cleared(1));
        Tap("Lever");
        Assert.False(Active("Laser"));
        Assert.True(Active("lever_down"));

        Use("s8_key_a");
        Tap("safe_a_1");
        Pick("safe_a_1", "s8_key_b");
        Use("s8_key_b");
        Tap("safe_b_1");
        Pick("safe_b_1", "s8_drill_1");

        // The two keys combined open the double safe.
        Combine("s8_key_a", "s8_key_b");
        Assert.True(Has("s8_key_ab"));
        Assert.False(Has("s8_key_a") || Has("s8_key_b"));
        Use("s8_key_ab");
        Tap("safe_ab_1");
        Assert.True(Cleared(3));
        Pick("safe_ab_1", "s8_door_key");

        Pick("Room2_draw_1", "s8_drill_2");
        Use("s8_drill_2");
        Tap("safe_3");
        Assert.True(Cleared(2));
        Pick("safe_3", "s8_lever");

        // The block lock, solved by the god hand, opens the door to room 3.
        Tap("PopupDoor_2");
        GodHand();
        Assert.True(Find<S8_Popup_4>("S8_Popup_4").Get_IsSuccess());
        Assert.False(Host.Click("S8_Popup_4", "Set_Block_1_Up"));
        Back();
        Tap("Door_Room2");
        Tap("Door_Room2");
        Host.Run(0.5f);
        Assert.Equal(3, Room());

        // Room 3: the gear safe takes the drill before the endoscope, a wrong setting shakes it.
        Pick("safe_1_1", "s8_endoscdpe");
        Tap("safedoor_1");
        var gears = Find<S8_Popup_5>("S8_Popup_5");
        Assert.False(Host.Click("S8_Popup_5", "Use_Button_Check"));
        Use("s8_endoscdpe");
        Click("S8_Popup_5", "Use_Item");
        Assert.False(Active("EndoscopeBG"));
        Use("s8_drill_1");
        Click("S8_Popup_5", "Use_Item");
        Use("s8_endoscdpe");
        Click("S8_Popup_5", "Use_Item");
        Assert.True(Active("EndoscopeBG"));
        Click("S8_Popup_5", "Use_Button_Check");
        Assert.True(COMMON.Common.Shared.m_isPopupAni);
        Host.Run(1.2f);
        Press(gears, "Use_Button_", 1, 4, 6, 7);
        Click("S8_Popup_5", "Use_Button_Check");
        Assert.True(Cleared(4));
        Back();
        Tap("safedoor_1");
        Assert.True(Active("Door_SecretClear"));

        // The lever in its slot lifts the shutter of the clear door, which the door key opens.
        Use("s8_lever");
        Tap("LeverObj");
        Tap("Room3_lever_1");
        Assert.False(Active("shutter"));
        Use("s8_door_key");
        Tap("Door_Clear");
        Tap("Door_Clear");
        Assert.True(DoorOpen("Door_Clear"));

        // The hidden key of stage 9 opens the secret door: a secret clear opens stage 10.
        Use("c1_hidden_key", 3);
        for (int i = 0; i < 3; i++) Tap("Door_SecretClear");

        Assert.True(PlayerPrefs.HasKey("Chapter_1_StageClearAni_8"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_10", null));
        Assert.Equal("secret_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        Assert.Empty(Host.Errors);
    }
}
