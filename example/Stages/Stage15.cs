// Stage 15 (chapter 2, stage 5): the power plant. Room 1 holds the drawer, the toolbox and the box,
// the spanner slabs that give the card, the crank that brings up the power box, and the hidden
// battery's panel with the secret door; room 2 the battery box, the switch box, the liquid tank,
// the charger, the brazier, the machine and the code panel that opens the way on; room 3 the exit.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage15(Stage s)
    {
        Func<string, int, float, float, bool, Obj_Item> item = (name, room, x, y, shown) =>
        {
            var it = s.Object<Obj_Item>(name, room, x, y, 1.5f, 1.5f);
            if (!shown) it.gameObject.SetActive(false);
            return it;
        };
        Func<string, Obj, bool, GameObject> mark = (name, opener, shown) =>
        {
            var go = Obj(name, opener.transform);
            go.SetActive(shown);
            return go;
        };
        Func<string, int, float, float, Obj_Item[], Obj_Normal_repeat> box = (name, room, x, y, inside) =>
        {
            var b = s.Object<Obj_Normal_repeat>(name, room, x, y, 2, 1.5f);
            Set(b, "hided_Obj_Items", inside);
            return b;
        };
        var curve = Rise();

        // ---------- room 1 ----------
        box("draw", 1, -11, -4, new[] { item("s5_battery_1", 1, -11, -1.5f, false) });
        box("toolbox_1", 1, -7, -4, new[] { item("s5_spanner", 1, -8, -1.5f, false), item("s5_shovel", 1, -6, -1.5f, false) });
        box("box_1", 1, -3, -4, new[] { item("s5_lever", 1, -3, -1.5f, false) });

        // Three slabs turned by the spanner to 5, 3 and 2 eighths give the card.
        var slabs = s.Popup<S15_Popup_5>("Popup_Slab", 1, -7, 4, 2, 2);
        Set(slabs, "m_Slab_1", Obj("Slab_1", slabs.transform).transform);
        Set(slabs, "m_Slab_2", Obj("Slab_2", slabs.transform).transform);
        Set(slabs, "m_Slab_3", Obj("Slab_3", slabs.transform).transform);
        Set(S13_15.Opener(s), "affectedObjs", new List<GameObject> { item("s5_card", 1, -7, 1.5f, false).gameObject });

        // The power box, brought up by the crank: the card opens it; with its switch off the
        // batteries can be moved, and switched on with three charged ones it powers the plant.
        var power = s.Popup<S15_Popup_3>("Popup_Power_Box", 1, 1, 0, 2, 2);
        var powerOpener = S13_15.Opener(s);
        powerOpener.gameObject.SetActive(false);
        Set(power, "m_CardLight", Obj("CardLight", power.transform, false));
        Set(power, "m_Cover", Obj("Cover", power.transform));
        Set(power, "m_SpineLightning", Skeleton("Spine_Lightning", power.transform, false).gameObject);
        Set(power, "m_SwitchOn", Obj("SwitchOn", power.transform));
        Set(power, "m_SwitchOff", Obj("SwitchOff", power.transform, false));
        var danger = Collider(Obj("Damage", power.transform), 1, 1).Disabled();
        Set(power, "m_Damage_Collider", danger);
        Set(power, "m_Battery_Sprite_List", Sprites("Battery", 3));
        var slots = List(3, i => Obj("Slot_" + (i + 1), power.transform));
        Set(power, "m_BatterySlot_Collider_List", slots.ConvertAll(g => { var c = (Collider2D)Collider(g, 1, 1); c.enabled = false; return c; }));
        Set(power, "m_Battery_UI2DSprite_List", slots.ConvertAll(g => Script<UI2DSprite>("Battery", g.transform, false)));
        var powerOn = mark("powerbox_on", powerOpener, false);
        Set(powerOpener, "affectedObjs", new List<GameObject>
        {
            mark("powerbox_cover", powerOpener, true), mark("powerbox_open", powerOpener, false),
            mark("powerbox_slot_1", powerOpener, false), mark("powerbox_slot_2", powerOpener, true),
            mark("powerbox_off", powerOpener, true), powerOn,
        });

        var crank = s.Popup<S15_Popup_1>("Popup_Lever", 1, 1, 4, 2, 2);
        var crankOpener = S13_15.Opener(s);
        Collider(crank.gameObject, 2, 2);
        crank.m_Handle = Obj("Handle", crank.transform, false);
        crank.m_OnButton = Obj("OnButton", crank.transform, false);
        Set(crankOpener, "affectedObjs", new List<GameObject>
        {
            mark("lever_fitted", crankOpener, false), mark("lever_light", crankOpener, true), powerOpener.gameObject,
        });

        // The panel that takes chapter 2's hidden battery and opens the secret door.
        var secretDoor = S13_15.Door(s, "Door_SecretClear", 1, 6, -4, "SecretClear", 1);
        Set(secretDoor, "m_isPuzzleLock", true);
        var secret = s.Popup<S15_Popup_10>("Popup_Secrect", 1, 6, 4, 2, 2);
        Set(secret, "m_Battery", Obj("Battery", secret.transform, false));
        Set(S13_15.Opener(s), "affectedObjs", new List<GameObject> { mark("secret_battery", S13_15.Opener(s), false), secretDoor.gameObject });

        S13_15.Door(s, "Door_Room1", 1, 11, 0, "Next", 2);

        // ---------- room 2 ----------
        S13_15.Door(s, "Door_Room2_Prev", 2, -11, -4, "Prev", 1);
        box("c_batterry_box_1", 2, -11, 2, new[] { item("s5_c_battery", 2, -11, 5, false) });
        box("switchbox_1", 2, -7, 2, new[] { item("s5_syringe_1", 2, -7, 5, false) });

        // The tank: the empty syringe draws its liquid; a bare hand is burnt.
        var tank = s.Popup<S15_Popup_7>("Popup_Liquid", 2, -7, -3, 2, 2);
        var tankOpener = S13_15.Opener(s);
        Set(tank, "m_Liquid_List", List(3, i => Obj("Liquid_" + i, tank.transform, false)));
        Set(tankOpener, "affectedObjs", new List<GameObject>
        {
            mark("liquid_0", tankOpener, false), mark("liquid_1", tankOpener, false), mark("liquid_2", tankOpener, true),
        });

        // The charger: with the C battery fitted it turns a battery 2 into a battery 3.
        var charger = s.Popup<S15_Popup_9>("Popup_Battery", 2, -3, 2, 2, 2);
        var chargerOpener = S13_15.Opener(s);
        Set(charger, "m_C_Battery", Obj("C_Battery", charger.transform, false));
        Set(charger, "m_Battery_1", Obj("Bay", charger.transform, false));
        Set(charger, "m_Battery_2", Obj("Battery_2", charger.transform, false));
        Set(charger, "m_Battery_3", Obj("Battery_3", charger.transform, false));
        Set(charger, "m_Ready", Obj("Ready", charger.transform, false));
        Set(charger, "m_Charging", Script<UI2DSprite>("Charging", charger.transform, false));
        Set(charger, "m_AnimationCurve", curve);
        Set(chargerOpener, "affectedObjs", new List<GameObject>
        {
            mark("charger_battery_2", chargerOpener, false), mark("charger_battery_3", chargerOpener, false),
        });

        // The brazier and the machine: four pins held open lift the brazier's cover, the coal
        // lights it; the powered machine's button, pressed before or after, ends in the furnace's
        // battery.
        var brazier = s.Popup<S15_Popup_8>("Popup_Brazier", 2, 1, 2, 2, 2);
        var brazierOpener = S13_15.Opener(s);
        Set(brazier, "m_Cover_Close", Obj("Cover_Close", brazier.transform));
        Set(brazier, "m_Cover_Open", Obj("Cover_Open", brazier.transform, false));
        var area = Collider(Obj("ItemArea", brazier.transform), 1, 1).Disabled();
        Set(brazier, "m_Use_ItemAreaCollider", area);
        Set(brazier, "m_Spine_Fire", Skeleton("Spine_Fire", brazier.transform, false));
        Set(brazier, "m_Coal", Obj("Coal", brazier.transform, false));
        var pins = List(4, i => Obj("Pin_" + (i + 1), brazier.transform));
        Set(brazier, "m_PinList", pins.ConvertAll(p => p.transform));
        Set(brazier, "m_PinColliderList", pins.ConvertAll(p => (Collider2D)Collider(p, 0.5f, 0.5f)));
        item("s5_coal", 2, 1, -3, true);

        var machine = s.Popup<S15_Popup_6>("Popup_Machine", 2, 5, 2, 2, 2);
        var machineOpener = S13_15.Opener(s);
        Set(machine, "m_Button_Off", Obj("Button_Off", machine.transform));
        var button = Obj("Button_On", machine.transform, false);
        Set(machine, "m_Button_On", button);
        Set(machine, "m_Button_On_Collider", Collider(button, 1, 1));
        Set(machine, "m_Working", Obj("Working", machine.transform, false));

        var ready = mark("brazier_ready", brazierOpener, false);
        var pressed = mark("machine_pressed", machineOpener, false);
        var furnace = item("s5_battery_2", 2, 5, -3, false).gameObject;
        Set(brazierOpener, "affectedObjs", new List<GameObject>
        {
            mark("firewood", brazierOpener, true), mark("brazier_open", brazierOpener, false),
            mark("brazier_fire", brazierOpener, false), ready, pressed, furnace,
        });
        Set(machineOpener, "affectedObjs", new List<GameObject> { powerOn, ready, pressed, furnace });

        // The code panel, live until its switch is off: fitted with a charged battery and
        // switched on, the right code opens the door on.
        var onward = S13_15.Door(s, "Door_Room2", 2, 11, 1, "Next", 3);
        Set(onward, "m_isPuzzleLock", true);
        var panel = s.Popup<S15_Popup_4>("Popup_Input", 2, 8, -3, 2, 2);
        Set(panel, "m_SpineLightning", Skeleton("Spine_Lightning", panel.transform).gameObject);
        Set(panel, "m_SwitchOn", Obj("SwitchOn", panel.transform));
        Set(panel, "m_SwitchOnCollider", Collider(Obj("SwitchOnArea", panel.transform), 1, 1));
        Set(panel, "m_SwitchOff", Obj("SwitchOff", panel.transform, false));
        Set(panel, "m_Battery", Obj("Battery", panel.transform, false));
        Set(panel, "m_Damage_Collider", Collider(Obj("Damage", panel.transform), 1, 1));
        Set(panel, "m_PW_Arrow", Obj("PW_Arrow", panel.transform, false));
        Set(panel, "m_PW_List", List(5, i => Obj("PW_" + i, panel.transform, false)));
        Set(panel, "m_Error", Script<UI2DSprite>("Error", panel.transform, false));
        Set(panel, "m_Success", Obj("Success", panel.transform, false));
        Set(panel, "m_AnimationCurve", curve);
        Set(S13_15.Opener(s), "affectedObjs", new List<GameObject> { mark("panel_battery", S13_15.Opener(s), false), onward.gameObject });

        // ---------- room 3 ----------
        S13_15.Door(s, "Door_Room3_Prev", 3, -11, -4, "Prev", 2);
        var exit = S13_15.Door(s, "Door_Room_Clear", 3, 0, 0, "Clear", 1);
        var after = s.Object("exit_after", 3, 0, 0);
        after.SetActive(false);
        Set(exit, "affectedObjs", new List<GameObject> { Obj("exit_bars", exit.transform), after });
    }
}
