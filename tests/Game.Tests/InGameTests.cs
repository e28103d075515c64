/*
 * Drives whole stages through the in-game scene as a player would: it taps stage objects, presses
 * inventory buttons and advances time with Host.Run. It then checks game state, PlayerPrefs keys,
 * played sounds and what reached the game services. Stages are entered through
 * GameTest.EnterStage, which splits a stage number into a chapter and a stage within it.
 * PlayerPrefs written in one entry carry over to the next within a test. It covers stage start,
 * taps and room changes, item pickup, use, combining and dismantling, damage and game over, first
 * clears and timeline camera targets.
 */
using System;
using COMMON;
using Com.LuisPedroFonseca.ProCamera2D;
using StandIn;
using UnityEngine;
using Xunit;

public class InGameTests : GameTest
{
    [Fact]
    public void A_stage_starts_with_its_prefabs_and_frees_touch_after_the_start_animation()
    {
        // EnterStage has already run 3 s past the start animation, so touch is expected to be
        // free.
        EnterStage(1);

        Assert.Equal("Scene_InGame", Host.ActiveScene);
        Assert.Equal(1, InGameManager.CurStage);
        Assert.NotNull(Host.Object("Stage_1(Clone)"));
        Assert.False(Common.Shared.m_isPopupAni);
        Assert.False(Host.Get<bool>(TouchController.GetInstance(), "m_isNoTouch"));
        Assert.Equal("stage_start_1", Host.Find<InGameManager>().m_InGameStart.AnimationName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_tap_finds_what_is_under_it_unless_a_popup_is_open_and_a_door_moves_the_camera()
    {
        EnterStage(1);
        // The door to room 2, opened as its key opens it.
        var door = Find<Obj_Door>("Door_Room1");
        door.Set_Open();

        // With the pause popup open, a tap on the open door leaves the room at 1, and Back closes
        // the popup.
        Host.Find<InGameManager>().Show_PausePopup();
        Tap("Door_Room1");
        Assert.Equal(1, ChangeRoom.Shared.Get_RoomNum());
        Back();

        // A drag is no tap.
        var at = Camera.main.WorldToScreenPoint(door.transform.position);
        // Press and release are 40 screen pixels apart over the door.
        Host.Press(at.x - 40, at.y);
        Host.Release(at.x, at.y);
        Assert.Equal(1, ChangeRoom.Shared.Get_RoomNum());

        Tap("Door_Room1");
        Assert.Equal(2, ChangeRoom.Shared.Get_RoomNum());
        // Touch is blocked while the camera moves to room 2. After 0.6 s the camera target and the
        // camera both stand at x 35, checked to 3 decimal places, and touch is free again.
        Assert.True(Host.Get<bool>(TouchController.GetInstance(), "m_isNoTouch"));
        Host.Run(0.6f);
        Assert.Equal(35f, Host.Object("CameraTarget").transform.position.x, 3);
        Assert.Equal(35f, Camera.main.transform.position.x, 3);
        Assert.False(Host.Get<bool>(TouchController.GetInstance(), "m_isNoTouch"));
        Assert.Contains("eSE_DoorMove", Host.Played);
    }

    [Fact]
    public void Items_picked_up_fill_slots_in_order_and_a_saved_secret_item_returns_next_time()
    {
        // Stage 20 is chapter 2, stage 10: (20 - 1) / 10 + 1 = 2 and (20 - 1) % 10 + 1 = 10, hence
        // the s10_ items.
        EnterStage(20);
        Assert.False(Host.Click("UI_GetItem", "Set_Get_ItemEnd")); // no found item shown: no close
        Tap("s10_knife");
        Assert.Equal("s10_knife", Inventory.Shared.m_SlotList[0].Get_ItemName());
        // The found item's display holds the popup flag, and its close is refused until 0.3 s have
        // passed. A 0.4 s run follows each close before the next tap.
        Assert.True(Common.Shared.m_isPopupAni);
        Assert.False(Host.Click("UI_GetItem", "Set_Get_ItemEnd"));
        Host.Run(0.3f);
        Assert.True(Host.Click("UI_GetItem", "Set_Get_ItemEnd"));
        Host.Run(0.4f);
        Tap("s10_can_2");
        Host.Run(0.3f);
        Assert.True(Host.Click("UI_GetItem", "Set_Get_ItemEnd"));
        Host.Run(0.4f);
        Assert.Equal("s10_can_2", Inventory.Shared.m_SlotList[1].Get_ItemName());
        Assert.True(Inventory.Shared.m_SlotList[2].Get_IsEmpty());

        // With the stage 1 secret item saved, stage 4 is expected to start with that card in the
        // first secret slot and the normal slots empty.
        PlayerPrefs.SetString("Chapter_1_Stage_1_GetSecretItem", "True");
        EnterStage(4);
        Assert.Equal("c1_hidden_card", Inventory.Shared.m_SecretSlotList[0].Get_ItemName());
        Assert.True(Inventory.Shared.m_SlotList[0].Get_IsEmpty());
    }

    [Fact]
    public void An_item_selected_and_used_opens_the_door_that_needs_it_and_is_used_up()
    {
        EnterStage(1);
        var door = Find<Obj_Door>("Door_Room1");
        Inventory.Shared.Add_Item("s1_fork");
        Inventory.Shared.Add_Item("s1_key1");

        // Without the key the door stays shut.
        Tap("Door_Room1");
        Assert.False(Host.Get<bool>(door, "m_isOpen"));

        Host.Find<InGameManager>().Show_Inventory();
        // One selected item offers Use and Dismantle, and a second selection adds Combine.
        Inventory.Shared.m_SlotList[1].Select_Item();
        Assert.True(Inventory.Shared.m_Button_Use.activeSelf);
        Assert.True(Inventory.Shared.m_Button_Dis.activeSelf);
        Inventory.Shared.m_SlotList[0].Select_Item();
        Assert.True(Inventory.Shared.m_Button_Com.activeSelf);
        // Two items that make nothing: the selection clears and both stay.
        Inventory.Shared.Click_CombineButton();
        Assert.Empty(Inventory.Shared.m_SelectItemList);
        Assert.Equal("s1_key1", Inventory.Shared.m_SlotList[1].Get_ItemName());

        Inventory.Shared.m_SlotList[1].Select_Item();
        // After 1 s the key is the item in hand and its use animation shows. The later tap opens
        // the door and uses the key up, emptying slot 1 while the fork keeps slot 0.
        Inventory.Shared.Click_UseButton();
        Host.Run(1f);
        Assert.True(Inventory.Shared.IsUsingItem("s1_key1"));
        Assert.True(Inventory.Shared.m_UseItemAni.activeSelf);

        Tap("Door_Room1");
        Assert.True(Host.Get<bool>(door, "m_isOpen"));
        Assert.False(Inventory.Shared.IsExistUsingItem());
        Assert.Equal("s1_fork", Inventory.Shared.m_SlotList[0].Get_ItemName());
        Assert.True(Inventory.Shared.m_SlotList[1].Get_IsEmpty());
    }

    [Fact]
    public void A_recipe_pair_combines_into_its_result_and_a_dismantled_item_gives_its_pieces()
    {
        EnterStage(8);
        // The pair given as key b, then key a, still finds the recipe's result.
        Assert.Equal("s8_key_ab", InGame_DataList.GetInstance().GetCombineData_resultItem("s8_key_b", "s8_key_a"));
        Inventory.Shared.Add_Item("s8_key_a");
        Inventory.Shared.Add_Item("s8_coin");
        // The slots now hold key a in 0, the coin in 1 and key b in 2. Key a is put in hand, then
        // slots 0 and 2 are combined.
        Inventory.Shared.Add_Item("s8_key_b");
        // The key in hand is combined too, and leaves nothing in hand (not the coin moved up).
        Host.Find<InGameManager>().Show_Inventory();
        Inventory.Shared.m_SlotList[0].Select_Item();
        Inventory.Shared.Click_UseButton();
        Host.Run(1f);
        Host.Find<InGameManager>().Show_Inventory();
        Inventory.Shared.m_SlotList[0].Select_Item();
        Inventory.Shared.m_SlotList[2].Select_Item();
        Inventory.Shared.Click_CombineButton();
        Host.Run(0.6f);
        Assert.False(Inventory.Shared.IsExistUsingItem());
        // The coin moves up to slot 0 and the result takes slot 1.
        Assert.Equal("s8_coin", Inventory.Shared.m_SlotList[0].Get_ItemName());
        Assert.Equal("s8_key_ab", Inventory.Shared.m_SlotList[1].Get_ItemName());
        Assert.True(Inventory.Shared.m_SlotList[2].Get_IsEmpty());

        EnterStage(4);
        Inventory.Shared.Add_Item("s4_wire_4");
        Inventory.Shared.Add_Item("s4_sword");
        // The sword in hand moves up a slot when the wire before it goes, and stays in hand.
        Host.Find<InGameManager>().Show_Inventory();
        // Slot 1 holds the sword, which is taken in hand, and slot 0 holds the wire that is
        // dismantled. The piece s4_driver_3 is then expected in slot 1, with the get-item display
        // playing ani_item_3.
        Inventory.Shared.m_SlotList[1].Select_Item();
        Inventory.Shared.Click_UseButton();
        Host.Run(1f);
        Host.Find<InGameManager>().Show_Inventory();
        Inventory.Shared.m_SlotList[0].Select_Item();
        Inventory.Shared.Click_DismantleButton();
        Host.Run(0.6f);
        Assert.True(Inventory.Shared.IsUsingItem("s4_sword"));
        Assert.Equal("s4_driver_3", Inventory.Shared.m_SlotList[1].Get_ItemName());
        Assert.Equal("ani_item_3", Host.Get<Spine.Unity.SkeletonAnimation>(Host.Find<UI_GetItem>(), "m_SpineGet").AnimationName);
    }

    [Fact]
    public void Damage_takes_lives_then_game_over_and_a_continue_with_stamina_restores_them()
    {
        EnterStage(1);
        bool handled = false;
        DamageController.GetInstance().Show_DamageType_1(0, () => handled = true);
        // Damage type 1 with 0 takes one life, 5 to 4. The callback runs between 1.9 s and 2.1 s
        // after the hit, once the damage state has ended.
        Assert.Equal(4, InGame_HpController.GetInstance().Get_LifeCount());
        Assert.True(DamageController.IsDamage);
        Host.Run(1.9f);
        Assert.False(handled);
        Host.Run(0.2f);
        Assert.True(handled);
        Assert.False(DamageController.IsDamage);
        // Assert.Equal goes through Vector3.Equals, which in the stub treats points closer than
        // 1e-5 as equal.
        Assert.Equal(new Vector3(0, 0.4f, 0), Host.Object("CameraTarget").transform.position);

        // The bird's popup open: its song stops under the game-over screen and sings again on a
        // continue.
        Func<bool> singing = () => SoundManager.GetInstance().m_SE_AudioSourceList.Exists(a => a.isPlaying && a.clip.name == "eSE_S1_Bird");
        Host.Find<S1_Popup_1>().Show_Popup();
        Assert.True(singing());
        // This hit takes the remaining 4 lives to 0. After 2.5 s the game-over screen shows,
        // achievements 5 and 6 count once and the game-over music plays.
        DamageController.GetInstance().Show_DamageType_1(5, null);
        Assert.Equal(0, InGame_HpController.GetInstance().Get_LifeCount());
        Host.Run(2.5f);
        var gameOver = InGame_GameOver.GetInstance();
        Assert.True(gameOver.gameObject.activeSelf);
        Assert.False(singing());
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_5_ClearCount_Cur"));
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_6_ClearCount_Cur"));
        Assert.Equal("BGM_GameOver", SoundManager.GetInstance().m_BGM_AudioSource.clip.name);

        UserData.stamina = 5;
        // 5 stamina is too little: the shop opens and nothing is taken.
        gameOver.Set_Continue();
        Assert.True(Host.Object("ShopPopup").activeSelf);
        Assert.Equal(5, UserData.stamina);
        Back();

        UserData.stamina = 30;
        // With 30 stamina a continue costs 10, leaving 20. 4.5 s later the screen has closed and
        // the 5 lives are back.
        gameOver.Set_Continue();
        Assert.Equal(20, UserData.stamina);
        Host.Run(4.5f);
        Assert.False(gameOver.gameObject.activeSelf);
        Assert.Equal(5, InGame_HpController.GetInstance().Get_LifeCount());
        Assert.False(Common.Shared.m_isPopupAni);
        Assert.True(singing());
    }

    [Fact]
    public void A_first_clear_saves_and_counts_and_the_secret_door_opens_the_secret_stage()
    {
        EnterStage(2);
        Common.Shared.m_IsGetSecretItem = true;
        // A clear through stage 2's secret door unlocks stage 6, index 5 of the zero-based stage
        // list, and leaves stage 3, index 2, closed.
        Clear("Door_SecretClear");

        Assert.Equal("False", PlayerPrefs.GetString("Chapter_1_StageClearAni_2"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_UnlockStage_6"));
        Assert.True(Common.Shared.m_StageDataList[5].m_IsOpen);
        Assert.False(Common.Shared.m_StageDataList[2].m_IsOpen);
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_1_ClearCount_Cur"));
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_10_ClearCount_Cur"));
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_14_ClearCount_Cur"));
        Assert.Equal("0", PlayerPrefs.GetString("Achivement_7_ClearCount_Cur"));
        // The clear animation starts at secret_clear_1 and reaches secret_clear_2 after 2.1 s. A
        // best score of 3000 is saved and reported.
        Assert.Equal("secret_clear_1", Host.Find<InGameManager>().m_InGameClear.AnimationName);
        Assert.Contains("Chapter1_Stage2_Clear", GameServices.Instance.Achievements);
        Assert.Equal("3000", PlayerPrefs.GetString("BestScore"));
        Assert.Equal(3000, GameServices.Instance.Scores["BestScore"]);
        Host.Run(2.1f);
        Assert.Equal("secret_clear_2", Host.Find<InGameManager>().m_InGameClear.AnimationName);

        // A stage with a secret item saves it once found.
        EnterStage(1);
        Common.Shared.m_IsGetSecretItem = true;
        // One hit is taken first, and the 2.1 s run lets the damage end before the clear.
        DamageController.GetInstance().Show_DamageType_1(0, null);
        Host.Run(2.1f);
        Clear("Door_Clear");
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_Stage_1_GetSecretItem"));
        Assert.True(Common.Shared.m_StageDataList[0].m_IsGetSecret);
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_7_ClearCount_Cur"));
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_8_ClearCount_Cur"));
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_14_ClearCount_Cur"));
        // The second first clear raises the saved and reported best score from 3000 to 6000.
        Assert.Equal("6000", PlayerPrefs.GetString("BestScore"));
        Assert.Equal(6000, GameServices.Instance.Scores["BestScore"]);

        Host.Find<InGameManager>().Set_MenuScene();
        Host.Step();
        Assert.Equal("Scene_StageSelect", Host.ActiveScene);

        // A stage cleared again sends no more score.
        EnterStage(1);
        Clear("Door_Clear");
        Assert.Equal(6000, GameServices.Instance.Scores["BestScore"]);
    }

    [Fact]
    public void A_timeline_clip_adds_its_camera_target_when_the_time_passes_its_start()
    {
        EnterStage(1);
        var target = Host.Object("TimelineTarget").transform;
        // EnterStage has already run 3 s and the target is not yet followed. It is added within
        // the next 3.1 s and gone again 2 s later.
        Assert.DoesNotContain(target, ProCamera2D.Instance.CameraTargets);
        Host.Run(3.1f);
        Assert.Contains(target, ProCamera2D.Instance.CameraTargets);
        Host.Run(2f);
        Assert.DoesNotContain(target, ProCamera2D.Instance.CameraTargets);
    }
}
