// Stage 7: room 1 (the mouse and the storage door), room 2 (clock, dial lock, bookcase lights,
// lever dial), room 3 (the rope and its box), room 4 behind the bookcase door (the gas vent and the
// pendant lock of the clear door).
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage7(Stage s)
    {
        // Room 1: cheeses and the cuckoo in the cupboards, the mouse that guards the storage key.
        var cheese1 = s.Item("s7_sheese_1", 1, -9, 3, true);
        s.Holder<Obj_Normal_repeat>("cupboard_1", 1, -9, -1, cheese1);
        var cheese2 = s.Item("s7_sheese_2", 1, -4, 3, true);
        s.Holder<Obj_Normal_repeat>("cupboard_2", 1, -4, -1, cheese2);
        var cuckoo = s.Item("s7_cuckoo", 1, 1, 3, true);
        s.Holder<Obj_Normal_repeat>("box_1", 1, 1, -1, cuckoo);

        var mouse = s.Popup<S7_Popup_1>("PopupMouse", 1, 5, -4, 2, 2);
        Collider(mouse.gameObject, 400, 400);
        mouse.Calls(mouse, "Set_Cheese");
        Set(mouse, "m_ItemCollider", PopupItem("s7_storge_key", mouse.transform, true).GetComponent<Collider2D>().Disabled());
        s.Door("Door_Room2", 1, 10, 0, "Next", 2);

        // Room 2: the clock shows the dial lock's code, the dial lock holds the bookcase key.
        var bird = s.Object("clock_bird", 2, -10, 5);
        var clock = s.Popup<S7_Popup_4>("PopupClock", 2, -10, 2, 2, 3);
        // The cuckoo goes on the clock; its four buttons work once it sits there.
        Collider(clock.gameObject, 200, 200);
        clock.Calls(clock, "Use_Key");
        var clockBird = Obj("Bird", clock.transform, false);
        Set(clock, "m_Bird", clockBird);
        for (int i = 1; i <= 4; i++) Button("Button_" + i, clockBird.transform, clock, "Set_Button_" + i);
        Set(clock, "m_BirdOn", Obj("BirdOn", clock.transform, false));
        s.Root.m_Obj_Popup[1].Affects(bird);
        var safe = s.Popup<S7_Popup_5>("PopupSafe", 2, -6, 2, 2, 2);
        var coverOn = Obj("CoverOn", safe.transform, false);
        PopupItem("s7_bookcase_key", coverOn.transform, true);
        Set(safe, "m_CoverOn", coverOn);
        Set(safe, "m_NumSpriteList", Sprites("S7_Num", 12));
        Set(safe, "m_NumList", List(4, i => Script<UI2DSprite>("Num_" + i, safe.transform)));
        Set(safe, "m_SolutionNumList", new List<int> { 0, 0, 0, 0 });
        for (int i = 1; i <= 4; i++) Button("Button_" + i, safe.transform, safe, "Set_Button_" + i);
        Button("Check", safe.transform, safe, "SolutionCheck");

        // The bookcase: its key shows the 5 x 5 lights; all lit opens the door to room 4.
        var puzzle = s.Popup<S7_Popup_3>("PopupPuzzle", 2, -1, 2, 2, 3);
        puzzle.gameObject.tag = "PuzzlePopup";
        Collider(puzzle.gameObject, 200, 200);
        puzzle.Calls(puzzle, "Use_Key");
        var buttons = Obj("ButtonList", puzzle.transform, false);
        Set(puzzle, "m_ButtonListObj", buttons);
        Set(puzzle, "m_ButtonSpriteList", List(25, i => Button("Button_" + i / 5 + "_" + i % 5, buttons.transform, puzzle, "Touch_Button_" + i / 5 + "_" + i % 5).Add<UI2DSprite>()));
        var dough = s.Object<S7_Dough>("DoughObj", 4, -6, 3, 3, 2);
        var gasDoor = s.Door("Door_Room2_2", 2, 10, 0, "Next", 4, true);
        gasDoor.Affects(dough.gameObject);
        s.Root.m_Obj_Popup[3].Affects(s.Object("bookcase_button", 2, -1, 5), s.Object("bookcase_1", 2, -1, -3),
            s.Shown("bookcase_2", 2, -1, -3, false), gasDoor.gameObject);

        // The lever: placed and turned three times round, it brings up the door to room 3.
        var knife = s.Item("s7_knife_2", 2, 3, 3, true);
        s.Holder<Obj_Normal_repeat>("draw_1", 2, 3, -1, knife);
        var lever = s.Item("s7_lever", 2, 7, 3, true);
        s.Holder<Obj_Normal_repeat>("box_2_1", 2, 7, -1, lever);
        var leverPopup = s.Popup<S7_Popup_2>("PopupLever", 2, 5, -5, 2, 2);
        Collider(leverPopup.gameObject, 200, 200);
        leverPopup.Calls(leverPopup, "Set_Pendant");
        var leverPendant = Obj("Pendant_A", leverPopup.transform, false);
        Set(leverPopup, "m_Pendant_A", leverPendant);
        leverPendant.Holds(leverPopup, "Set_Press_Pendant_A", "Set_Release_Pendant_A");
        var room3Door = s.Door("Door_Room3", 2, -6, -4, "Next", 3);
        room3Door.gameObject.SetActive(false);
        s.Root.m_Obj_Popup[4].Affects(s.Object("lever_button", 2, 5, -2), s.Object("lever_1", 2, 5, -6),
            s.Shown("lever_2", 2, 5, -6, false), s.Object("wall_3", 2, -6, -4), room3Door.gameObject);

        // Room 3: the knife cuts the rope, the fallen box holds the dough; the pendant is there too.
        var doughItem = s.Item("s7_dough", 3, -6, -3, true);
        var box = s.Holder<Obj_Normal_repeat>("box_3_4", 3, -2, -3, doughItem);
        box.gameObject.SetActive(false);
        var rope = s.Object<S7_Rope>("Rope", 3, -2, 3, 1, 4);
        Set(rope, "m_RopeCollider", rope.GetComponent<Collider2D>());
        Set(rope, "m_Rope_2", s.Object("rope_2", 3, -2, 3));
        Set(rope, "m_Box3_1", s.Object("box_3_hanging", 3, -2, 0));
        Set(rope, "m_Rope_1", s.Shown("rope_1", 3, -2, 5, false));
        Set(rope, "m_Box3_2", box.gameObject);
        var pendant = s.Item("s7_pendant", 3, 5, 3, true);
        s.Holder<Obj_Normal_repeat>("room3_box_1", 3, 5, -1, pendant);
        s.Door("Door_Room3_Back", 3, 0, -6, "Prev", 2);

        // Room 4: the gas vent, the way back, and the pendant lock that frees the clear door.
        Set(dough, "m_Collider2D", dough.GetComponent<Collider2D>());
        Set(dough, "m_Gas", Skeleton("Gas", dough.transform, false));
        Set(dough, "m_Dough", s.Shown("dough_seal", 4, -6, 3, false));
        var back = s.Door("Door_Room4", 4, 0, -6, "Prev", 2);
        back.Affects(dough.gameObject);
        var clearLock = s.Popup<S7_Popup_6>("PopupClearDoor", 4, 4, -2, 2, 2);
        clearLock.Calls(clearLock, "Set_Pendant");
        clearLock.m_Pendant = Obj("Pendant", clearLock.transform, false);
        clearLock.m_Pendant.Holds(clearLock, "Set_Press_Pendant_A", "Set_Release_Pendant_A");
        var clear = s.Door("Door_Clear", 4, 9, 0, "Clear", 1, true);
        s.Root.m_Obj_Popup[5].Affects(s.Shown("clear_button", 4, 4, 2, false), clear.gameObject);
    }
}
