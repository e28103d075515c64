// Stage 18: room 1, the knight's room (drawer, box, robot, the knight, the knight's door with its
// pendant, the bear safe, the queen's crown, the exit lever and the clear door); room 2 behind the
// knight's door (doll's house, sink, capsule machine, blue robot, the monster, the bathroom door and
// the crocodile).
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage18(Stage s)
    {
        // Popups in the order of their openers: S18_Popup_1 .. 7, then 9.
        var bathDoor = s.Popup<S18_Popup_1>("Popup_Crocodile_door", 2, 4, -3, 2, 2);
        var sink = s.Popup<S18_Popup_2>("Popup_Sink", 2, -4, 3, 2, 2);
        var gacha = s.Popup<S18_Popup_3>("Popup_Gacha", 2, -4, -3, 2, 2);
        var knightDoor = s.Popup<S18_Popup_4>("Popup_Knightdoor", 1, 0, -3, 2, 2);
        var crocodile = s.Popup<S18_Popup_5>("Popup_Crocodile", 2, 8, -3, 2, 2);
        var crown = s.Popup<S18_Popup_6>("Popup_Crown", 1, 4, -3, 2, 2);
        var safe = s.Popup<S18_Popup_7>("Popup_Bear_Door", 1, 4, 3, 2, 2);
        var lever = s.Popup<S18_Popup_9>("Popup_Lever", 1, 8, 3, 2, 2);
        var opener = s.Root.m_Obj_Popup;
        opener[4].gameObject.SetActive(false);
        opener[6].gameObject.SetActive(false);

        // Room 1.
        s.Holder<Obj_ActiveChild>("draw", 1, -12, -3, s.Item("s8_gun", 1, -12, 2, true));
        s.Holder<Obj_ActiveChild>("box_1", 1, -8, -3, s.Item("s8_stick_1", 1, -8, 2, true));
        var robot = s.Object<S18_Robot>("robot", 1, -4, -3, 2, 3);
        Set(robot, "m_Robot", s.Object("robot_whole", 1, -4, -3));
        var broken = s.Holder<Obj_ActiveChild>("robot_1", 1, -4, -3,
            s.Item("s8_spring", 1, -5, 2, true), s.Item("s8_driver", 1, -3, 2, true));
        broken.gameObject.SetActive(false);
        Set(robot, "m_Robot_Broken", broken.gameObject);
        var knight = SharedParts.Spine(s, "knight", 1, 0, 3, "ani_1").Add<S18_Knight>();
        Set(knight, "m_Spine_Knight", knight.GetComponent<Spine.Unity.SkeletonAnimation>());
        var roomDoor = s.Door("Door_Room1", 1, 12, 0, "Next", 2, true);
        roomDoor.GetComponent<Collider2D>().enabled = false;
        var clearDoor = s.Door("Door_Room_Clear", 1, 8, -2, "Clear", 1);
        clearDoor.gameObject.SetActive(false);

        // Room 2.
        s.Door("Door_Room2_Back", 2, -12, 0, "Prev", 1);
        s.Holder<Obj_ActiveChild>("doll_door_1", 2, -8, -3,
            s.Item("s8_hoover", 2, -9, 2, true), s.Item("s8_nipper", 2, -7, 2, true));
        var blue = s.Object<S18_BlueRobot>("blue_robot", 2, 0, -3, 2, 3);
        Set(blue, "m_bead", s.Shown("blue_bead", 2, 0, -3, false));
        Set(blue, "m_CoverClose", s.Object("blue_cover", 2, 0, -3));
        var blueOpen = s.Shown("blue_open", 2, 0, -3, false);
        s.Object<Obj_Item>("s8_idcard", 2, 0, 2, 1.5f, 1.5f, blueOpen.transform);
        Set(blue, "m_CoverOpen", blueOpen);
        var monster = SharedParts.Spine(s, "monster", 2, 4, 3, "ani_1").Add<S18_Monster>();
        Set(monster, "m_Spine_Monster", monster.GetComponent<Spine.Unity.SkeletonAnimation>());
        var bathOpen = s.Shown("bath_door_open", 2, 4, -1, false);
        monster.Affects(bathOpen);

        // The bathroom door: four screws, the cover, then the nipper cuts the wire.
        Set(bathDoor, "m_CoverCollider", Disabled(Collider(Button("Cover", bathDoor.transform, bathDoor, "Set_CoverClose"), 200, 200)));
        var panelOpen = Obj("CoverOpen", bathDoor.transform, false);
        Set(bathDoor, "m_CoverOpen", panelOpen);
        Set(bathDoor, "m_Wire_1", Button("Wire_1", panelOpen.transform, bathDoor, "Use_Wire_1"));
        Set(bathDoor, "m_Wire_2", Obj("Wire_2", panelOpen.transform, false));
        Set(bathDoor, "m_ScrewList", List(4, i => Button("Screw_" + i, bathDoor.transform, bathDoor, "Use_Screw_" + (i + 1))));
        opener[0].Affects(s.Shown("bath_panel_open", 2, 4, -3, false), bathOpen, s.Object("bath_door", 2, 4, -1),
            s.Shown("bath_light", 2, 8, 3, false), opener[4].gameObject);

        // The sink: the vacuum cleaner sucks out the coin.
        sink.Calls(sink, "Use_Hoover");
        Set(sink, "m_Spin_Hoover", Skeleton("Spine_Hoover", sink.transform));

        // The capsule machine: the coin in, two turns of the handle, the capsule with the bead.
        Set(gacha, "m_Pendant_A", Obj("Handle", gacha.transform).Holds(gacha, "Set_Press_Pendant_A", "Set_Release_Pendant_A"));
        Set(gacha, "m_CoinSlot_1", Button("CoinSlot_1", gacha.transform, gacha, "Set_Coin"));
        Set(gacha, "m_Coin", Obj("Coin", gacha.transform, false));
        Set(gacha, "m_CoinSlot_2", Obj("CoinSlot_2", gacha.transform, false));
        // The capsule lies behind the flap: it is seen, and taken, only with the flap open.
        var flapOpen = Button("GachaCoverOn", gacha.transform, gacha, "Set_CoverOn", false);
        Set(gacha, "m_Item_Gacha", PopupItem("s8_bead", flapOpen.transform, false).Calls(gacha, "Get_Item").gameObject);
        Set(gacha, "m_CoverOff", Button("GachaCoverOff", gacha.transform, gacha, "Set_CoverOff"));
        Set(gacha, "m_CoverOn", flapOpen);
        opener[2].Affects(s.Shown("gacha_coin", 2, -4, -3, false), s.Object("gacha_full", 2, -4, -3),
            s.Shown("gacha_out", 2, -4, -3, false), s.Object("gacha_closed", 2, -4, -4),
            s.Shown("gacha_open", 2, -4, -4, false), s.Shown("gacha_capsule", 2, -4, -4, false));

        // The knight's door: the spring brings out the pendant; turned, the desk moves off the safe
        // and the door to room 2.
        Collider(knightDoor.gameObject, 200, 200);
        knightDoor.Calls(knightDoor, "Set_Spring");
        Set(knightDoor, "m_Pendant_A", Obj("Pendant_A", knightDoor.transform, false).Holds(knightDoor, "Set_Press_Pendant_A", "Set_Release_Pendant_A"));
        opener[3].Affects(s.Object("desk_heavy", 1, 0, -3), s.Shown("desk_moved", 1, 2, -3, false),
            s.Object("wall_plain", 1, 4, 3), opener[6].gameObject, roomDoor.gameObject, opener[3].gameObject);

        // The crocodile: its six teeth pulled in order give the jewel.
        Set(crocodile, "m_Cover", Obj("Cover", crocodile.transform));
        var jewel = Obj("Jewel", crocodile.transform, false);
        PopupItem("s8_jewel", jewel.transform, true).Calls(crocodile, "Get_Item");
        Set(crocodile, "m_Jewel", jewel);
        Set(crocodile, "m_Crocodile", Obj("Crocodile", crocodile.transform));
        Set(crocodile, "m_CrocodileBite", Obj("CrocodileBite", crocodile.transform, false));
        Set(crocodile, "m_ToothList", List(6, i => Button("Tooth_" + i, crocodile.transform, crocodile, "Set_Tooth_" + (i + 1))));
        opener[4].Affects(s.Shown("crocodile_jewel", 2, 8, -3, false), s.Object("crocodile_mouth", 2, 8, -3));

        // The queen's crown: the jewel in it calms the knight.
        var crownJewel = s.Shown("crown_jewel", 1, 4, -3, false);
        crown.Calls(crown, "Use_Jewel");
        opener[5].Affects(crownJewel, s.Object("crown", 1, 4, -3), s.Shown("crown_empty", 1, 4, -3, false));
        knight.Affects(crownJewel);

        // The bear safe: 4 7 3 2 opens the bag with the doll's house key.
        var bag = Obj("Blue", safe.transform, false);
        PopupItem("s8_key", bag.transform, true);
        Set(safe, "m_Blue", bag);
        Set(safe, "m_NumImageList", Sprites("S18_Num", 10));
        Set(safe, "m_NumList", List(4, i => Button("Num_" + i, safe.transform, safe, "Touch_NumPad_" + (i + 1)).Add<UI2DSprite>()));
        Button("Check", safe.transform, safe, "SolutionCheck");
        opener[6].Affects(s.Object("bear", 1, 4, 3), s.Shown("bear_bag", 1, 4, 3, false),
            s.Object("bear_closed", 1, 4, 3), s.Shown("bear_done", 1, 4, 3, false));

        // The exit lever: the card, the stick, the pull bring out the clear door.
        lever.Calls(lever, "Use_Card");
        Set(lever, "m_Red", Obj("Red", lever.transform));
        Set(lever, "m_Green", Obj("Green", lever.transform, false));
        Set(lever, "m_Door", Obj("Door", lever.transform));
        Set(lever, "m_LeverCollider", Button("LeverCollider", lever.transform, lever, "Use_Lever", false));
        Set(lever, "m_Lever", Button("Lever", lever.transform, lever, "Use_LeverMove", false));
        Set(lever, "m_LeverOn", Obj("LeverOn", lever.transform, false));
        opener[7].Affects(s.Object("lever_red", 1, 8, 3), s.Shown("lever_stick", 1, 8, 3, false),
            s.Shown("lever_on", 1, 8, 3, false), s.Object("exit_wall", 1, 8, -2), clearDoor.gameObject, opener[7].gameObject);
    }
}
