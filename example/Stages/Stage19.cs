// Stage 19 (chapter 2 stage 9), the cellar: a keybox opened with a magnet, a bow shot at the
// sensor of the first door, the switchboard, generator and keypad of the second, a lever, a plant
// and a DNA lock before the clear door; the taser, the secret plant and a glass case hold the
// secret hammer.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage19(Stage s)
    {
        GameObject Part(string name, Transform parent, bool active, float x = 0, float y = 0)
        {
            return Obj(name, parent, x, y, active);
        }
        void Affects(Obj obj, params GameObject[] objs) { Set(obj, "affectedObjs", new List<GameObject>(objs)); }
        // An object's own collider goes off once it is used (Obj.EnableCollider).
        void OwnColliderOff(Obj obj) { Set(obj, "m_ObjColliderOffList", new List<Collider2D> { obj.GetComponent<Collider2D>() }); }
        Obj_Item Item(string name, int room, float x, float y, bool shown = true, Transform parent = null)
        {
            var item = s.Object<Obj_Item>(name, room, x, y, 1, 1, parent);
            OwnColliderOff(item);
            if (!shown) item.gameObject.SetActive(false);
            return item;
        }
        T Opened<T>(string name, int room, float x, float y, float w, float h) where T : Obj
        {
            var obj = s.Object<T>(name, room, x, y, w, h);
            OwnColliderOff(obj);
            Part(name + "_open", obj.transform, false);
            return obj;
        }
        Obj_Door Door(string name, int room, float x, string direction, int moveTo)
        {
            var door = s.Object<Obj_Door>(name, room, x, 0, 2, 4);
            Part(name + "_open", door.transform, false);
            Set(door, "direction", Enum.Parse(typeof(Obj_Door).GetNestedType("Direction", BindingFlags.NonPublic), direction));
            Set(door, "m_isPuzzleLock", true);
            door.m_MoveRoomNum = moveTo;
            return door;
        }
        Obj_Popup Opener() { return (Obj_Popup)s.Root.m_Obj_Popup[s.Root.m_Obj_Popup.Count - 1]; }
        GameObject Shown(string name, int room, float x, float y, bool active) { var go = s.Object(name, room, x, y); go.SetActive(active); return go; }
        Spine.Unity.SkeletonAnimation Idle(string name, Transform parent)
        {
            var spine = Skeleton(name, parent).Playing("ani_1_1");
            return spine;
        }
        List<UI2DSprite> Digits(Transform parent, int count) { return List(count, i => Script<UI2DSprite>("num_" + i, parent, false)); }
        var fade = Rise();

        // ---------- room 1: drawer (magnet), keybox, knife, speaker (wire), cabinet (bow), sensor, door
        var drawer = s.Object<Obj_Normal_repeat>("drawer_1", 1, -8, -3, 3, 2);
        Set(drawer, "hided_Obj_Items", new[] { Item("s9_magnet", 1, -8, -3, false) });

        var keybox = s.Popup<S19_Popup_1>("Popup_Keybox", 1, -3, 2, 2, 2);
        Affects(Opener(), Shown("keybox_1", 1, -3, 2, true), Shown("keybox_magnet", 1, -3, 2, false));
        var key = Part("key", keybox.transform, true, -3, 0);
        Set(keybox, "m_KeyCollider", Collider(key, 1, 1));
        Set(keybox, "m_Magnet", Part("magnet", keybox.transform, false, -3, 0).transform);
        Set(keybox, "m_MagnetMaxX", Part("magnet_max", keybox.transform, true, 3, 0).transform);

        Item("s9_knife", 1, 0, -4);

        var speaker = Opened<Obj_ActiveChild>("speaker_1", 1, 3, 3, 2, 2);
        Set(speaker, "b_activeChild", true);
        Set(speaker, "hided_Obj_Items", new[] { Item("s9_wire", 1, 3, 3, false) });

        var cabinet = Opened<Obj_ActiveChild>("cabinet", 1, 6, -3, 2, 3);
        Set(cabinet, "b_activeChild", true);
        var bow = Item("s9_bow_2", 1, 6, -3, true, cabinet.transform.GetChild(0));
        bow.GetComponent<Collider2D>().enabled = false;
        Affects(cabinet, bow.gameObject);

        var door1 = Door("Door_Room1", 1, 12, "Next", 2);
        var sensor = Opened<Obj_ActiveChild>("sensor_1", 1, 9, 4, 1, 1);
        Set(sensor, "b_activeChild", true);
        Affects(sensor, door1.gameObject);

        // ---------- room 2: cabinet (taser, film), switchboard, generator, keypad, door
        var cabinet1 = s.Object<Obj_Normal_repeat>("cabinet_1", 2, -10, -3, 3, 3);
        Affects(cabinet1, Shown("cabinet_1_web", 2, -10, -3, true));
        Set(cabinet1, "hided_Obj_Items", new[] { Item("s9_taser_2", 2, -11, -3, false), Item("s9_film", 2, -9, -3, false) });

        var generatorRunning = Shown("generator_running", 2, 0, 2, false);
        var doorlockOn = Shown("doorlock_on", 2, 6, 2, false);
        var roomLight = Shown("room2_light", 2, 0, 5, false);
        var board = s.Popup<S19_Popup_2>("Popup_Switchboard", 2, -6, 2, 2, 3);
        Affects(Opener(), Shown("switchboard_1", 2, -6, 2, true), Shown("switchboard_2", 2, -6, 2, false),
            Shown("room2_dark", 2, 0, 5, true), roomLight,
            Shown("generator_off", 2, 0, 2, true), Shown("generator_standby", 2, 0, 2, false),
            Shown("doorlock_off", 2, 6, 2, true), Shown("doorlock_standby", 2, 6, 2, false),
            Shown("wall_code", 2, 3, 5, false), generatorRunning);
        Set(board, "m_Lock", Part("lock", board.transform, true));
        var cover1 = Part("cover_1", board.transform, true);
        Set(board, "m_Cover_1", Collider(cover1, 2, 2));
        cover1.GetComponent<Collider2D>().enabled = false;
        Set(board, "m_Cover_2", Part("cover_2", board.transform, false));
        Set(board, "m_WireCollider", Part("wire_slot", board.transform, false));
        Set(board, "m_Wire", Part("wire", board.transform, false));
        Set(board, "m_LeverOff", Part("lever_off", board.transform, false));
        Set(board, "m_LeverOn", Part("lever_on", board.transform, false));

        var generator = s.Popup<S19_Popup_4>("Popup_Generator", 2, 0, 2, 2, 2);
        Affects(Opener(), generatorRunning, roomLight, doorlockOn);
        Set(generator, "m_Led_List", List(31, i => Part("led_" + i, generator.transform, false)));
        Set(generator, "m_Button_Collider_List", List(4, i => (Collider2D)Collider(Part("button_" + i, generator.transform, false), 1, 1)));

        var keypad = s.Popup<S19_Popup_6>("Popup_Door_lock", 2, 6, 2, 1, 2);
        var door2 = Door("Door_Room2", 2, 12, "Next", 3);
        Affects(Opener(), doorlockOn, door2.gameObject);
        Set(keypad, "m_NumList", Digits(keypad.transform, 5));
        Set(keypad, "m_NumImageList", Sprites("num", 10));
        Set(keypad, "m_ButtonObj", Part("buttons", keypad.transform, false));
        Set(keypad, "m_ScreenNum", Part("screen_num", keypad.transform, true));
        Set(keypad, "m_ScreenError", Script<UI2DSprite>("screen_error", keypad.transform, false));
        Set(keypad, "m_ScreenOpen", Part("screen_open", keypad.transform, false));
        Set(keypad, "m_AnimationCurve", fade);

        // ---------- room 3: lever, plant, bottle (tube), hammer, x-ray board, DNA lock, clear door;
        // the secret plant and glass case
        var plant = s.Object<S19_Plant>("plant_1", 3, -4, 0, 2, 3);
        plant.GetComponent<Collider2D>().enabled = false;
        Set(plant, "m_Glass_1", Part("plant_glass_1", plant.transform, true));
        Set(plant, "m_Glass_2", Part("plant_glass_2", plant.transform, false));
        Set(plant, "m_Plant_Item", Part("plant_item", plant.transform, true));
        Set(plant, "m_PlantBroken", Part("plant_broken", plant.transform, false));

        var xrayPower = Shown("xrayboard_power", 3, -9, 5, false);
        var lever = s.Object<S19_Lever>("lever_1", 3, -12, 0, 1, 3);
        Set(lever, "m_Spine_Lever", Idle("lever_spine", lever.transform));
        Affects(lever, plant.gameObject, Shown("shutter_closed", 3, -4, 0, true), Shown("shutter_open", 3, -4, 0, false),
            Shown("room3_light", 3, 0, 5, false), xrayPower);

        var tube = Item("s9_tube_1", 3, 1, -3);
        tube.GetComponent<Collider2D>().enabled = false;
        var bottle = s.Object<S19_Bottle>("bottle_1", 3, 1, -3, 1, 2);
        Set(bottle, "m_Spine_Bottle", Idle("bottle_spine", bottle.transform));
        Set(bottle, "m_Item_Bottle", tube.GetComponent<Collider2D>());

        Item("s9_hammer_2", 3, 4, -5);

        var xray = s.Popup<S19_Popup_3>("Popup_Xrayboard", 3, -9, 3, 2, 2);
        Affects(Opener(), Shown("xray_off", 3, -9, 3, true), Shown("xray_on", 3, -9, 3, false),
            Shown("film_off", 3, -9, 3, false), Shown("film_on", 3, -9, 3, false), xrayPower, Shown("xray_switch_off", 3, -9, 3, true));
        Set(xray, "m_Black_Switch_Off", Part("black_switch_off", xray.transform, true));
        Set(xray, "m_Black_Switch_On", Part("black_switch_on", xray.transform, false));
        Set(xray, "m_Switch_Off", Part("switch_off", xray.transform, false));
        Set(xray, "m_Switch_On", Part("switch_on", xray.transform, false));
        Set(xray, "m_On_BG", Part("on_bg", xray.transform, false));
        Set(xray, "m_Film_On", Part("film_on", xray.transform, false));
        Set(xray, "m_Film_Off", Part("film_off", xray.transform, false));

        var dna = s.Popup<S19_Popup_7>("Popup_ClearDoorLock", 3, 7, 2, 2, 2);
        var clear = Door("Door_Room_Clear", 3, 12, "Clear", 3);
        Affects(Opener(), Shown("dna_monitor_1", 3, 7, 2, true), Shown("dna_monitor_2", 3, 7, 2, false),
            Shown("dna_cover_open", 3, 7, 2, false), Shown("dna_bottle", 3, 7, 2, false), clear.gameObject);
        Set(dna, "m_Dna_1", Part("dna_1", dna.transform, true));
        Set(dna, "m_Dna_2", Part("dna_2", dna.transform, false));
        Set(dna, "m_Dna_Bottle", Part("dna_bottle", dna.transform, false));
        Set(dna, "m_Monitor1", Part("monitor_1", dna.transform, true));
        Set(dna, "m_Monitor2", Part("monitor_2", dna.transform, false));
        Set(dna, "m_Out", Part("out", dna.transform, false));
        Set(dna, "m_Ball", Part("ball", dna.transform, false));
        Set(dna, "m_Strike", Part("strike", dna.transform, false));
        Set(dna, "m_NumList", Digits(dna.transform, 4));
        Set(dna, "m_NumImageList", Sprites("num", 10));
        Set(dna, "m_ScreenNum", Part("screen_num", dna.transform, true));
        Set(dna, "m_ScreenError", Script<UI2DSprite>("screen_error", dna.transform, false));
        Set(dna, "m_ScreenOpen", Part("screen_open", dna.transform, false));
        Set(dna, "m_AnimationCurve", fade);

        var hammer = Item("c2_hidden_hammer", 3, -8, -4);
        Set(hammer, "b_isSecretItem", true);
        hammer.GetComponent<Collider2D>().enabled = false;
        var glass = Opened<Obj_ActiveChild>("secret_glass_1", 3, -8, -4, 2, 2);
        Set(glass, "b_activeChild", true);
        glass.GetComponent<Collider2D>().enabled = false;
        Affects(glass, hammer.gameObject, Shown("secret_glass_shards", 3, -8, -5, false));
        var secretPlant = s.Object<S19_Secret_Plant>("secret_plant", 3, -12, -4, 2, 2);
        Set(secretPlant, "m_Spine_Secret_Plant", Idle("secret_plant_spine", secretPlant.transform));
        Set(secretPlant, "m_SecretCollider", glass.GetComponent<Collider2D>());
    }
}
