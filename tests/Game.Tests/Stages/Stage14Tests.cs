using System.Collections.Generic;
using System.Linq;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage14Tests : GameTest
{
    [Fact]
    public void The_tomb_is_played_from_the_hammer_to_the_exit()
    {
        EnterStage(14);
        int life = InGame_HpController.GetInstance().Get_LifeCount();

        // Room 2 first: the coffin's diamond; the laser of the glass case hurts; the scorpion's
        // slabs hurt while it stands on them.
        Tap("Door_Room1"); Tap("Door_Room1"); Tap("Door_Room1"); Host.Run(0.5f);
        Tap("coffin_1"); Tap("s4_diamond"); Got();
        Tap("Popup_Glass"); Host.Run(2.1f);
        Assert.Equal(0, AndroidButton_Manager.GetInstance().Get_StateCount());
        Tap("scorpion_top_1"); Tap("Popup_Scorpion");
        Click("s4_slab_2", "Find"); Host.Run(2.1f);
        Click("s4_slab_2", "Find"); Got();
        Host.Run(2.3f);
        Click("s4_slab_1", "Find"); Got(); Back();
        Assert.Equal(life - 2, InGame_HpController.GetInstance().Get_LifeCount());
        Tap("Door_Room2_1"); Host.Run(0.5f);
        Assert.Equal(1, ChangeRoom.Shared.Get_RoomNum());

        // Room 1: hammer and glass, sand and bag, the reagent on the drawing.
        Tap("s4_hammer"); Got();
        Use("s4_hammer"); Tap("glass_1");
        Assert.True(Cleared(0));
        Tap("s4_extinguisher"); Got();
        Tap("sand_1");
        Assert.True(Cleared(1));
        Tap("s4_key_1"); Got();
        Use("s4_key_1"); Tap("bag_2"); Tap("bag_2"); Tap("s4_reagent"); Got();
        Tap("Popup_Drawing");
        Use("s4_reagent"); Host.Find<S14_Popup_1>().Use_Item(); Back();
        Assert.True(Cleared(2));
        Assert.True(Host.Object("drawing_code").activeSelf);

        // The levers: the fire put out, the second lever placed, pulled and taken back, a pull
        // of the first with the wrong digits hurts, the right digits switch the laser off.
        Tap("s4_lever"); Got();
        Assert.True(Cleared(4));
        Use("s4_extinguisher"); Tap("Lever_Fire");
        Assert.True(Cleared(3));
        Tap("s4_slab_3"); Got();
        Tap("Popup_Lever_2");
        var lever2 = Host.Find<S14_Popup_2>();
        Use("s4_lever"); lever2.Use_Item(); lever2.Use_Item(); lever2.Use_Item(); Got(); Back();
        Assert.True(Host.Object("floor_open").activeSelf);
        Assert.False(Host.Object("lever2_pulled").activeSelf);
        Tap("Popup_Lever");
        var lever = Host.Find<S14_Popup_3>();
        lever.Use_Lever(); Host.Run(2.1f);
        Assert.Equal(life - 3, InGame_HpController.GetInstance().Get_LifeCount());
        Assert.True(Host.Get<GameObject>(lever, "m_Lever_1").activeSelf);
        Back();
        foreach (var (button, taps) in new[] { ("FloorButton_1", 4), ("FloorButton_2", 3), ("FloorButton_3", 2), ("FloorButton_4", 8) })
            for (int i = 0; i < taps; i++) Tap(button);
        Tap("Popup_Lever"); lever.Use_Lever(); Back();
        Assert.True(Cleared(5));
        Assert.False(Host.Object("Glass_Laser").activeSelf);

        // Room 2: the glass case opened; its pillar taken out shuts the way back and opens on.
        Tap("Door_Room1"); Host.Run(0.5f);
        Tap("Popup_Glass");
        var glassCase = Host.Find<S14_Popup_4>();
        Use("s4_diamond"); glassCase.Use_Item();
        Use("s4_hammer"); glassCase.Use_Item();
        Assert.True(Cleared(6));
        glassCase.Use_Item(); Got(); Back();
        Assert.False(Host.Object("Door_Room2_1").transform.GetChild(0).gameObject.activeSelf);
        Tap("Door_Room2_2"); Tap("Door_Room2_2"); Host.Run(0.5f);
        Assert.Equal(3, ChangeRoom.Shared.Get_RoomNum());

        // Room 3: the slab wall (a wrong order sets the slabs back), the pillars, the pyramid.
        Tap("Popup_Slab");
        var wall = Host.Find<S14_Popup_7>();
        Use("s4_slab_1"); wall.Set_Slab_2_9();
        Use("s4_slab_2"); wall.Set_Slab_2_4();
        Use("s4_slab_3"); wall.Set_Slab_2_5();
        var slabs = Host.Get<List<GameObject>>(wall, "m_Slab_On_List");
        Assert.True(slabs.All(b => b.activeSelf));
        foreach (var n in Enumerable.Range(1, 9)) wall.SendMessage("Set_SlabButton_" + n);
        Assert.True(slabs.All(b => b.activeSelf));
        foreach (var n in new[] { 9, 1, 7, 3, 8, 2, 6, 5, 4 }) wall.SendMessage("Set_SlabButton_" + n);
        Assert.True(Cleared(7));
        Click("s4_pillar_2", "Find"); wall.Get_Item(); Got(); Back();
        Assert.False(Host.Object("slab_wall_9").activeSelf);

        Tap("Popup_Pillar");
        var pillars = Host.Find<S14_Popup_8>();
        Use("s4_pillar_1"); pillars.Set_pillar_p_1();
        Use("s4_pillar_2"); pillars.Set_pillar_p_2(); Back();
        Tap("Popup_Pyramid");
        var pad = Host.Find<S14_Popup_9>();
        pad.Set_SlabButton_1(); pad.SolutionCheck(); Host.Run(1.2f);
        Assert.False(pad.Get_IsSuccess());
        foreach (var n in new[] { 1, 2, 1, 3, 4, 3, 1, 5, 2, 4 }) pad.SendMessage("Set_SlabButton_" + n);
        pad.SolutionCheck(); Back();
        Assert.True(Cleared(8));
        Tap("s4_key_2"); Got();
        Use("s4_key_2"); Tap("Door_Room_Clear");
        Assert.True(Cleared(9));
        Tap("Door_Room_Clear"); Tap("Door_Room_Clear");

        Assert.Equal("False", DataManager.Shard.Load_Data("Chapter_2_StageClearAni_4"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_5"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_secret_pendant_of_stage_13_opens_the_secret_door_to_stage_18()
    {
        DataManager.Shard.Save_Data("Chapter_2_Stage_3_GetSecretItem", "True");
        EnterStage(14);

        InGameManager.GetInstance().Show_Inventory(); Host.Run(0.1f);
        Inventory.Shared.Select_SecrectItem(1);
        Inventory.Shared.Click_UseButton(); Host.Run(Build.HideClip + 0.1f);
        Tap("Secret_Frame"); Tap("Door_SecretClear");

        Assert.Equal("False", DataManager.Shard.Load_Data("Chapter_2_StageClearAni_4"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_8"));
        Assert.Equal("secret_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        Assert.Empty(Host.Errors);
    }

    // An NGUI button's call on a popup's object, which must be shown.
    static void Click(string obj, string method) { Assert.True(Host.Click(obj, method), obj); }

    // The got-item popup closed as the player's tap on it closes it.
    static void Got()
    {
        UI_GetItem.GetInstance().Set_Get_ItemEnd();
        Host.Run(0.4f);
    }

    // An item taken in hand from the inventory.
    static void Use(string item)
    {
        InGameManager.GetInstance().Show_Inventory(); Host.Run(0.1f);
        Inventory.Shared.SelectItem(Inventory.Shared.m_SlotList.FindIndex(s => s.Get_ItemName() == item));
        Inventory.Shared.Click_UseButton(); Host.Run(Build.HideClip + 0.1f);
    }

    static void Combine(string a, string b)
    {
        InGameManager.GetInstance().Show_Inventory(); Host.Run(0.1f);
        Inventory.Shared.SelectItem(Inventory.Shared.m_SlotList.FindIndex(s => s.Get_ItemName() == a));
        Inventory.Shared.SelectItem(Inventory.Shared.m_SlotList.FindIndex(s => s.Get_ItemName() == b));
        Inventory.Shared.Click_CombineButton(); Host.Run(0.6f);
        Got(); Back();
    }

    static bool Cleared(int hint)
    {
        var hints = Host.Get<List<Hint>>(Hint_Controller.GetInstance(), "m_HintList");
        return Host.Get<bool>(hints[hint], "m_IsClear");
    }
}
