using System.Collections.Generic;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage15Tests : GameTest
{
    [Fact]
    public void The_power_plant_is_played_from_the_drawer_to_the_exit()
    {
        EnterStage(15);
        int life = InGame_HpController.GetInstance().Get_LifeCount();

        // Room 1: the drawer, toolbox and box; the spanner turns the slabs to the card; the
        // crank brings up the power box, whose card opens it on a live current.
        Tap("draw"); Tap("s5_battery_1"); Got();
        Tap("toolbox_1"); Tap("s5_spanner"); Got(); Tap("s5_shovel"); Got();
        Tap("box_1"); Tap("s5_lever"); Got();
        Tap("Popup_Slab");
        var slabs = Host.Find<S15_Popup_5>();
        Use("s5_spanner");
        for (int i = 0; i < 5; i++) slabs.Use_Slab_1();
        for (int i = 0; i < 3; i++) slabs.Use_Slab_2();
        slabs.Use_Slab_3();
        Assert.False(slabs.Get_IsSuccess());
        slabs.Use_Slab_3(); Back();
        Assert.True(Cleared(4));
        Tap("s5_card"); Got();

        Tap("Popup_Lever");
        var crank = Host.Find<S15_Popup_1>();
        Use("s5_lever"); crank.Set_Pendant();
        Crank(crank, crank.m_Handle.transform);
        Assert.True(Cleared(0));
        crank.Set_Button(); Back();
        Assert.True(Host.Object("Popup_Power_Box").activeSelf);

        Tap("Popup_Power_Box");
        var power = Host.Find<S15_Popup_3>();
        Use("s5_card"); power.Use_Card();
        Assert.True(Cleared(1));
        power.Select_Damage(); Host.Run(2.1f);
        power.Use_SwtichOn(); power.Set_Slot_2(); Got(); Back();
        Tap("Door_Room1"); Tap("Door_Room1"); Tap("Door_Room1"); Host.Run(0.5f);

        // Room 2: the tank burns a bare hand and fills the syringe, which makes the empty
        // battery a battery 2; the charger makes charged ones of both.
        Tap("c_batterry_box_1"); Tap("s5_c_battery"); Got();
        Tap("switchbox_1"); Tap("s5_syringe_1"); Got();
        Tap("Popup_Liquid");
        var tank = Host.Find<S15_Popup_7>();
        Assert.True(Host.Get<List<GameObject>>(tank, "m_Liquid_List")[2].activeSelf);
        tank.Get_Item(); Host.Run(2.1f);
        Use("s5_syringe_1"); tank.Get_Item(); Got(); Back();
        Assert.False(Host.Object("liquid_2").activeSelf);
        Combine("s5_battery_1", "s5_syringe_2");
        Assert.True(Cleared(5));
        Tap("Popup_Battery");
        var charger = Host.Find<S15_Popup_9>();
        Use("s5_c_battery"); charger.Use_C_Battery();
        Charge(charger); Charge(charger); Back();
        Assert.True(Cleared(6));
        Assert.Equal(life - 2, InGame_HpController.GetInstance().Get_LifeCount());

        // Room 1: three charged batteries in the power box, switched on, power the plant.
        Tap("Door_Room2_Prev"); Host.Run(0.5f);
        Tap("Popup_Power_Box");
        Use("s5_battery_3"); power.Set_Slot_1();
        Use("s5_battery_3"); power.Set_Slot_2();
        power.Use_SwtichOff(); Back();
        Assert.True(Cleared(7));
        Assert.True(Host.Object("powerbox_on").activeSelf);
        Tap("Door_Room1"); Host.Run(0.5f);

        // Room 2: the brazier's pins held open together lift its cover, the coal lights it, and
        // the powered machine's button ends in the furnace's battery.
        Tap("Popup_Brazier");
        var brazier = Host.Find<S15_Popup_8>();
        brazier.Use_Pin_2(); Host.Run(1.1f);
        brazier.Use_Pin_1(); brazier.Use_Pin_3(); brazier.Use_Pin_4(); brazier.Cover_Open();
        Assert.False(brazier.Get_IsSuccess());
        brazier.Use_Pin_2(); brazier.Cover_Open(); Back();
        Assert.True(Host.Object("brazier_open").activeSelf);
        Use("s5_shovel"); Tap("s5_coal"); Got();
        Tap("Popup_Brazier"); Use("s5_coal"); brazier.Use_Item(); Back();
        Assert.True(Cleared(3));
        Tap("Popup_Machine");
        var machine = Host.Find<S15_Popup_6>();
        Assert.True(Host.Get<GameObject>(machine, "m_Button_On").activeSelf);
        machine.Use_Button(); Back();
        Tap("s5_battery_2"); Got();
        Tap("Popup_Battery"); Charge(charger); Back();

        // The code panel: live while switched on; switched off it takes the battery; switched on
        // again a wrong code is wiped, the right one opens the door on.
        Tap("Popup_Input");
        var panel = Host.Find<S15_Popup_4>();
        Use("s5_battery_3"); panel.Use_Battery(); Host.Run(2.1f);
        Assert.Equal(life - 3, InGame_HpController.GetInstance().Get_LifeCount());
        panel.Use_SwtichOn(); panel.Use_Battery(); panel.Use_SwtichOff();
        for (int i = 0; i < 5; i++) panel.Set_Button_1();
        Host.Run(1.2f);
        Assert.False(panel.Get_IsSuccess());
        panel.Set_Button_5(); panel.Set_Button_2(); panel.Set_Button_7(); panel.Set_Button_8(); panel.Set_Button_4();
        Back();
        Assert.True(Cleared(2));
        Tap("Door_Room2"); Host.Run(0.5f);
        Assert.Equal(3, ChangeRoom.Shared.Get_RoomNum());

        Tap("Door_Room_Clear");
        Assert.False(Host.Object("exit_bars").activeSelf);
        Tap("Door_Room_Clear");
        Assert.True(Host.Object("exit_after").activeSelf);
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
        InGameManager.GetInstance().Show_Inventory(); Host.Run(0.1f);
        Inventory.Shared.Select_SecrectItem(2);
        Inventory.Shared.Click_UseButton(); Host.Run(Build.HideClip + 0.1f);
        Host.Find<S15_Popup_10>().Use_SecretKey_Battery(); Back();
        Tap("Door_SecretClear");

        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_9"));
        Assert.Equal("secret_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        Assert.Empty(Host.Errors);
    }

    // A battery 2 charged in the charger and the battery 3 taken out.
    static void Charge(S15_Popup_9 charger)
    {
        Use("s5_battery_2"); charger.Use_Battery_2();
        charger.Use_Button(); Host.Run(0.8f);
        charger.Use_Battery_2(); Got();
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

    // The handle held and dragged clockwise round its centre, two turns and a bit.
    static void Crank(Component popup, Transform handle)
    {
        var cam = Find<Camera>("Camera");
        System.Func<float, Vector3> at = deg => cam.WorldToScreenPoint(handle.position
            + new Vector3((float)System.Math.Sin(deg * System.Math.PI / 180), (float)System.Math.Cos(deg * System.Math.PI / 180), 0));
        var p = at(0);
        Host.Press(p.x, p.y);
        popup.SendMessage("Set_Press_Pendant_A");
        for (float deg = 10; deg <= 760; deg += 10) { p = at(deg); Host.Press(p.x, p.y); }
        popup.SendMessage("Set_Release_Pendant_A");
        Host.Release(p.x, p.y);
    }
}
