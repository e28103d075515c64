// Stage 19 (chapter 2 stage 9), the cellar: a keybox opened with a magnet, a bow shot at the
// sensor of the first door, the switchboard, generator and keypad of the second, a lever, a plant
// and a DNA lock before the clear door; the taser, the secret plant and a glass case hold the
// secret hammer.
using UnityEngine;
using static Build;

public static partial class Stages
{
    /// <summary>
    /// Builds stage 19's three rooms. Each popup's script fields are filled through Set, and each
    /// button's target method through Calls, Holds or Button, all named by strings. A renamed field
    /// or method in the S19 scripts must therefore be renamed here as well.
    /// </summary>
    static void Stage19(Stage s)
    {
        // ---------- room 1: drawer (magnet), keybox, knife, speaker (wire), cabinet (bow), sensor, door
        var drawer = s.Object<Obj_Normal_repeat>("drawer_1", 1, -8, -3, 3, 2);
        drawer.Hides(s.Item("s9_magnet", 1, -8, -3, true));

        var keybox = s.Popup<S19_Popup_1>("Popup_Keybox", 1, -3, 2, 2, 2);
        s.Opener().Affects(s.Shown("keybox_1", 1, -3, 2, true), s.Shown("keybox_magnet", 1, -3, 2, false));
        // The key and the magnet both start at local x -150. The magnet_max marker sits at +150,
        // 300 units to the right, and the script receives its transform as m_MagnetMaxX.
        var key = Obj("key", keybox.transform, -150, 0, true);
        key.Add<UIButton>().Calls(keybox, "Use_Magnet");
        // The 100 by 100 collider added to the key is what the script keeps as m_KeyCollider. The
        // key's UIButton sends taps to Use_Magnet.
        Set(keybox, "m_KeyCollider", Collider(key, 100, 100));
        Set(keybox, "m_Magnet", Obj("magnet", keybox.transform, -150, 0, false).Holds(keybox, "Magnet_Press", "Magnet_Release").transform);
        Set(keybox, "m_MagnetMaxX", Obj("magnet_max", keybox.transform, 150, 0, true).transform);

        s.Item("s9_knife", 1, 0, -4);

        var speaker = s.Opens("speaker_1", 1, 3, 3, 2, 2);
        speaker.Hides(s.Item("s9_wire", 1, 3, 3, true));

        var cabinet = s.Opens("cabinet", 1, 6, -3, 2, 3);
        // The bow is parented to the cabinet's first child rather than placed in the room. Its
        // collider is disabled here, so tapping it does nothing at first; the cabinet's Affects
        // list then receives it.
        var bow = s.Item("s9_bow_2", 1, 6, -3, false, cabinet.transform.GetChild(0));
        bow.GetComponent<Collider2D>().enabled = false;
        cabinet.Affects(bow.gameObject);

        var door1 = s.Door("Door_Room1", 1, 12, 0, "Next", 2, true);
        // The sensor's Affects list gets the door to room 2, which links the target for the bow
        // shot to that door.
        var sensor = s.Opens("sensor_1", 1, 9, 4, 1, 1);
        sensor.Affects(door1.gameObject);

        // ---------- room 2: cabinet (taser, film), switchboard, generator, keypad, door
        var cabinet1 = s.Object<Obj_Normal_repeat>("cabinet_1", 2, -10, -3, 3, 3);
        cabinet1.Affects(s.Shown("cabinet_1_web", 2, -10, -3, true));
        cabinet1.Hides(s.Item("s9_taser_2", 2, -11, -3, true), s.Item("s9_film", 2, -9, -3, true));

        // These three shown objects are built before any popup so that the same instance can join
        // several Affects lists: generatorRunning goes to the switchboard and generator openers,
        // roomLight to the same two, and doorlockOn to the generator and keypad openers.
        var generatorRunning = s.Shown("generator_running", 2, 0, 2, false);
        var doorlockOn = s.Shown("doorlock_on", 2, 6, 2, false);
        var roomLight = s.Shown("room2_light", 2, 0, 5, false);
        var board = s.Popup<S19_Popup_2>("Popup_Switchboard", 2, -6, 2, 2, 3);
        s.Opener().Affects(s.Shown("switchboard_1", 2, -6, 2, true), s.Shown("switchboard_2", 2, -6, 2, false),
            s.Shown("room2_dark", 2, 0, 5, true), roomLight,
            s.Shown("generator_off", 2, 0, 2, true), s.Shown("generator_standby", 2, 0, 2, false),
            s.Shown("doorlock_off", 2, 6, 2, true), s.Shown("doorlock_standby", 2, 6, 2, false),
            s.Shown("wall_code", 2, 3, 5, false), generatorRunning);
        Set(board, "m_Lock", Button("lock", board.transform, board, "Use_Knife"));
        var cover1 = Button("cover_1", board.transform, board, "Use_Cover");
        // Collider returns the new 200 by 200 collider, which is stored as m_Cover_1. The next
        // line disables it, so the cover takes no taps until the script turns it back on.
        Set(board, "m_Cover_1", Collider(cover1, 200, 200));
        cover1.GetComponent<Collider2D>().enabled = false;
        Set(board, "m_Cover_2", Obj("cover_2", board.transform, false));
        Set(board, "m_WireCollider", Button("wire_slot", board.transform, board, "Use_Wire", false));
        Set(board, "m_Wire", Obj("wire", board.transform, false));
        Set(board, "m_LeverOff", Button("lever_off", board.transform, board, "Use_Lever", false));
        Set(board, "m_LeverOn", Obj("lever_on", board.transform, false));

        var generator = s.Popup<S19_Popup_4>("Popup_Generator", 2, 0, 2, 2, 2);
        s.Opener().Affects(generatorRunning, roomLight, doorlockOn);
        // Thirty-one LED objects, led_0 to led_30, are all created hidden.
        Set(generator, "m_Led_List", List(31, i => Obj("led_" + i, generator.transform, false)));
        var arrows = new[] { "Right", "Left", "Up", "Down" };
        // The array order fixes the pairing, so i = 0 yields button_Right calling Set_Button_Right
        // and i = 3 yields button_Down calling Set_Button_Down. The cast makes each list element a
        // Collider2D, and every button starts hidden.
        Set(generator, "m_Button_Collider_List", List(4, i => (Collider2D)Collider(Button("button_" + arrows[i], generator.transform, generator, "Set_Button_" + arrows[i], false), 100, 100)));

        var keypad = s.Popup<S19_Popup_6>("Popup_Door_lock", 2, 6, 2, 1, 2);
        var door2 = s.Door("Door_Room2", 2, 12, 0, "Next", 3, true);
        s.Opener().Affects(doorlockOn, door2.gameObject);
        Keypad(keypad, 5);

        // ---------- room 3: lever, plant, bottle (tube), hammer, x-ray board, DNA lock, clear door;
        // the secret plant and glass case
        var plant = s.Object<S19_Plant>("plant_1", 3, -4, 0, 2, 3);
        // The plant's own collider starts disabled. The plant object itself is passed to the
        // lever's Affects list below.
        plant.GetComponent<Collider2D>().enabled = false;
        Set(plant, "m_Glass_1", Obj("plant_glass_1", plant.transform));
        Set(plant, "m_Glass_2", Obj("plant_glass_2", plant.transform, false));
        Set(plant, "m_Plant_Item", Obj("plant_item", plant.transform));
        Set(plant, "m_PlantBroken", Obj("plant_broken", plant.transform, false));

        var xrayPower = s.Shown("xrayboard_power", 3, -9, 5, false);
        var lever = s.Object<S19_Lever>("lever_1", 3, -12, 0, 1, 3);
        Set(lever, "m_Spine_Lever", Skeleton("lever_spine", lever.transform).Playing("ani_1_1"));
        lever.Affects(plant.gameObject, s.Shown("shutter_closed", 3, -4, 0, true), s.Shown("shutter_open", 3, -4, 0, false),
            s.Shown("room3_light", 3, 0, 5, false), xrayPower);

        var tube = s.Item("s9_tube_1", 3, 1, -3);
        // The tube's collider is switched off and handed to the bottle script as m_Item_Bottle.
        // The bottle therefore holds the collider, not the item.
        tube.GetComponent<Collider2D>().enabled = false;
        var bottle = s.Object<S19_Bottle>("bottle_1", 3, 1, -3, 1, 2);
        Set(bottle, "m_Spine_Bottle", Skeleton("bottle_spine", bottle.transform).Playing("ani_1_1"));
        Set(bottle, "m_Item_Bottle", tube.GetComponent<Collider2D>());

        s.Item("s9_hammer_2", 3, 4, -5);

        var xray = s.Popup<S19_Popup_3>("Popup_Xrayboard", 3, -9, 3, 2, 2);
        s.Opener().Affects(s.Shown("xray_off", 3, -9, 3, true), s.Shown("xray_on", 3, -9, 3, false),
            s.Shown("film_off", 3, -9, 3, false), s.Shown("film_on", 3, -9, 3, false), xrayPower, s.Shown("xray_switch_off", 3, -9, 3, true));
        xray.Calls(xray, "Use_Film");
        // For each name, the field is m_ plus the name, the object name is its lowercase form (for
        // example black_switch_off), and the method is Set_ plus the name. Only Black_Switch_Off
        // is created active, because the last argument is true only for that name.
        foreach (var name in new[] { "Black_Switch_Off", "Black_Switch_On", "Switch_Off", "Switch_On" })
            Set(xray, "m_" + name, Button(name.ToLower(), xray.transform, xray, "Set_" + name, name == "Black_Switch_Off"));
        Set(xray, "m_On_BG", Obj("on_bg", xray.transform, false));
        Set(xray, "m_Film_On", Obj("film_on", xray.transform, false));
        Set(xray, "m_Film_Off", Obj("film_off", xray.transform, false));

        var dna = s.Popup<S19_Popup_7>("Popup_ClearDoorLock", 3, 7, 2, 2, 2);
        var clear = s.Door("Door_Room_Clear", 3, 12, 0, "Clear", 3, true);
        s.Opener().Affects(s.Shown("dna_monitor_1", 3, 7, 2, true), s.Shown("dna_monitor_2", 3, 7, 2, false),
            s.Shown("dna_cover_open", 3, 7, 2, false), s.Shown("dna_bottle", 3, 7, 2, false), clear.gameObject);
        Set(dna, "m_Dna_1", Button("dna_1", dna.transform, dna, "Open_DNA_Cover"));
        Set(dna, "m_Dna_2", Button("dna_2", dna.transform, dna, "Use_DNA_Bottle", false));
        Set(dna, "m_Dna_Bottle", Obj("dna_bottle", dna.transform, false));
        Set(dna, "m_Monitor1", Obj("monitor_1", dna.transform));
        Set(dna, "m_Monitor2", Obj("monitor_2", dna.transform, false));
        Set(dna, "m_Out", Obj("out", dna.transform, false));
        Set(dna, "m_Ball", Obj("ball", dna.transform, false));
        Set(dna, "m_Strike", Obj("strike", dna.transform, false));
        // Keypad is called with buttons: false, and the loop below adds nine pad buttons by hand.
        // They are numbered Touch_NumPad_1 to Touch_NumPad_9, with no zero.
        Keypad(dna, 4, buttons: false);
        for (int i = 1; i <= 9; i++) Button("Touch_NumPad_" + i, dna.transform, dna, "Touch_NumPad_" + i);

        // The hidden hammer is flagged as a secret item, and its collider starts disabled so it
        // cannot be taken through the glass.
        var hammer = s.Item("c2_hidden_hammer", 3, -8, -4);
        Set(hammer, "b_isSecretItem", true);
        hammer.GetComponent<Collider2D>().enabled = false;
        var glass = s.Opens("secret_glass_1", 3, -8, -4, 2, 2);
        // The glass starts untappable. Its collider is given to the secret plant as
        // m_SecretCollider below, and its Affects list holds the hammer and the shards.
        glass.GetComponent<Collider2D>().enabled = false;
        glass.Affects(hammer.gameObject, s.Shown("secret_glass_shards", 3, -8, -5, false));
        var secretPlant = s.Object<S19_Secret_Plant>("secret_plant", 3, -12, -4, 2, 2);
        Set(secretPlant, "m_Spine_Secret_Plant", Skeleton("secret_plant_spine", secretPlant.transform).Playing("ani_1_1"));
        Set(secretPlant, "m_SecretCollider", glass.GetComponent<Collider2D>());
    }
}
