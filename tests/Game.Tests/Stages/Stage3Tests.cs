using System.Linq;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage3Tests : StageTest
{
    [Fact]
    public void Stage_3_is_played_through_the_hidden_room_to_the_cart_lever_clear()
    {
        PlayerPrefs.SetString("Chapter_1_Stage_5_GetSecretItem", "True");
        EnterStage(3);

        // The store room: the key opens the box with the spanner; the keypad opens the garage.
        Tap("cabinet1_1");
        Pick("s3_key1");
        Tap("box_1");
        Assert.False(Active("s3_spanner"));
        Use("s3_key1");
        Tap("box_1");
        Tap("box_1");
        Pick("s3_spanner");
        Tap("door1_lock");
        var keypad = Host.Find<S3_PuzzlePopup_1>();
        Buttons(keypad, "Touch_NumPad_", 1, 2);
        Click("S3_PuzzlePopup_1", "Touch_NumPad_Enter");
        Host.Run(1.8f);
        Assert.False(Common.Shared.m_isPopupAni);
        Buttons(keypad, "Touch_NumPad_", 4, 8, 8, 5);
        Click("S3_PuzzlePopup_1", "Touch_NumPad_Enter");
        Back();
        Tap("Door_Room1_1");
        Tap("Door_Room1_1");
        Host.Run(0.6f);
        Assert.Equal(2, Room());

        // The garage: the spanner takes the cover off the battery, the battery kills the fish.
        Use("s3_spanner");
        Tap("car_battery_cover");
        Assert.False(Find<SpriteRenderer>("car_battery_cover").enabled);
        Pick("s3_battery_2");
        Tap("Water");
        Assert.False(Host.Click("S3_Popup_4", "Get_Bottle"));
        Damages(() => Click("S3_Popup_4", "Set_Touch_Fish"));
        Use("s3_battery_2");
        Click("S3_Popup_4", "Set_Touch_Fish");
        Host.Run(1.7f);
        Assert.True(Active("Water_fish_dead"));
        Pick("s3_bottle", true);
        Assert.False(Active("Water_tap"));
        Back();

        // The bottle taken apart gives the cleaner; the clean car shows a key.
        Dismantle("s3_bottle");
        Use("s3_oilclean");
        Tap("car_rust");
        Pick("s3_key2");

        // The saw cuts while it runs; the car key is taken while it rests.
        Tap("SawToothedWheel");
        Host.Run(0.2f);
        Damages(() => Click("S3_PuzzlePopup_2", "Select_SawDamage"));
        var carkey = Find<Collider2D>("s3_carkey");
        for (int i = 0; i < 100 && !carkey.enabled; i++) Host.Run(0.05f);
        Pick("s3_carkey", true);
        Assert.False(Active("wheel_carkey"));
        Back();

        // The car: unlocked, opened, the bonnet released from inside, the gear under the bonnet.
        Use("s3_carkey");
        Tap("car_door_1");
        Tap("car_door_1");
        Tap("car_door_2");
        Click("S3_Popup_1", "Set_Open_Bonnet");
        Assert.True(Active("car_bonnet_2"));
        Assert.False(Find<SpriteRenderer>("car_bonnet_1").enabled);
        Back();
        Tap("car_bonnet_2");
        Pick("s3_gear");

        // The gear in the lever's works: the lever opens the door to the track; the gear comes back.
        Tap("Spine_Gear");
        Use("s3_gear");
        Click("S3_Popup_2", "Set_Gear");
        Back();
        Tap("lever_1");
        Host.Run(2.1f);
        Assert.True(DoorOpen("Door_Room2"));
        Tap("Spine_Gear");
        Pick("s3_gear", true);
        Back();
        Tap("Door_Room2");
        Host.Run(0.6f);
        Assert.Equal(3, Room());

        // The track: the second key's cabinet holds the cask, the oil hole fills it.
        Use("s3_key2");
        Tap("cabinet2_1");
        Tap("cabinet2_1");
        Pick("s3_cask_2");
        Tap("Oilhole");
        Use("s3_cask_2");
        Click("S3_Popup_3", "Set_OilCask");
        Assert.True(Active("oilhole_cask"));
        Click("S3_Popup_3", "Set_OilCask");
        Host.Run(3.1f);
        Assert.True(Active("oilhole_oil"));
        Pick("s3_cask_3", true);
        Assert.False(Active("oilhole_oil"));
        Back();

        // The cart's box: a button held for its time lights, a short hold does not; the god hand
        // lights the rest and the lid opens on the cart key.
        Use("s3_carkey");
        Tap("CarkeyOpen");
        var boxOpener = Host.FindAll<Obj_Popup>().Single(p => p.name == "box_1");
        Host.TapWorld(boxOpener.transform.position);
        Host.Run(0.1f);
        Click("S3_PuzzlePopup_3", "Button_3_Press");
        Host.Run(2.5f);
        Click("S3_PuzzlePopup_3", "Button_3_Release");
        Click("S3_PuzzlePopup_3", "Button_1_Press");
        Host.Run(1f);
        Click("S3_PuzzlePopup_3", "Button_1_Release");
        Assert.True(Active("SuccessLight_3"));
        Assert.False(Active("SuccessLight_1"));
        GodHand();
        Host.Run(1.7f);
        Assert.Equal(0, UserData.coin);
        Assert.True(Active("box_1_open") && Active("box_1_key"));
        Pick("s3_key3", true);
        Assert.False(Active("box_1_key"));
        Back();

        // The cart: cover, key, oil and the gear.
        Tap("Spine_Rail");
        Click("rail_p_cover");
        Use("s3_key3");
        Click("S3_Popup_5", "Set_Key");
        Click("rail_p_keyhole_1");
        Assert.True(Active("Rail_Set_Key"));
        Assert.False(Has("s3_key3"));
        Use("s3_cask_3");
        Click("S3_Popup_5", "Set_Oil");
        Host.Run(2.1f);
        Assert.True(Active("Rail_Oil_Full"));
        Use("s3_gear");
        Click("S3_Popup_5", "Set_Gear");
        Assert.True(Active("Rail_Set_Gear"));
        Back();

        // With the gear the cart goes to the hidden room: the secret lever, and the pendant of
        // stage 5 opens the secret door.
        Tap("Rail_Lever_1");
        Host.Run(2.6f);
        Assert.Equal(4, Room());
        Assert.False(Active("Rail_Set_Gear"));
        Tap("Secretbox_1");
        Pick("c1_hidden_lever");
        Assert.True(Common.Shared.m_IsGetSecretItem);
        Tap("SecretKey");
        Use("c1_hidden_pandent", 2);
        Click("S3_Popup_7", "Use_SecretKey");
        Assert.True(Active("secret_key"));
        Assert.True(DoorOpen("Door_SecretClear"));
        Back();
        Tap("Spine_Rail_2");
        Back();
        Tap("Rail_Lever_2");
        Host.Run(2.6f);
        Assert.Equal(3, Room());
        Assert.True(Active("Rail2_Set_Gear"));

        // Without the gear the cart's lever ends the stage.
        Tap("Rail_Lever_1");
        Host.Run(4f);

        Assert.NotNull(PlayerPrefs.GetString("Chapter_1_StageClearAni_3", null));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_4", null));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_Stage_3_GetSecretItem", null));
        Assert.Equal("stage_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        AllCleared(8);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_cart_lever_frees_input_when_the_key_and_gear_are_set_without_oil()
    {
        EnterStage(3);
        Host.Object("Rail_Set_Key").SetActive(true);
        Host.Object("Rail_Set_Gear").SetActive(true);

        Tap("Rail_Lever_1");
        Host.Run(1f);

        Assert.False(Common.Shared.m_isPopupAni);
        Assert.Equal(1, Room());
    }
}
