// Stage 15 (chapter 2, stage 5): the power plant. Room 1 holds the drawer, the toolbox and the box,
// the spanner slabs that give the card, the crank that brings up the power box, and the hidden
// battery's panel with the secret door; room 2 the battery box, the switch box, the liquid tank,
// the charger, the brazier, the machine and the code panel that opens the way on; room 3 the exit.
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage15(Stage s)
    {

        // ---------- room 1 ----------
        s.Holder<Obj_Normal_repeat>("draw", 1, -11, -4, s.Item("s5_battery_1", 1, -11, -1.5f, true));
        s.Holder<Obj_Normal_repeat>("toolbox_1", 1, -7, -4, s.Item("s5_spanner", 1, -8, -1.5f, true), s.Item("s5_shovel", 1, -6, -1.5f, true));
        s.Holder<Obj_Normal_repeat>("box_1", 1, -3, -4, s.Item("s5_lever", 1, -3, -1.5f, true));

        // Three slabs turned by the spanner to 5, 3 and 2 eighths give the card.
        var slabs = s.Popup<S15_Popup_5>("Popup_Slab", 1, -7, 4, 2, 2);
        for (int i = 1; i <= 3; i++) Set(slabs, "m_Slab_" + i, Button("Slab_" + i, slabs.transform, slabs, "Use_Slab_" + i).transform);
        s.Opener().Affects(s.Item("s5_card", 1, -7, 1.5f, true).gameObject);

        // The power box, brought up by the crank: the card opens it; with its switch off the
        // batteries can be moved, and switched on with three charged ones it powers the plant.
        var power = s.Popup<S15_Popup_3>("Popup_Power_Box", 1, 1, 0, 2, 2);
        var powerOpener = s.Opener();
        powerOpener.gameObject.SetActive(false);
        Set(power, "m_CardLight", Obj("CardLight", power.transform, false));
        Set(power, "m_Cover", Button("Cover", power.transform, power, "Use_Card"));
        Set(power, "m_SpineLightning", Skeleton("Spine_Lightning", power.transform, false).gameObject);
        Set(power, "m_SwitchOn", Button("SwitchOn", power.transform, power, "Use_SwtichOn"));
        Set(power, "m_SwitchOff", Button("SwitchOff", power.transform, power, "Use_SwtichOff", false));
        var danger = Collider(Button("Damage", power.transform, power, "Select_Damage"), 100, 100).Disabled();
        Set(power, "m_Damage_Collider", danger);
        Set(power, "m_Battery_Sprite_List", Sprites("Battery", 3));
        var slots = List(3, i => Button("Slot_" + (i + 1), power.transform, power, "Set_Slot_" + (i + 1)));
        Set(power, "m_BatterySlot_Collider_List", slots.ConvertAll(g => Collider(g, 100, 100).Disabled()));
        Set(power, "m_Battery_UI2DSprite_List", slots.ConvertAll(g => Script<UI2DSprite>("Battery", g.transform, false)));
        var powerOn = Obj("powerbox_on", powerOpener.transform, false);
        powerOpener.Affects(
            Obj("powerbox_cover", powerOpener.transform, true), Obj("powerbox_open", powerOpener.transform, false),
            Obj("powerbox_slot_1", powerOpener.transform, false), Obj("powerbox_slot_2", powerOpener.transform, true),
            Obj("powerbox_off", powerOpener.transform, true), powerOn);

        var crank = s.Popup<S15_Popup_1>("Popup_Lever", 1, 1, 4, 2, 2);
        var crankOpener = s.Opener();
        // The popup takes the lever while its collider is on; the handle is then held and turned.
        Collider(crank.gameObject, 200, 200);
        crank.Calls(crank, "Set_Pendant");
        crank.m_Handle = Obj("Handle", crank.transform, false);
        crank.m_Handle.Holds(crank, "Set_Press_Pendant_A", "Set_Release_Pendant_A");
        crank.m_OnButton = Button("OnButton", crank.transform, crank, "Set_Button", false);
        crankOpener.Affects(
            Obj("lever_fitted", crankOpener.transform, false), Obj("lever_light", crankOpener.transform, true), powerOpener.gameObject);

        // The panel that takes chapter 2's hidden battery and opens the secret door.
        var secretDoor = s.Door("Door_SecretClear", 1, 6, -4, "SecretClear", 1, true);
        var secret = s.Popup<S15_Popup_10>("Popup_Secrect", 1, 6, 4, 2, 2);
        Set(secret, "m_Battery", Obj("Battery", secret.transform, false));
        Button("Battery_Slot", secret.transform, secret, "Use_SecretKey_Battery");
        s.Opener().Affects(Obj("secret_battery", s.Opener().transform, false), secretDoor.gameObject);

        s.Door("Door_Room1", 1, 11, 0, "Next", 2);

        // ---------- room 2 ----------
        s.Door("Door_Room2_Prev", 2, -11, -4, "Prev");
        s.Holder<Obj_Normal_repeat>("c_batterry_box_1", 2, -11, 2, s.Item("s5_c_battery", 2, -11, 5, true));
        s.Holder<Obj_Normal_repeat>("switchbox_1", 2, -7, 2, s.Item("s5_syringe_1", 2, -7, 5, true));

        // The tank: the empty syringe draws its liquid; a bare hand is burnt.
        var tank = s.Popup<S15_Popup_7>("Popup_Liquid", 2, -7, -3, 2, 2);
        var tankOpener = s.Opener();
        Set(tank, "m_Liquid_List", List(3, i => Obj("Liquid_" + i, tank.transform, false)));
        Button("Tank", tank.transform, tank, "Get_Item");
        tankOpener.Affects(
            Obj("liquid_0", tankOpener.transform, false), Obj("liquid_1", tankOpener.transform, false), Obj("liquid_2", tankOpener.transform, true));

        // The charger: with the C battery fitted it turns a battery 2 into a battery 3.
        var charger = s.Popup<S15_Popup_9>("Popup_Battery", 2, -3, 2, 2, 2);
        var chargerOpener = s.Opener();
        Set(charger, "m_C_Battery", Obj("C_Battery", charger.transform, false));
        Set(charger, "m_Battery_1", Obj("Bay", charger.transform, false));
        Set(charger, "m_Battery_2", Obj("Battery_2", charger.transform, false));
        Set(charger, "m_Battery_3", Obj("Battery_3", charger.transform, false));
        Set(charger, "m_Ready", Obj("Ready", charger.transform, false));
        Set(charger, "m_Charging", Script<UI2DSprite>("Charging", charger.transform, false));
        Set(charger, "m_AnimationCurve", Rise());
        Button("C_Battery_Slot", charger.transform, charger, "Use_C_Battery");
        Button("Bay_Slot", charger.transform, charger, "Use_Battery_2");
        Button("Charge", charger.transform, charger, "Use_Button");
        chargerOpener.Affects(
            Obj("charger_battery_2", chargerOpener.transform, false), Obj("charger_battery_3", chargerOpener.transform, false));

        // The brazier and the machine: four pins held open lift the brazier's cover, the coal
        // lights it; the powered machine's button, pressed before or after, ends in the furnace's
        // battery.
        var brazier = s.Popup<S15_Popup_8>("Popup_Brazier", 2, 1, 2, 2, 2);
        var brazierOpener = s.Opener();
        Set(brazier, "m_Cover_Close", Button("Cover_Close", brazier.transform, brazier, "Cover_Open"));
        Set(brazier, "m_Cover_Open", Obj("Cover_Open", brazier.transform, false));
        var area = Collider(Button("ItemArea", brazier.transform, brazier, "Use_Item"), 100, 100).Disabled();
        Set(brazier, "m_Use_ItemAreaCollider", area);
        Set(brazier, "m_Spine_Fire", Skeleton("Spine_Fire", brazier.transform, false));
        Set(brazier, "m_Coal", Obj("Coal", brazier.transform, false));
        var pins = List(4, i => Button("Pin_" + (i + 1), brazier.transform, brazier, "Use_Pin_" + (i + 1)));
        Set(brazier, "m_PinList", pins.ConvertAll(p => p.transform));
        Set(brazier, "m_PinColliderList", pins.ConvertAll(p => (Collider2D)Collider(p, 50, 50)));
        s.Item("s5_coal", 2, 1, -3);

        var machine = s.Popup<S15_Popup_6>("Popup_Machine", 2, 5, 2, 2, 2);
        var machineOpener = s.Opener();
        Set(machine, "m_Button_Off", Obj("Button_Off", machine.transform));
        var button = Button("Button_On", machine.transform, machine, "Use_Button", false);
        Set(machine, "m_Button_On", button);
        Set(machine, "m_Button_On_Collider", Collider(button, 100, 100));
        Set(machine, "m_Working", Obj("Working", machine.transform, false));

        var ready = Obj("brazier_ready", brazierOpener.transform, false);
        var pressed = Obj("machine_pressed", machineOpener.transform, false);
        var furnace = s.Item("s5_battery_2", 2, 5, -3, true).gameObject;
        brazierOpener.Affects(
            Obj("firewood", brazierOpener.transform, true), Obj("brazier_open", brazierOpener.transform, false),
            Obj("brazier_fire", brazierOpener.transform, false), ready, pressed, furnace);
        machineOpener.Affects(powerOn, ready, pressed, furnace);

        // The code panel, live until its switch is off: fitted with a charged battery and
        // switched on, the right code opens the door on.
        var onward = s.Door("Door_Room2", 2, 11, 1, "Next", 3, true);
        var panel = s.Popup<S15_Popup_4>("Popup_Input", 2, 8, -3, 2, 2);
        Set(panel, "m_SpineLightning", Skeleton("Spine_Lightning", panel.transform).gameObject);
        Set(panel, "m_SwitchOn", Button("SwitchOn", panel.transform, panel, "Use_SwtichOn"));
        // The battery's place, its collider off once the battery is in.
        Set(panel, "m_SwitchOnCollider", Collider(Button("SwitchOnArea", panel.transform, panel, "Use_Battery"), 100, 100));
        Set(panel, "m_SwitchOff", Button("SwitchOff", panel.transform, panel, "Use_SwtichOff", false));
        Set(panel, "m_Battery", Obj("Battery", panel.transform, false));
        Set(panel, "m_Damage_Collider", Collider(Button("Damage", panel.transform, panel, "Select_Damage"), 100, 100));
        Set(panel, "m_PW_Arrow", Obj("PW_Arrow", panel.transform, false));
        Set(panel, "m_PW_List", List(5, i => Obj("PW_" + i, panel.transform, false)));
        Set(panel, "m_Error", Script<UI2DSprite>("Error", panel.transform, false));
        Set(panel, "m_Success", Obj("Success", panel.transform, false));
        Set(panel, "m_AnimationCurve", Rise());
        for (int i = 1; i <= 9; i++) Button("Button_" + i, panel.transform, panel, "Set_Button_" + i);
        s.Opener().Affects(Obj("panel_battery", s.Opener().transform, false), onward.gameObject);

        // ---------- room 3 ----------
        s.Door("Door_Room3_Prev", 3, -11, -4, "Prev", 2);
        var exit = s.Door("Door_Room_Clear", 3, 0, 0, "Clear");
        var after = s.Object("exit_after", 3, 0, 0);
        after.SetActive(false);
        exit.Affects(Obj("exit_bars", exit.transform), after);
    }
}
