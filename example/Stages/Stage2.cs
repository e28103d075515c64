// Stage 2 (chapter 1, stage 2): a control room and a machine room. The phone wakes the monitor,
// whose block puzzle powers the bell that opens the way down; below, the arrow puzzle of the press,
// the plant pot, the steel plate's number lock and the gas machine lead to the press's key for the
// exit. The secret card from stage 1 opens the secret door.
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage2(Stage s)
    {
        // ---------- room 1 ----------
        s.Object<Obj_Normal_repeat>("cabinet_1", 1, -9, -3, 2, 2).Hides(s.Item("s2_phone_2", 1, -9, -1));
        s.Object<Obj_Normal_repeat>("cabinet_2", 1, -5, -3, 2, 2);
        s.Object<Obj_Normal_repeat>("distributingboard_1", 1, 9, 3, 2, 2);
        var historyboard = s.Shown("historyboard", 1, 0, 4, false);
        var bellLamp = s.Shown("bell_lamp", 1, 5, 4, false);
        var doorRoom1 = s.Door("Door_Room1", 1, 10, -1, "Next", 2, true).Affects(historyboard);
        doorRoom1.GetComponent<Collider2D>().enabled = false;
        var secretDoor = s.Door("Door_SecretClear", 1, -11, -1, "SecretClear", 1, true);

        // The monitor: the phone wakes it, and its block puzzle shows the history board and
        // powers the bell.
        var monitor = s.Opens("monitor_1", 1, 0, 1, 3, 2, look: false);
        var blocks = s.Popup<S2_PuzzlePopup_1>("monitor_2", 1, 0, 1, 3, 2);
        blocks.tag = "PuzzlePopup";
        s.Opener().Off().Affects(historyboard, bellLamp).transform.SetParent(monitor.transform, true);
        s.Opener().gameObject.SetActive(false);
        Set(blocks, "m_BlockList", List(16, i => Button("Block_" + (i + 1), blocks.transform, blocks, "Touch_Block_" + (i + 1)).transform));
        Set(blocks, "m_SuccessObj", Obj("Solved", blocks.transform, false));

        // The bell: with its lamp on, the button inside opens the door down.
        var bell = s.Popup<S2_Popup_2>("bell_1", 1, 5, 1, 2, 2);
        s.Opener().Affects(bellLamp, doorRoom1.gameObject);
        Set(bell, "m_OnButton", Obj("OnButton", bell.transform, false));
        Button("Button", bell.transform, bell, "Use_Buttom");

        // The card reader: the secret card used on it opens the secret door.
        var reader = s.Popup<S2_Popup_1>("cardpos_light_1", 1, -8, 2, 1, 1);
        reader.Calls(reader, "Use_SecretKey");
        s.Opener().Affects(secretDoor.gameObject);
        Set(reader, "m_GreenLight", Obj("GreenLight", reader.transform, false));

        // ---------- room 2 ----------
        s.Door("Door_Room2", 2, -11, -1, "Prev", 1);
        s.Door("Door_Clear", 2, 11, -1, "Clear");
        s.Object<Obj_Normal_repeat>("draw_1", 2, -7, -4, 2, 1.5f).Hides(s.Item("s2_sponge", 2, -7, -2.5f));
        s.Object<Obj_Normal_repeat>("draw_3", 2, -7, -6, 2, 1);
        s.Object<Obj_Normal_repeat>("box_1", 2, -9, 5, 2, 1.5f);
        s.Object<Obj_Normal_repeat>("box_3_2", 2, -6, 5, 2, 1.5f);
        s.Object<Obj_Normal_repeat>("box_2_2", 2, -3, 5, 2, 1.5f);

        // The press: the arrow puzzle opens it and gives the helmet.
        var arrows = s.Popup<S2_PuzzlePopup_2>("machinepress_1", 2, 4, 2, 2, 2);
        arrows.tag = "PuzzlePopup";
        var pressOpen = s.Shown("machinepress_1_open", 2, 4, 2, false);
        s.Opener().Affects(s.Shown("machinepress_1_closed", 2, 4, 2, true), pressOpen);
        Set(arrows, "m_ArrowList", List(4, i => Obj("Arrow_" + (i + 1), arrows.transform).transform));
        for (int i = 1; i <= 4; i++) Button("Stop_" + i, arrows.transform, arrows, "Stop_Button_" + i);
        var helmet = PopupItem("s2_helmet", arrows.transform, false);
        Set(arrows, "m_SuccessObj", helmet.gameObject);

        // The plant pot in the dark: the helmet's lamp, then the sponge, uncover the pincers.
        var plant = s.Popup<S2_Popup_3>("flowerpot_1", 2, -4, 2, 2, 2, "Room1_Popup_1");
        plant.m_Collider2D = Collider(Button("Plant", plant.transform, plant, "Select_Dark"), 200, 200);
        plant.m_GameObjectList = List(5, i => Obj(new[] { "LightUp", "Pleer", "Dark", "Success", "LightOn" }[i], plant.transform, i == 0));
        PopupItem("s2_pincers", plant.m_GameObjectList[3].transform, true);

        // The steel plate hides the number of the box's lock, 7739; the box holds the press key.
        var plate = s.Opens("steelplate_1", 2, 0, 4, look: false);
        Obj("steelplate_code", plate.transform, false);
        var boskey = s.Item("s2_boskey_1", 2, 0, -3);
        boskey.gameObject.SetActive(false);
        var box = s.Popup<S2_PuzzlePopup_3>("box_1_1", 2, 0, -4.5f, 2, 1);
        s.Opener().Affects(boskey.gameObject).gameObject.Add<SpriteRenderer>();
        // Its four wheels are buttons; its lock button, held down until let go, checks the number.
        var buttons = Button("LockButtons", box.transform, box, "SolutionCheck");
        buttons.Holds(box, "Press_Lock", "Release_Lock");
        Set(box, "m_ButtonUp", Obj("ButtonUp", buttons.transform));
        Set(box, "m_ButtonDown", Obj("ButtonDown", buttons.transform, false));
        Set(box, "m_CoverOpen", Obj("CoverOpen", box.transform, false));
        Set(box, "m_NumList", List(4, i => Button("Num_" + i, box.transform, box, "Touch_NumPad_" + (i + 1)).Add<UI2DSprite>()));
        Set(box, "m_NumImageList", Sprites("num", 10));

        // The papers hide the SIM card that the phone takes.
        var usim = s.Item("s2_usim", 2, -9, 0);
        usim.GetComponent<Collider2D>().enabled = false;
        var papers = s.Object<S2_Papers>("papers_1", 2, -9, 0, 2, 1.5f).Off();
        Set(papers, "m_Usim", usim.GetComponent<Collider2D>());

        // The gas machine: only with the press open does the phone stop it and clear its gas from
        // the second press, which the press key opens to give the exit key.
        var gas = s.Object("Machine_Gas", 2, 8, -3, 4, 4);
        gas.transform.position += new Vector3(0, 0, -1);
        var machine = s.Opens("Machine", 2, 8, 2, look: false).Affects(pressOpen, gas);
        Obj("Machine_Off", machine.transform, false);
        var press2 = s.Opens("machinepress_2", 2, 8, -3, look: false).Hides(s.Item("s2_machin_key", 2, 8, 0));
        Obj("machinepress_2_open", press2.transform, false);
    }
}
