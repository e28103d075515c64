using System.Collections.Generic;
using System.Linq;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage1Tests : GameTest
{
    [Fact]
    public void Stage_1_is_played_from_the_tv_to_the_exit_with_the_secret_card()
    {
        EnterStage(1);

        // The TV drawer's remote switches the TV on.
        Tap("tvdrawer_1");
        Pick("s1_remocon_2");
        Use("s1_remocon_2");
        Tap("Tv_Off");
        Assert.True(Find<Obj_Normal_repeat>("Tv_Off").b_canEnableSprite);

        // The wardrobe's number lock: a wrong number fails, 2475 opens the wardrobe.
        Tap("wardrobe_door_1");
        var wardrobe = Host.Find<S1_PuzzlePopup_1>();
        wardrobe.Use_Lock();
        Host.Run(0.6f);
        Assert.Equal("Fail", wardrobe.m_LockAni.lastTrigger);
        Assert.False(wardrobe.m_KeyLockObj.activeSelf);
        Dial(wardrobe.Touch_NumPad_1, 2);
        Dial(wardrobe.Touch_NumPad_2, 4);
        Dial(wardrobe.Touch_NumPad_3, 7);
        Dial(wardrobe.Touch_NumPad_4, 5);
        wardrobe.Use_Lock();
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
        Use("s1_razor");
        frame.Use_Lazor();
        Click("frame_p_bg2");
        Assert.True(Host.Object("frame_cut").activeSelf);
        Use("s1_powder");
        frame.Set_TouchButton_1();
        Assert.True(frame.m_ButtonFingerList.All(f => f.activeSelf));
        frame.Open_Door();
        Assert.False(frame.m_OpenDoor.activeSelf);
        frame.Set_TouchButton_1();
        frame.Set_TouchButton_3();
        frame.Set_TouchButton_5();
        frame.Set_TouchButton_6();
        frame.Set_TouchButton_8();
        frame.Open_Door();
        Assert.True(Host.Object("frame_open").activeSelf && Host.Object("frame_key").activeSelf);
        Pick("s1_key1", true);
        frame.Get_Key();
        Assert.False(Host.Object("frame_key").activeSelf);
        Back();

        // The key opens the bathroom door: unlock, open, go through.
        Use("s1_key1");
        Tap("Door_Room1");
        Tap("Door_Room1");
        Tap("Door_Room1");
        Host.Run(0.6f);
        Assert.Equal(2, ChangeRoom.Shared.Get_RoomNum());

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
        Assert.False(Host.Object("s1_pendant2").activeSelf);
        Use("s1_key2");
        Tap("Room2_drawer_1");
        Tap("Room2_drawer_1");
        Pick("s1_pendant2");
        Tap("toilet_1");
        Pick("s1_pendant3");

        // The bird pecks, eats the worm from the watered sand and leaves the secret card.
        Tap("bird_1");
        var bird = Host.Find<S1_Popup_1>();
        int lives = InGame_HpController.GetInstance().Get_LifeCount();
        bird.Select_Bird();
        Host.Run(2.1f);
        Assert.Equal(lives - 1, InGame_HpController.GetInstance().Get_LifeCount());
        Use("s1_sprinkling_2");
        Click("Sand");
        Host.Run(3.1f);
        Pick("s1_worm", true);
        Assert.False(Host.Object("EarthWorm").activeSelf);
        Use("s1_worm");
        bird.Select_Bird();
        Assert.True(bird.m_CardBox.enabled);
        Pick("c1_hidden_card", true);
        Assert.True(Common.Shared.m_IsGetSecretItem);
        Back();
        Tap("Door_Room2");
        Host.Run(0.6f);
        Assert.Equal(1, ChangeRoom.Shared.Get_RoomNum());

        // The wardrobe's inner lock takes the three pendants and gives the exit key.
        Tap("wardrobe_door_1");
        wardrobe.Use_KeyLock();
        Host.Run(0.6f);
        Assert.False(wardrobe.m_KeyLockOpen.activeSelf);
        foreach (var n in new[] { 1, 2, 3 })
        {
            Use("s1_pendant" + n);
            Click("pendant" + n);
            if (n == 2) wardrobe.Set_Pandent2();
        }
        wardrobe.Use_KeyLock();
        Assert.True(wardrobe.m_KeyLockOpen.activeSelf);
        Assert.False(Host.Object("wardrobe_keylock").activeSelf);
        Pick("s1_key3", true);
        Back();

        Use("s1_key3");
        Tap("Door_Clear");
        Tap("Door_Clear");
        Tap("Door_Clear");

        Assert.NotNull(PlayerPrefs.GetString("Chapter_1_StageClearAni_1", null));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_Stage_1_GetSecretItem", null));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_2", null));
        Assert.All(Host.Get<List<Hint>>(Hint_Controller.GetInstance(), "m_HintList"), h => Assert.True(Host.Get<bool>(h, "m_IsClear")));
        Assert.Equal(8, Host.Get<List<Hint>>(Hint_Controller.GetInstance(), "m_HintList").Count);
        Assert.Empty(Host.Errors);
    }

    // An item taken: tapped in the room or clicked in a popup, then its get popup closed.
    static void Pick(string name, bool inPopup = false)
    {
        if (inPopup) Click(name);
        else Tap(name);
        Host.Click("UI_GetItem", "Set_Get_ItemEnd");
        Host.Run(0.5f);
    }

    // What a popup part's button calls.
    static void Click(string name)
    {
        Assert.True(Host.Click(name, "Find"));
        Host.Run(0.1f);
    }

    // An inventory item taken in hand with the Use button.
    static void Use(string item)
    {
        InGameManager.GetInstance().Show_Inventory();
        Host.Run(0.1f);
        var slots = Inventory.Shared.m_SlotList;
        Inventory.Shared.SelectItem(slots.FindIndex(slot => slot.Get_ItemName() == item));
        Inventory.Shared.Click_UseButton();
        Host.Run(0.5f);
        Assert.True(Inventory.Shared.IsUsingItem(item));
    }

    static void Dial(System.Action pad, int times)
    {
        for (int i = 0; i < times; i++) pad();
    }
}
