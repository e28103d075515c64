using System.Collections.Generic;
using System.Linq;
using StandIn;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class Stage12Tests : GameTest
{
    [Fact]
    public void Stage_12_the_three_balls_open_the_exit_and_the_hidden_key_shows_the_secret_door()
    {
        DataManager.Shard.Save_Data("Chapter_2_Stage_1_GetSecretItem", "True");
        EnterStage(12);

        // Room 1: the hammer, the worm pendant, the snake in the vase.
        Tap("box_lock"); Tap("s2_hammer"); Take();
        Tap("wormbox_1"); Tap("s2_puzzle_4worm"); Take();
        Tap("flowervase_1");
        Assert.False(Host.Object("s2_puzzle_2snake").activeSelf);
        Use("s2_hammer"); Tap("flowervase_1"); Tap("s2_puzzle_2snake"); Take();

        // The cabinet: both nails out, the cover opens on the hawk pendant and the rake.
        Tap("Popup_Cabinat");
        var cabinet = Find<S12_Popup_1>("S12_Popup_1");
        Use("s2_hammer"); cabinet.Use_Nail_1(); Take(); cabinet.Use_Nail_2(); Take();
        cabinet.CoverOpen();
        Assert.True(Host.Object("cabinet_open").activeSelf && !Host.Object("cabinet_closed").activeSelf);
        Host.Click("s2_puzzle_1hawke", "Find"); cabinet.Get_Item_1(); Take();
        Host.Click("s2_hark", "Find"); cabinet.Get_Item_2(); Take();
        Assert.False(Host.Object("cabinet_item_1").activeSelf || Host.Object("cabinet_item_2").activeSelf);
        Back();

        // Room 2: shears and candle; the ivy hides the quill, and the hidden key a secret door.
        Tap("Door_Room2"); Host.Run(0.5f);
        Tap("shears_1"); Tap("s2_shears"); Take();
        Tap("s2_candle"); Take();
        Tap("Popup_Terrace");
        var terrace = Find<S12_Popup_2>("S12_Popup_2");
        Use("s2_shears"); terrace.Use_Ivy();
        Assert.True(Host.Object("terrace_cut").activeSelf);
        Host.Click("s2_Quill_1", "Find"); terrace.Get_Item(); Take();
        Assert.True(Host.Object("terrace_taken").activeSelf);
        UseSecret("c2_hidden_key"); terrace.Use_Ivy();
        Assert.True(Host.Object("Key").activeSelf && Host.Object("terrace_key").activeSelf);
        Back();
        Tap("Door_SecretClear");
        Assert.True(Host.Object("Door_SecretClear_Open").activeSelf);

        // The quill dipped in the ink draws on the picture, which gives up the frog pendant.
        Use("s2_Quill_1"); Tap("s2_Quill_2"); Take();
        Tap("Popup_Ompicture");
        Use("s2_Quill_2"); Find<S12_Popup_4>("S12_Popup_4").Use_Quill();
        Back();
        Tap("s2_puzzle_3frog"); Take();

        // Three rakes of the hay bare the rug over the spike trap.
        Use("s2_hark");
        for (int i = 0; i < 3; i++) Tap("Hay");
        Assert.True(Host.Object("Popup_Spike").activeSelf);

        // The bucket: water drains while it is broken; nailed and hammered it fills.
        Tap("Popup_Bucket");
        var bucket = Find<S12_Popup_5>("S12_Popup_5");
        var water = Find<SkeletonAnimation>("Spine_Water");
        bucket.Use_Water();
        Assert.Equal("woff_ani", water.AnimationName);
        Host.Run(3.4f);
        Assert.Equal("w1_ani", water.AnimationName);
        Use("s2_nail"); bucket.Use_Nail_1();
        Use("s2_nail"); bucket.Use_Nail_2();
        Use("s2_hammer"); bucket.Use_Hammer();
        Assert.True(Host.Object("bucket_mended").activeSelf);
        bucket.Use_Water(); Host.Run(3.2f);
        Assert.True(Host.Object("bucket_full").activeSelf);
        Host.Click("s2_bucket", "Find"); bucket.Get_Bucket(); Take();
        Assert.False(Host.Object("bucket_full").activeSelf);
        Back();

        // The spike trap: the first touch lifts the rug; a bare hand is hurt, the bucket springs it.
        Tap("Popup_Spike");
        Assert.True(Host.Object("rug_lifted").activeSelf);
        Assert.False(Find<S12_Popup_7>("S12_Popup_7").gameObject.activeSelf);
        Tap("Popup_Spike");
        var trap = Find<S12_Popup_7>("S12_Popup_7");
        int life = InGame_HpController.GetInstance().Get_LifeCount();
        trap.Touch_Spike(); Host.Run(2.1f);
        Assert.Equal(life - 1, InGame_HpController.GetInstance().Get_LifeCount());
        Use("s2_bucket"); trap.Touch_Spike();
        Assert.True(Host.Object("spike_down").activeSelf);
        Host.Run(2.5f);
        trap.Touch_Spike(); Take();
        Back();

        // The fish bones: a wrong setting only shakes the tail; heights 1, 4, 0, 3, 0 open it.
        Tap("Popup_Fish");
        var bones = Find<S12_Popup_6>("S12_Popup_6");
        bones.Touch_Tail(); Host.Run(0.8f);
        Assert.False(Host.Object("Head_2").activeSelf);
        foreach (var (bone, presses) in new[] { (1, 5), (2, 2), (3, 6), (4, 1), (5, 6) })
            for (int i = 0; i < presses; i++) Host.Click("S12_Popup_6", "Touch_Bone_" + bone);
        bones.Touch_Tail(); Host.Run(0.8f);
        Assert.True(Host.Object("fish_bones_open").activeSelf);
        Host.Click("s2_blueball", "Find"); bones.Get_BlueBall(); Take();
        Assert.True(Host.Object("fish_bones_empty").activeSelf);
        Back();

        // Room 1: the mirror breaks on the pendant slots; a pendant set wrongly comes back, and in
        // the order hawk, snake, frog, worm the lever opens it on the yellow ball.
        Tap("Door_Room1"); Host.Run(0.5f);
        Tap("Popup_Mirror");
        var mirror = Find<S12_Popup_3>("S12_Popup_3");
        Use("s2_hammer"); mirror.Set_Mirror();
        Assert.True(Host.Object("mirror_broken").activeSelf);
        Use("s2_puzzle_4worm"); mirror.Set_Slot_1();
        mirror.Set_Slot_1(); Take();
        int slot = 1;
        foreach (var pendant in new[] { "s2_puzzle_1hawke", "s2_puzzle_2snake", "s2_puzzle_3frog", "s2_puzzle_4worm" })
        {
            Use(pendant); Host.Click("S12_Popup_3", "Set_Slot_" + slot++);
        }
        mirror.Lever_1_Press();
        var cam = Find<Camera>("Camera");
        var end = cam.WorldToScreenPoint(Host.Object("LeverMaxX").transform.position + Vector3.right);
        Host.Press(end.x, end.y); Host.Release(end.x, end.y);
        mirror.Lever_1_Release();
        Assert.True(mirror.Get_IsSuccess());
        Assert.True(Host.Object("mirror_open").activeSelf);
        Back();
        Tap("s2_yellowball"); Take();

        // The candle, and the three balls in the exit.
        Use("s2_candle"); Tap("Candlestick");
        Assert.True(Host.Object("Candle_Lit").activeSelf);
        foreach (var ball in new[] { "s2_redball", "s2_blueball", "s2_yellowball" }) { Use(ball); Tap("Door_Room1_Clear"); }
        Assert.True(Host.Object("Ball_Red").activeSelf && Host.Object("Ball_Blue").activeSelf && Host.Object("Ball_Yellow").activeSelf);
        Tap("Door_Room1_Clear"); Tap("Door_Room1_Clear");

        Assert.NotNull(DataManager.Shard.Load_Data("Chapter_2_StageClearAni_2"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_3"));
        var hints = Host.Get<List<Hint>>(Hint_Controller.GetInstance(), "m_HintList");
        Assert.Equal(10, hints.Count);
        Assert.All(hints, h => Assert.True(Host.Get<bool>(h, "m_IsClear")));
        Assert.Empty(Host.Errors);
    }

    // The item shown on pick-up is put away.
    static void Take()
    {
        Host.Click("UI_GetItem", "Set_Get_ItemEnd");
        Host.Run(0.5f);
    }

    static void Use(string item)
    {
        InGameManager.GetInstance().Show_Inventory();
        Host.Run(0.1f);
        Inventory.Shared.m_SlotList.First(x => x.Get_ItemName() == item).Select_Item();
        Inventory.Shared.Click_UseButton();
        Host.Run(0.5f);
    }

    static void UseSecret(string item)
    {
        InGameManager.GetInstance().Show_Inventory();
        Host.Run(0.1f);
        Inventory.Shared.m_SecretSlotList.First(x => x.Get_ItemName() == item).Select_Item();
        Inventory.Shared.Click_UseButton();
        Host.Run(0.5f);
    }
}
