// Stage 10 (chapter 1, stage 10). Room 1: a locked shotgun case and a door whose lock is shot
// open. Room 2: the elevator (basement, first floor, and the second floor once its missing button
// is fitted; the second-floor door is the exit). Room 3, the basement: a screwed cover over a lever
// panel, a developing tray, a lamp desk, a floor-button lock, a keypad and the gun safe holding a
// laser box.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage10(Stage s)
    {
        // ---------- room 1 ----------
        s.Holder<Obj_Normal_repeat>("box1_1", 1, -10, -3, s.Item("s10_key", 1, -10, 0, true));
        s.Holder<Obj_Normal_repeat>("drawer_1", 1, -4, -3, s.Item("s10_driver", 1, -4, 0, true));

        var shotgun = s.Object<S10_Shotgun>("Shotgun", 1, 3, 2, 4, 2);
        Set(shotgun, "m_Lock_1", s.Shown("Shotgun_Lock_1", true));
        Set(shotgun, "m_Lock_2", s.Shown("Shotgun_Lock_2", false));
        Set(shotgun, "m_GunCollider", s.Item("s10_gun_1", 1, 3, 0).GetComponent<Collider2D>().Disabled());

        var lockSpine = Skeleton("Door_Room1_Lock", s.Root.transform).Playing("ani_1_1");
        s.Door("Door_Room1", 1, 12, 0, "Next", 2).Affects(lockSpine.gameObject);

        // ---------- room 2: the elevator, standing at the first floor ----------
        var floorBGs = new List<GameObject> { s.Shown("Elevator_B1", false), s.Shown("Elevator_1F", true), s.Shown("Elevator_2F", false) };
        var floorDoors = new List<GameObject>
        {
            s.Door("Door_B1", 2, 0, 0, "Prev", 3).gameObject,
            s.Door("Door_1F", 2, 0, 0, "Prev").gameObject,
            s.Door("Door_Room2_2_Clear", 2, 0, 0, "Clear").gameObject,
        };
        floorDoors[0].SetActive(false);
        floorDoors[2].SetActive(false);
        var elevatorDoor = Skeleton("Spine_ElevatorDoor", s.Root.transform);
        var buttonOn = s.Shown("Elevator_ButtonOn", false);
        var slot = s.Opens("Button_1_Collider", 2, -12, -2, 1.5f, 1.5f, look: false);
        for (int floor = 0; floor < 3; floor++)
        {
            var button = floor == 2
                ? s.Object<S10_ElevatorButton>("Button_2F", 2, -12, -2, 1, 1, slot.transform)
                : s.Object<S10_ElevatorButton>(floor == 0 ? "Button_B1" : "Button_1F", 2, -12, 2 - 2 * floor, 1, 1);
            Set(button, "m_FloorIndex", floor);
            Set(button, "m_SpineDoor", elevatorDoor);
            Set(button, "m_ButtonOn", buttonOn);
            Set(button, "m_DoorList", floorDoors);
            Set(button, "m_DoorBGList", floorBGs);
        }
        slot.transform.GetChild(0).gameObject.SetActive(false);

        // ---------- room 3: the basement ----------
        s.Door("Door_Back", 3, 12.5f, 3, "Prev", 2);

        var levers = s.Popup<S10_Popup_1_Puzzle>("TrickCoverPuzzle", 3, -12, 2, 3, 3);
        var laser = s.Popup<S10_Popup_2>("Popup_Lazer", 3, 8, 3, 2, 2);
        var tray = s.Popup<S10_Popup_3>("Popup_Tray", 3, -6, -4, 3, 2);
        var desk = s.Popup<S10_Popup_4>("Popup_Desk", 3, 0, -4, 3, 2);
        var keypad = s.Popup<S10_Popup_5>("PopupGunCasePuzzle", 3, 4, 3, 2, 2);
        var openers = s.Root.m_Obj_Popup;

        // The cover over the lever panel, screwed shut.
        var cover = s.Object<S10_LockDoor>("LockDoor", 3, -12, 2, 3, 3);
        Set(cover, "m_Screw", s.Shown("LockDoor_Screw", true));
        Set(cover, "m_Cover_1", s.Shown("LockDoor_Cover_1", true));
        Set(cover, "m_Cover_2", s.Shown("LockDoor_Cover_2", false));
        Set(cover, "m_Popup", openers[0].gameObject);
        openers[0].gameObject.SetActive(false);
        // Solving the levers lights the lamp: the lens on it and its shadow show.
        openers[0].Affects(s.Item("s10_lens", 3, -8, 4, true).gameObject, s.Shown("Lamp_Shadow", false));

        s.Holder<Obj_Normal_repeat>("Room3_drawer_1", 3, -12, -4, s.Item("s10_paper_1", 3, -12, -1, true));
        s.Holder<Obj_Normal_repeat>("box2_1", 3, 12, -4, s.Item("s10_tweezers", 3, 12, -1, true));

        // The floor buttons, numbered 0 to 3 from the left, and the hatch under the pendant.
        var floorLock = Obj("FloorPuzzle", s.Root.transform).Add<S10_FloorPuzzle>();
        var hatch = Skeleton("Spine_SubDoor", s.Root.transform).Playing("ani_2_1");
        Set(floorLock, "m_SubDoor", hatch);
        Set(floorLock, "m_Pandent", s.Item("s10_pandent", 3, 0, 5).GetComponent<Collider2D>().Disabled());
        var floorButtons = new List<Collider2D>();
        for (int i = 0; i < 4; i++)
        {
            var button = s.Object<S10_FloorPuzzleButton>("FloorButton_" + i, 3, -3 + 2 * i, 1, 1.5f, 1);
            Set(button, "m_Index", i);
            Set(button, "m_S10_FloorPuzzle", floorLock);
            floorButtons.Add(button.GetComponent<Collider2D>());
        }
        Set(floorLock, "m_ButtonColliderList", floorButtons);

        // The gun safe opens once the keypad is solved; the laser box inside becomes touchable.
        var safe = s.Opens("gunsafe_door_1", 3, 8, 3, 4, 4, look: false);
        Obj("gunsafe_door_2", safe.transform, false);
        openers[1].GetComponent<Collider2D>().enabled = false;
        var keypadOpen = s.Shown("GunCase_Open", false);
        safe.Affects(openers[1].gameObject, keypadOpen);
        openers[1].Affects(s.Shown("Laser_Plate", true), s.Shown("Laser_Board_Shadow", true));
        openers[3].Affects(s.Shown("Desk_Lens", false), s.Shown("Desk_LensOn", false), s.Shown("Desk_Paper", false), s.Shown("Desk_SolutionPaper", false), s.Shown("Desk_Clue", false));
        openers[4].Affects(s.Shown("GunCase_Pandent", false), keypadOpen);

        // ---------- the popups ----------
        var leverEnd = Obj("LeverEndY", levers.transform, 0, 100);
        Set(levers, "m_LeverEndY", leverEnd.transform);
        // Each lever is held, dragged up and let go.
        Set(levers, "m_Lever_List", List(4, i =>
        {
            var lever = Obj("Lever_" + (i + 1), levers.transform, -240 + 160 * i, -155);
            Collider(lever, 40, 60);
            lever.Holds(levers, "Lever_" + (i + 1) + "_Press", "Lever_" + (i + 1) + "_Release");
            return lever.transform;
        }));
        Set(levers, "m_Led_List", List(4, i => Obj("Led_" + (i + 1), levers.transform, false)));
        PopupItem("s10_solution", levers.transform, true).Calls(levers, "Get_Item");

        Collider(laser.gameObject, 400, 300);
        // The box is the button the gun is used on, off with its collider once the laser fires.
        laser.Calls(laser, "Set_UseGun");
        Set(laser, "m_SpineLazer", Skeleton("Spine_Lazer", laser.transform));
        Set(laser, "m_KeyCollider", PopupItem("s10_button", laser.transform, true).Calls(laser, "Get_Item").GetComponent<Collider2D>().Disabled());

        tray.Calls(tray, "Set_UseSolution");
        Set(tray, "m_Solution", Obj("Solution", tray.transform, false));
        Set(tray, "m_Paper", Obj("Paper", tray.transform, false));
        Set(tray, "m_SolutionPaper", Obj("SolutionPaper", tray.transform, false));

        // The desk: the lens goes on the lamp, the paper under it; the switch flips on and off.
        foreach (var part in new[] { "m_Paper", "m_SolutionPaper", "m_LensSolutionPaper", "m_Lens", "m_LensOn" })
            Set(desk, part, Obj(part.Substring(2), desk.transform, false));
        Set(desk, "m_SwitchOff", Button("SwitchOff", desk.transform, desk, "Set_UseSwitch"));
        Set(desk, "m_SwitchOn", Button("SwitchOn", desk.transform, desk, "Set_UseSwitch", false));
        Button("Lamp", desk.transform, desk, "Set_UseLens");
        Button("Plate", desk.transform, desk, "Set_UsePaper");

        // The keypad takes the pendant, which shows its number keys; its yellow and green
        // buttons switch the colour of the numbers. Each is held and let go.
        keypad.Calls(keypad, "Use_Pandent");
        Set(keypad, "m_Pandent", Obj("Pandent", keypad.transform, false));
        var numButtons = Obj("NumButtons", keypad.transform, false);
        Set(keypad, "m_NumButtonObj", numButtons);
        Set(keypad, "m_NumButtonList", List(10, i =>
        {
            var key = Button("NumButton_" + i, numButtons.transform, keypad, "Touch_NumPad_" + i);
            key.Holds(keypad, "Touch_NumPad_" + i + "_Press", "Release_NumButton");
            return key.transform;
        }));
        foreach (var colour in new[] { "Yellow", "Green" })
        {
            var button = Button(colour + "Button", keypad.transform, keypad, "Touch_" + colour + "Button", colour == "Yellow");
            button.Add<UI2DSprite>();
            button.Holds(keypad, "Touch_" + colour + "Press", "Touch_" + colour + "Release");
            Set(keypad, "m_" + colour + "Button", button);
        }
        Set(keypad, "m_NumList", List(6, i => Script<UI2DSprite>("Num_" + i, keypad.transform, false)));
        Set(keypad, "m_NumImageList", Sprites("num", 10));
        Set(keypad, "m_ScreenError", Script<UI2DSprite>("ScreenError", keypad.transform, false));
        Set(keypad, "m_ScreenNum", Obj("ScreenNum", keypad.transform));
        Set(keypad, "m_ScreenOpen", Obj("ScreenOpen", keypad.transform, false));
        Set(keypad, "m_AnimationCurve", Rise());
    }
}
