using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage15Tests : StageTest
{
    [Fact]
    public void The_power_plant_is_played_from_the_drawer_to_the_exit()
    {
        EnterStage(15);
        int life = Life();

        // Room 1: the drawer, toolbox and box; the spanner turns the slabs to the card; the
        // crank brings up the power box, whose card opens it on a live current.
        Pick("draw", "s5_battery_1");
        Pick("toolbox_1", "s5_spanner"); Pick("s5_shovel");
        Pick("box_1", "s5_lever");
        Tap("Popup_Slab");
        var slabs = Host.Find<S15_Popup_5>();
        Use("s5_spanner");
        Press(slabs, "Use_Slab_", 5, 3, 1);
        Assert.False(slabs.Get_IsSuccess());
        Click("S15_Popup_5", "Use_Slab_3"); Back();
        Assert.True(Cleared(4));
        Pick("s5_card");

        Tap("Popup_Lever");
        var crank = Host.Find<S15_Popup_1>();
        Use("s5_lever"); Click("S15_Popup_1", "Set_Pendant");
        Assert.False(Host.Click("S15_Popup_1", "Set_Button"));
        Crank(crank, crank.m_Handle.transform);
        Assert.True(Cleared(0));
        Click("S15_Popup_1", "Set_Button"); Back();
        Assert.True(Active("Popup_Power_Box"));

        Tap("Popup_Power_Box");
        Use("s5_card"); Click("S15_Popup_3", "Use_Card");
        Assert.True(Cleared(1));
        Click("S15_Popup_3", "Select_Damage"); Host.Run(2.1f);
        Click("S15_Popup_3", "Use_SwtichOn"); Click("S15_Popup_3", "Set_Slot_2"); Got(); Back();
        Tap("Door_Room1"); Tap("Door_Room1"); Tap("Door_Room1"); Host.Run(0.5f);

        // Room 2: the tank burns a bare hand and fills the syringe, which makes the empty
        // battery a battery 2; the charger makes charged ones of both.
        Pick("c_batterry_box_1", "s5_c_battery");
        Pick("switchbox_1", "s5_syringe_1");
        Tap("Popup_Liquid");
        var tank = Host.Find<S15_Popup_7>();
        Assert.True(Host.Get<List<GameObject>>(tank, "m_Liquid_List")[2].activeSelf);
        Click("S15_Popup_7", "Get_Item"); Host.Run(2.1f);
        Use("s5_syringe_1"); Click("S15_Popup_7", "Get_Item"); Got(); Back();
        Assert.False(Active("liquid_2"));
        Combine("s5_battery_1", "s5_syringe_2");
        Assert.True(Cleared(5));
        Tap("Popup_Battery");
        Use("s5_c_battery"); Click("S15_Popup_9", "Use_C_Battery");
        // A battery 2 used on the full bay takes out the one in it.
        Use("s5_battery_2"); Click("S15_Popup_9", "Use_Battery_2");
        Use("s5_battery_2"); Click("S15_Popup_9", "Use_Battery_2"); Got();
        Charge(); Charge(); Back();
        Assert.True(Cleared(6));
        Assert.Equal(life - 2, Life());

        // Room 1: three charged batteries in the power box, switched on, power the plant.
        Tap("Door_Room2_Prev"); Host.Run(0.5f);
        Tap("Popup_Power_Box");
        Use("s5_battery_3"); Click("S15_Popup_3", "Set_Slot_1");
        Use("s5_battery_3"); Click("S15_Popup_3", "Set_Slot_2");
        Click("S15_Popup_3", "Use_SwtichOff"); Back();
        Assert.True(Cleared(7));
        Assert.True(Active("powerbox_on"));
        Tap("Door_Room1"); Host.Run(0.5f);

        // Room 2: the brazier's pins held open together lift its cover, the coal lights it, and
        // the powered machine's button ends in the furnace's battery.
        Tap("Popup_Brazier");
        var brazier = Host.Find<S15_Popup_8>();
        Click("S15_Popup_8", "Use_Pin_2"); Host.Run(1.1f);
        Buttons(brazier, "Use_Pin_", 1, 3, 4); Click("S15_Popup_8", "Cover_Open");
        Assert.False(brazier.Get_IsSuccess());
        Click("S15_Popup_8", "Use_Pin_2"); Click("S15_Popup_8", "Cover_Open"); Back();
        Assert.True(Active("brazier_open"));
        Use("s5_shovel"); Pick("s5_coal");
        Tap("Popup_Brazier"); Use("s5_coal"); Click("S15_Popup_8", "Use_Item"); Back();
        Assert.True(Cleared(3));
        Tap("Popup_Machine");
        var machine = Host.Find<S15_Popup_6>();
        Assert.True(Host.Get<GameObject>(machine, "m_Button_On").activeSelf);
        Click("S15_Popup_6", "Use_Button"); Back();
        Pick("s5_battery_2");
        Tap("Popup_Battery"); Charge(); Back();

        // The code panel: live while switched on; switched off it takes the battery; switched on
        // again a wrong code is wiped, the right one opens the door on.
        Tap("Popup_Input");
        var panel = Host.Find<S15_Popup_4>();
        Use("s5_battery_3"); Click("S15_Popup_4", "Use_Battery"); Host.Run(2.1f);
        Assert.Equal(life - 3, Life());
        Click("S15_Popup_4", "Use_SwtichOn"); Click("S15_Popup_4", "Use_Battery"); Click("S15_Popup_4", "Use_SwtichOff");
        Press(panel, "Set_Button_", 5);
        Host.Run(1.2f);
        Assert.False(panel.Get_IsSuccess());
        Buttons(panel, "Set_Button_", 5, 2, 7, 8, 4);
        Back();
        Assert.True(Cleared(2));
        Tap("Door_Room2"); Host.Run(0.5f);
        Assert.Equal(3, Room());

        Tap("Door_Room_Clear");
        Assert.False(Active("exit_bars"));
        Tap("Door_Room_Clear");
        Assert.True(Active("exit_after"));
        Assert.Equal("False", DataManager.Shard.Load_Data("Chapter_2_StageClearAni_5"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_6"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_hidden_battery_of_stage_16_opens_the_secret_door_to_stage_19()
    {
        DataManager.Shard.Save_Data("Chapter_2_Stage_6_GetSecretItem", "True");
        EnterStage(15);

        Tap("Popup_Secrect");
        Use("c2_hidden_battery", 2);
        Click("S15_Popup_10", "Use_SecretKey_Battery"); Back();
        Tap("Door_SecretClear");

        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_9"));
        Assert.Equal("secret_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        Assert.Empty(Host.Errors);
    }

    // A battery 2 charged in the charger and the battery 3 taken out.
    static void Charge()
    {
        Use("s5_battery_2"); Click("S15_Popup_9", "Use_Battery_2");
        Click("S15_Popup_9", "Use_Button"); Host.Run(0.8f);
        Click("S15_Popup_9", "Use_Battery_2"); Got();
    }
}
