using StandIn;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class Stage12Tests : StageTest
{
    [Fact]
    public void Stage_12_the_three_balls_open_the_exit_and_the_hidden_key_shows_the_secret_door()
    {
        DataManager.Shard.Save_Data("Chapter_2_Stage_1_GetSecretItem", "True");
        EnterStage(12);

        // Room 1: the hammer, the worm pendant, the snake in the vase.
        Pick("box_lock", "s2_hammer");
        Pick("wormbox_1", "s2_puzzle_4worm");
        Tap("flowervase_1");
        Assert.False(Active("s2_puzzle_2snake"));
        Use("s2_hammer"); Pick("flowervase_1", "s2_puzzle_2snake");

        // The cabinet: both nails out, the cover opens on the hawk pendant and the rake.
        Tap("Popup_Cabinat");
        Use("s2_hammer"); Click("S12_Popup_1", "Use_Nail_1"); Got(); Click("S12_Popup_1", "Use_Nail_2"); Got();
        Click("S12_Popup_1", "CoverOpen");
        Assert.True(Active("cabinet_open") && !Active("cabinet_closed"));
        Pick("s2_puzzle_1hawke", true);
        Pick("s2_hark", true);
        Assert.False(Active("cabinet_item_1") || Active("cabinet_item_2"));
        Back();

        // Room 2: shears and candle; the ivy hides the quill, and the hidden key a secret door.
        Tap("Door_Room2"); Host.Run(0.5f);
        Pick("shears_1", "s2_shears");
        Pick("s2_candle");
        Tap("Popup_Terrace");
        Use("s2_shears"); Click("S12_Popup_2", "Use_Ivy");
        Assert.True(Active("terrace_cut"));
        Pick("s2_Quill_1", true);
        Assert.True(Active("terrace_taken"));
        Use("c2_hidden_key", 0); Click("S12_Popup_2", "Use_Ivy");
        Assert.True(Active("Key") && Active("terrace_key"));
        Back();
        Tap("Door_SecretClear");
        Assert.True(DoorOpen("Door_SecretClear"));

        // The quill dipped in the ink draws on the picture, which gives up the frog pendant.
        Use("s2_Quill_1"); Pick("s2_Quill_2");
        Tap("Popup_Ompicture");
        Use("s2_Quill_2"); Click("S12_Popup_4", "Use_Quill");
        Back();
        Pick("s2_puzzle_3frog");

        // Three rakes of the hay bare the rug over the spike trap.
        Use("s2_hark");
        for (int i = 0; i < 3; i++) Tap("Hay");
        Assert.True(Active("Popup_Spike"));

        // The bucket: water drains while it is broken; nailed and hammered it fills.
        Tap("Popup_Bucket");
        var water = Find<SkeletonAnimation>("Spine_Water");
        Click("S12_Popup_5", "Use_Water");
        Assert.Equal("woff_ani", water.AnimationName);
        Host.Run(3.4f);
        Assert.Equal("w1_ani", water.AnimationName);
        Use("s2_nail"); Click("S12_Popup_5", "Use_Nail_1");
        Use("s2_nail"); Click("S12_Popup_5", "Use_Nail_2");
        Use("s2_hammer"); Click("S12_Popup_5", "Use_Hammer");
        Assert.True(Active("bucket_mended"));
        Click("S12_Popup_5", "Use_Water"); Host.Run(3.2f);
        Assert.True(Active("bucket_full"));
        Pick("s2_bucket", true);
        Assert.False(Active("bucket_full"));
        Back();

        // The spike trap: the first touch lifts the rug; a bare hand is hurt, the bucket springs it.
        Tap("Popup_Spike");
        Assert.True(Active("rug_lifted"));
        Assert.False(Find<S12_Popup_7>("S12_Popup_7").gameObject.activeSelf);
        Tap("Popup_Spike");
        Damages(() => Click("S12_Popup_7", "Touch_Spike"));
        Use("s2_bucket"); Click("S12_Popup_7", "Touch_Spike");
        Assert.True(Active("spike_down"));
        Host.Run(2.5f);
        Click("S12_Popup_7", "Touch_Spike"); Got();
        Back();

        // The fish bones: a wrong setting only shakes the tail; heights 1, 4, 0, 3, 0 open it.
        Tap("Popup_Fish");
        Click("S12_Popup_6", "Touch_Tail"); Host.Run(0.8f);
        Assert.False(Active("Head_2"));
        foreach (var (bone, presses) in new[] { (1, 5), (2, 2), (3, 6), (4, 1), (5, 6) })
            for (int i = 0; i < presses; i++) Click("S12_Popup_6", "Touch_Bone_" + bone);
        Click("S12_Popup_6", "Touch_Tail"); Host.Run(0.4f);
        // A second tap while the tail slides is ignored.
        Click("S12_Popup_6", "Touch_Tail"); Host.Run(0.4f);
        Assert.True(Active("fish_bones_open"));
        Assert.False(Host.Click("S12_Popup_6", "Touch_Tail"));
        Pick("s2_blueball", true);
        Assert.True(Active("fish_bones_empty"));
        Assert.False(Active("fish_bones_open"));
        Back();

        // Room 1: the mirror breaks on the pendant slots; a pendant set wrongly comes back, and in
        // the order hawk, snake, frog, worm the lever opens it on the yellow ball.
        Tap("Door_Room1"); Host.Run(0.5f);
        Tap("Popup_Mirror");
        var mirror = Find<S12_Popup_3>("S12_Popup_3");
        Use("s2_hammer"); Click("S12_Popup_3", "Set_Mirror");
        Assert.True(Active("mirror_broken"));
        Use("s2_puzzle_4worm"); Click("S12_Popup_3", "Set_Slot_1");
        Click("S12_Popup_3", "Set_Slot_1"); Got();
        int slot = 1;
        foreach (var pendant in new[] { "s2_puzzle_1hawke", "s2_puzzle_2snake", "s2_puzzle_3frog", "s2_puzzle_4worm" })
        {
            Use(pendant); Click("S12_Popup_3", "Set_Slot_" + slot++);
        }
        Drag(mirror, "Lever_1", Host.Object("Lever").transform, Host.Object("LeverMaxX").transform, new Vector3(10, 0, 0));
        Assert.True(mirror.Get_IsSuccess());
        Assert.True(Active("mirror_open"));
        Back();
        Pick("s2_yellowball");

        // The candle, and the three balls in the exit.
        Use("s2_candle"); Tap("Candlestick");
        Assert.True(Active("Candle_Lit"));
        foreach (var ball in new[] { "s2_redball", "s2_blueball", "s2_yellowball" }) { Use(ball); Tap("Door_Room1_Clear"); }
        Assert.True(Active("Ball_Red") && Active("Ball_Blue") && Active("Ball_Yellow"));
        Tap("Door_Room1_Clear"); Tap("Door_Room1_Clear");

        Assert.NotNull(DataManager.Shard.Load_Data("Chapter_2_StageClearAni_2"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_3"));
        AllCleared(10);
        Assert.Empty(Host.Errors);
    }
}
