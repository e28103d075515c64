// Stage 9: room 1 (the sliding puzzle, the world map, the board's number lock), room 2 (the floor
// and its gas valve, the stove, the sink, the heater, the wall), room 3 behind the wall (the
// fireplace, the secret block board, the clear door).
using static Build;

public static partial class Stages
{
    static void Stage9(Stage s)
    {
        // Room 1.
        s.Holder<Obj_Normal_repeat>("s2_1_drawer_1", 1, -10, -2, s.Item("s9_totem_1", 1, -10, 2, true));
        s.Holder<Obj_Normal_repeat>("s2_1_box_1", 1, -5, -2, s.Item("s9_bottle_2", 1, -5, 2, true));

        // The sliding puzzle: solved, its drawer holds the magnet and the world map comes up.
        var slide = s.Popup<S9_Popup_1_Puzzle>("PopupPuzzle", 1, 0, 3, 2, 2);
        slide.gameObject.tag = "PuzzlePopup";
        Set(slide, "m_Block_List", List(8, i => Button("Block_" + (i + 1), slide.transform, slide, "Touch_Block_" + (i + 1)).transform));
        Set(slide, "m_GreenLed", Script<UI2DSprite>("GreenLed", slide.transform, false));
        var drawer = Obj("SuccessDrawer", slide.transform, false);
        Set(slide, "m_SuccessDrawer", drawer);
        PopupItem("s9_magnet", drawer.transform, true).Calls(slide, "Get_Item");

        // The world map: the magnet on the compass shows the board's code.
        var map = s.Popup<S9_Popup_5>("PopupWorldMap", 1, 4, 3, 2, 2);
        map.Calls(map, "Set_Magnet");
        Set(map, "m_Magnet", Obj("Magnet", map.transform, false));
        var mapOpener = s.Root.m_Obj_Popup[1].gameObject;
        mapOpener.SetActive(false);
        s.Root.m_Obj_Popup[0].Affects(s.Object("clock_1", 1, 0, 5), s.Shown("clock_2", 1, 0, 5, false), mapOpener,
            s.Object("clock_popup", 1, 0, 6));
        s.Root.m_Obj_Popup[1].Affects(s.Shown("world_code", 1, 4, 5, false));

        // The board's number lock (7 9 2 5) holds the key of the first door.
        var lockPopup = s.Popup<S9_Popup_6>("PopupLock", 1, 8, 3, 2, 2);
        // Its four number buttons and its pin are held and let go; solved, it opens with a tap.
        Collider(lockPopup.gameObject, 200, 200).enabled = false;
        lockPopup.Calls(lockPopup, "Set_Open");
        var key1 = PopupItem("s9_key1", lockPopup.transform, false).Calls(lockPopup, "Get_Item").gameObject;
        Set(lockPopup, "m_Key", key1);
        Set(lockPopup, "m_NumList", Sprites("S9_Num", 10));
        var numbers = List(4, i => Script<UI2DSprite>("Num_" + i, lockPopup.transform));
        Set(lockPopup, "m_NumButtonList", numbers);
        var pin = Obj("Pin", lockPopup.transform);
        Set(lockPopup, "m_Pin", pin.transform);
        for (int i = 0; i < 5; i++)
        {
            string call = i < 4 ? "Button_" + (i + 1) + "_" : "Set_Pin_";
            (i < 4 ? numbers[i].gameObject : pin).Holds(lockPopup, call + "Press", call + "Release");
        }
        Set(lockPopup, "m_NumCoverList", List(4, i => Obj("NumCover_" + i, lockPopup.transform, false)));
        s.Root.m_Obj_Popup[2].Affects(s.Object("s2_02_2", 1, 8, 5), s.Shown("s2_02_3", 1, 8, 5, false),
            s.Shown("s2_02_4", 1, 8, 5, false), s.Object("btn1", 1, 8, 1), s.Shown("btn2", 1, 8, 1, false),
            s.Shown("lock_key", 1, 8, 6, false));
        var door1 = s.Door("Door_Room1", 1, 11, -3, "Next", 2);
        door1.Affects(s.Object("door1_lock", 1, 11, -3));

        // Room 2: the floor pried open shows the gas valve; with the pipe in place it lets the gas on.
        s.Holder<Obj_Normal_repeat>("s2_2_drawer_1", 2, -11, -3, s.Item("s9_clawbar", 2, -11, 1, true));
        s.Holder<Obj_Normal_repeat>("s2_2_closet_1", 2, -7, -3, s.Item("s9_pipe_3", 2, -7, 1, true));
        s.Holder<Obj_Normal_repeat>("s2_2_fridge_1", 2, -3, -3, s.Item("s9_bamboo_3", 2, -3, 1, true));
        var valve = s.Popup<S9_Popup_2>("s2_2_floor_2", 2, 2, -5, 2, 2);
        valve.Calls(valve, "Set_UsePipe");
        Set(valve, "m_Pipe", Obj("Pipe", valve.transform, false));
        Set(valve, "m_Handle", Button("Handle", valve.transform, valve, "Use_Handle").transform);
        var floor = s.Opens("s2_2_floor_1", 2, 2, -5, look: false);
        var floorOpen = s.Root.m_Obj_Popup[3];
        floorOpen.transform.SetParent(floor.transform);
        floorOpen.gameObject.SetActive(false);
        var gasOn = s.Shown("gas_on", 2, 4, 5, false);
        floorOpen.Affects(gasOn);

        // The stove heats the totem; the sink fills the bottle; steam and heater free the second key.
        var range = s.Object<S9_GasRange>("GasRange", 2, 4, 3, 2, 2);
        Set(range, "m_GasOnCheck", gasOn);
        Set(range, "m_GasRangeFire", Skeleton("GasRangeFire", range.transform));
        s.Item("s9_bottle_3", 2, 7, -1);
        var steam = Skeleton("Steam", s.Root.transform).Playing("ani2_1");
        var heaterFire = Skeleton("HeaterFire", s.Root.transform).Playing("ani1_1");
        var key2 = s.Item("s9_key2", 2, 10, -1, true);
        var water = s.Object<S9_Water>("Water", 2, 7, 3, 2, 2);
        var heater = s.Object<S9_Heater>("Heater", 2, 10, 3, 2, 2);
        foreach (var pot in new Obj[] { water, heater })
        {
            Set(pot, "m_Steam", steam);
            Set(pot, "m_Heater", heaterFire);
            pot.Affects(key2.gameObject);
        }

        // The wall: the bamboo in its crack, lit by the hot totem, blows open the way to room 3.
        var wall = s.Object<S9_Wall>("Wall", 2, 0, 3, 3, 4);
        var wallSpine = Skeleton("WallSpine", wall.transform).Playing("ani2_1");
        Set(wall, "m_Wall", wallSpine);
        var door2 = s.Door("Door_Room2", 2, 0, 3, "Next", 3);
        door2.gameObject.SetActive(false);
        Set(wall, "m_Door", door2.gameObject);

        // Room 3: the fireplace (lit by the hot totem, put out with water) and the secret board that
        // sets the hidden key in it.
        var fire = s.Object<S9_WallFire>("WallFire", 3, -6, 0, 3, 3);
        var fireSpine = Skeleton("WallFireSpine", fire.transform).Playing("ani3_1");
        Set(fire, "m_WallFire", fireSpine);
        Set(fire, "m_Dust", Skeleton("Dust", fire.transform, false));
        fire.Affects(s.Object("fire_cold", 3, -6, 0), s.Shown("fire_lit", 3, -6, 0, false), s.Shown("fire_light", 3, -6, 3, false));
        var board = s.Popup<S9_Popup_4>("PopupSecretPuzzle", 3, 0, 3, 2, 2);
        Set(board, "m_BlockSpriteList", List(10, i => Part<UI2DSprite>("Block_" + (i + 1), board.transform).Calls(board, "Block_" + (i + 1))));
        s.Root.m_Obj_Popup[4].Affects(s.Shown("secret_board", 3, 0, 5, false), fireSpine.gameObject);
        s.Door("Door_Clear", 3, 9, 0, "Clear", 1);
    }
}
