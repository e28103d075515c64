using StandIn;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class Stage11Tests : StageTest
{
    [Fact]
    public void Stage_11_the_fish_goes_through_the_bowls_to_the_cat_and_the_coin_opens_the_hidden_key_and_the_exit()
    {
        EnterStage(11);
        var cat = Find<SkeletonAnimation>("Spine_Cat");

        // The drawer shakes until the fork opens its hole; the frying net is inside.
        Pick("fridge_1_1", "s1_fork");
        Tap("Popup_Drawer");
        Click("S11_Popup_7", "Use_Handle");
        Assert.False(Active("Drawer_Open"));
        Host.Run(0.8f);
        Use("s1_fork"); Click("S11_Popup_7", "Use_Hole"); Click("S11_Popup_7", "Use_Handle");
        Pick("s1_friednet", true); Back();
        Pick("oven_1_1", "s1_whisk");

        // The cat refuses the raw fish and leaves it where it was.
        Pick("s1_fish_1");
        Assert.Equal("ani_1_1", cat.AnimationName);
        Use("s1_fish_1"); Tap("Cat");
        Assert.Equal("ani_1_2", cat.AnimationName);
        Pick("s1_fish_1");

        // First bowl: the fish in, the net takes it out.
        Tap("Spine_Bowl_1");
        Use("s1_fish_1"); Click("S11_Popup_3", "Use_Bowl");
        Assert.Equal("ani_1_2", Find<SkeletonAnimation>("Spine_Bowl_1").AnimationName);
        Use("s1_friednet"); Click("S11_Popup_3", "Use_Bowl"); Got();
        Assert.Equal("ani_1_1", Find<SkeletonAnimation>("Spine_Bowl_1").AnimationName);
        Back();

        // The hay: three pieces uncover the egg, three more the screws.
        Tap("Door_Room2"); Host.Run(0.5f);
        Tap("Popup_Hey");
        Assert.False(Host.Click("S11_Popup_2", "Get_EggItem"));
        for (int i = 0; i < 3; i++) Click("S11_Popup_2", "Touch_Hey");
        Assert.False(Active("hay_top"));
        Pick("s1_egg", true);
        Assert.False(Active("hay_egg"));
        for (int i = 0; i < 3; i++) Click("S11_Popup_2", "Touch_Hey");
        Assert.False(Active("hay_bottom"));
        Back();
        Tap("Door_Room1"); Host.Run(0.5f);

        // The mixing bowl: egg, whisk, fish in (not before), battered fish out; then the small bowl.
        Tap("Popup_bowl");
        Use("s1_fish_2"); Click("S11_Popup_5", "Use_Bowl");
        Assert.False(Active("bowl_1_fish"));
        Use("s1_egg"); Click("S11_Popup_5", "Use_Bowl");
        Assert.True(Active("bowl_1_egg"));
        Use("s1_whisk"); Click("S11_Popup_5", "Use_Bowl");
        Assert.True(Active("bowl_1_mixed"));
        Use("s1_fish_2"); Click("S11_Popup_5", "Use_Bowl");
        Assert.True(Active("bowl_1_fish"));
        Click("S11_Popup_5", "Use_Bowl"); Got();
        Assert.True(Active("bowl_1_empty"));
        Back();
        Tap("Popup_bowl_2_1");
        Use("s1_fish_3"); Click("S11_Popup_6", "Use_Bowl");
        Assert.True(Active("bowl_2_fish"));
        Click("S11_Popup_6", "Use_Bowl"); Got();
        Assert.False(Active("bowl_2_fish"));
        Back();

        // Second bowl: anything but the net hurts.
        Tap("Spine_Bowl_2");
        Use("s1_fish_4"); Click("S11_Popup_4", "Use_Bowl");
        Assert.Equal("ani_2_2", Find<SkeletonAnimation>("Spine_Bowl_2").AnimationName);
        Damages(() => Click("S11_Popup_4", "Use_Bowl"));
        Use("s1_friednet"); Click("S11_Popup_4", "Use_Bowl"); Got();
        Assert.Equal("ani_2_1", Find<SkeletonAnimation>("Spine_Bowl_2").AnimationName);
        Back();

        // The fried fish moves the cat off the key.
        Combine("s1_fish_5", "s1_friednet");
        Use("s1_fish_6"); Tap("Cat");
        Assert.Equal("ani_1_3", cat.AnimationName);
        Host.Run(3.7f);
        Pick("s1_key");
        Assert.Equal("ani_1_5", cat.AnimationName);

        // The counter safe takes the key and holds the coin; the other safe only opens and shuts.
        Tap("Door_Room2"); Host.Run(0.5f);
        Tap("Popup_Counter");
        Click("S11_Popup_8", "Use_Safe_1_1");
        Assert.False(Active("Safe_1_2"));
        Use("s1_key"); Click("S11_Popup_8", "Use_Safe_1_1"); Click("S11_Popup_8", "Use_Safe_1_1");
        Assert.True(Active("counter_safe_1_open"));
        Click("S11_Popup_8", "Use_Safe_1_1"); Got(); Click("S11_Popup_8", "Use_Safe_1_1");
        Assert.False(Active("counter_safe_1_open"));
        Click("S11_Popup_8", "Use_Safe_2_1");
        Assert.True(Active("counter_safe_2_open"));
        Click("S11_Popup_8", "Use_Safe_2_1");
        Assert.False(Active("counter_safe_2_open"));
        Back();

        // The coin undoes the hay board's four screws: the hidden key.
        Tap("Popup_Hey");
        Use("s1_coin");
        for (int i = 1; i <= 4; i++) Click("S11_Popup_2", "UnLock_Screw_" + i);
        Assert.True(Host.Object("Board").GetComponent<Collider2D>().enabled);
        Click("S11_Popup_2", "Open_Panel");
        Assert.False(Active("hay_board"));
        Pick("c2_hidden_key", true);
        Assert.False(Active("hay_hidden_key"));
        Assert.Equal("c2_hidden_key", Inventory.Shared.m_SecretSlotList[0].Get_ItemName());
        Back();

        // The exit stays locked until the keypad behind the coin-screwed cover takes 1983.
        Tap("Door_Room2_Clear");
        Assert.False(Active("Door_Room2_Clear_Open"));
        Tap("Popup_Clear");
        Assert.False(Host.Click("S11_Popup_9", "Set_CoverOpen"));
        Use("s1_coin"); Click("S11_Popup_9", "Set_Screw_1"); Click("S11_Popup_9", "Set_Screw_2");
        Assert.False(Active("clear_screws"));
        Click("S11_Popup_9", "Set_CoverOpen");
        Assert.False(Active("clear_cover"));
        foreach (var key in "1234") Click("S11_Popup_9", "Touch_NumPad_" + key);
        Click("S11_Popup_9", "Touch_NumPad_Enter");
        Assert.True(Active("ScreenError"));
        Host.Run(2f);
        foreach (var key in "1983") Click("S11_Popup_9", "Touch_NumPad_" + key);
        Click("S11_Popup_9", "Touch_NumPad_Enter");
        Assert.True(Active("ScreenOpen"));
        Back();
        Tap("Door_Room2_Clear"); Tap("Door_Room2_Clear");

        Assert.NotNull(DataManager.Shard.Load_Data("Chapter_2_StageClearAni_1"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_Stage_1_GetSecretItem"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_2"));
        AllCleared(7);
        Assert.Empty(Host.Errors);
    }
}
