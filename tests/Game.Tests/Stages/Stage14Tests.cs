using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage14Tests : StageTest
{
    [Fact]
    public void The_tomb_is_played_from_the_hammer_to_the_exit()
    {
        EnterStage(14);
        int life = Life();

        // Room 2 first: the coffin's diamond; the laser of the glass case hurts; the scorpion's
        // slabs hurt while it stands on them.
        Tap("Door_Room1"); Tap("Door_Room1"); Tap("Door_Room1"); Host.Run(0.5f);
        Pick("coffin_1", "s4_diamond");
        Tap("Popup_Glass"); Host.Run(2.1f);
        Assert.Equal(0, AndroidButton_Manager.GetInstance().Get_StateCount());
        Tap("scorpion_top_1"); Tap("Popup_Scorpion");
        Click("s4_slab_2", "Find"); Host.Run(2.1f);
        Pick("s4_slab_2", true);
        Host.Run(2.3f);
        Pick("s4_slab_1", true); Back();
        Assert.Equal(life - 2, Life());
        Tap("Door_Room2_1"); Host.Run(0.5f);
        Assert.Equal(1, Room());

        // Room 1: hammer and glass, sand and bag, the reagent on the drawing.
        Pick("s4_hammer");
        Use("s4_hammer"); Tap("glass_1");
        Assert.True(Cleared(0));
        Pick("s4_extinguisher");
        Tap("sand_1");
        Assert.True(Cleared(1));
        Pick("s4_key_1");
        Use("s4_key_1"); Tap("bag_2"); Pick("bag_2", "s4_reagent");
        Tap("Popup_Drawing");
        Use("s4_reagent"); Click("S14_Popup_1", "Use_Item"); Back();
        Assert.True(Cleared(2));
        Assert.True(Active("drawing_code"));

        // The levers: the fire put out, the second lever placed, pulled and taken back, a pull
        // of the first with the wrong digits hurts, the right digits switch the laser off.
        Pick("s4_lever");
        Assert.True(Cleared(4));
        Use("s4_extinguisher"); Tap("Lever_Fire");
        Assert.True(Cleared(3));
        Pick("s4_slab_3");
        Tap("Popup_Lever_2");
        Use("s4_lever"); Click("S14_Popup_2", "Use_Item"); Click("S14_Popup_2", "Use_Item"); Click("S14_Popup_2", "Use_Item"); Got(); Back();
        Assert.True(Active("floor_open"));
        Assert.False(Active("lever2_pulled"));
        Tap("Popup_Lever");
        var lever = Host.Find<S14_Popup_3>();
        Click("S14_Popup_3", "Use_Lever"); Host.Run(2.1f);
        Assert.Equal(life - 3, Life());
        Assert.True(Host.Get<GameObject>(lever, "m_Lever_1").activeSelf);
        Back();
        foreach (var (button, taps) in new[] { ("FloorButton_1", 4), ("FloorButton_2", 3), ("FloorButton_3", 2), ("FloorButton_4", 8) })
            for (int i = 0; i < taps; i++) Tap(button);
        Tap("Popup_Lever"); Click("S14_Popup_3", "Use_Lever"); Back();
        Assert.True(Cleared(5));
        Assert.False(Active("Glass_Laser"));

        // Room 2: the glass case opened; its pillar taken out shuts the way back and opens on.
        Tap("Door_Room1"); Host.Run(0.5f);
        Tap("Popup_Glass");
        Use("s4_diamond"); Click("S14_Popup_4", "Use_Item");
        Use("s4_hammer"); Click("S14_Popup_4", "Use_Item");
        Assert.True(Cleared(6));
        Click("S14_Popup_4", "Use_Item"); Got(); Back();
        Assert.False(DoorOpen("Door_Room2_1"));
        Tap("Door_Room2_2"); Tap("Door_Room2_2"); Host.Run(0.5f);
        Assert.Equal(3, Room());

        // Room 3: the slab wall (a wrong order sets the slabs back), the pillars, the pyramid.
        Tap("Popup_Slab");
        var wall = Host.Find<S14_Popup_7>();
        Use("s4_slab_1"); Click("S14_Popup_7", "Set_Slab_2_9");
        Use("s4_slab_2"); Click("S14_Popup_7", "Set_Slab_2_4");
        Use("s4_slab_3"); Click("S14_Popup_7", "Set_Slab_2_5");
        var slabs = Host.Get<List<GameObject>>(wall, "m_Slab_On_List");
        Assert.True(slabs.All(b => b.activeSelf));
        Buttons(wall, "Set_SlabButton_", 1, 2, 3, 4, 5, 6, 7, 8, 9);
        Assert.True(slabs.All(b => b.activeSelf));
        Buttons(wall, "Set_SlabButton_", 9, 1, 7, 3, 8, 2, 6, 5, 4);
        Assert.True(Cleared(7));
        Pick("s4_pillar_2", true); Back();
        Assert.False(Active("slab_wall_9"));

        Tap("Popup_Pillar");
        Use("s4_pillar_1"); Click("S14_Popup_8", "Set_pillar_p_1");
        Use("s4_pillar_2"); Click("S14_Popup_8", "Set_pillar_p_2"); Back();
        Tap("Popup_Pyramid");
        var pad = Host.Find<S14_Popup_9>();
        Click("S14_Popup_9", "Set_SlabButton_1"); Click("S14_Popup_9", "SolutionCheck"); Host.Run(1.2f);
        Assert.False(pad.Get_IsSuccess());
        // A full try wrong at the fifth press, then only its first five presses, right: no pass.
        Buttons(pad, "Set_SlabButton_", 1, 2, 1, 3, 5, 3, 1, 5, 2, 4); Click("S14_Popup_9", "SolutionCheck"); Host.Run(1.2f);
        Buttons(pad, "Set_SlabButton_", 1, 2, 1, 3, 4); Click("S14_Popup_9", "SolutionCheck"); Host.Run(1.2f);
        Assert.False(pad.Get_IsSuccess());
        Buttons(pad, "Set_SlabButton_", 1, 2, 1, 3, 4, 3, 1, 5, 2, 4);
        Click("S14_Popup_9", "SolutionCheck"); Back();
        Assert.True(Cleared(8));
        Pick("s4_key_2");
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

        Use("c2_hidden_pendant", 1);
        Tap("Secret_Frame"); Tap("Door_SecretClear");

        Assert.Equal("False", DataManager.Shard.Load_Data("Chapter_2_StageClearAni_4"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_8"));
        Assert.Equal("secret_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        Assert.Empty(Host.Errors);
    }
}
