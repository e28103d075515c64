// Stage 13 (chapter 2, stage 3): the fairground. Room 1 holds the dart, the balloon with the first
// key, the locker and the monster; room 2 the ticket machine, the race and mole games, the button
// board and the clown; room 3 Dracula, the crank board and the girl ghost before the exit.
using System;
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Stages
{
    /// <summary>
    /// Builds the whole fairground into the given Stage, room by room. Each popup or object is
    /// created first, and its named fields are then filled through Set, so every part a field
    /// refers to must exist before its Set call.
    /// </summary>
    static void Stage13(Stage s)
    {

        // ---------- room 1 ----------
        s.Item("s3_dart", 1, -9, -4);
        // Created before the balloon so that Hides can take it; the key sits at the balloon's x,
        // three units above it.
        var key1 = s.Item("s3__key1", 1, -6, 3, true);
        var balloon = s.Opens("balloon_1", 1, -6, 0, look: false).Hides(key1);
        // The popped balloon is a child of the balloon, created with false like the other second
        // states in this method.
        Obj("balloon_pop", balloon.transform, false);

        var mask = s.Item("s3_mask", 1, -1, 3, true);
        var button1 = s.Item("s3_button_1", 1, 1, 3, true);
        // A repeatable object in room 1 that hides both the mask and the first switchboard button.
        var locker = s.Object<Obj_Normal_repeat>("locker_1", 1, 0, 0, 2, 3);
        locker.Hides(mask, button1);

        var monster = s.Object<S13_Monster>("Monster", 1, 5, 0, 2, 3);
        // Playing starts the monster on ani_3_1, and the same skeleton is handed to the monster
        // under m_Spine_Monster.
        var monsterSpine = Skeleton("Spine_Monster", monster.transform).Playing("ani_3_1");
        Set(monster, "m_Spine_Monster", monsterSpine);

        s.Door("Door_Room1", 1, 10, 0, "Next", 2);

        // ---------- room 2 ----------
        s.Door("Door_Room2_Prev", 2, -11, -5, "Prev");
        // Buttons 3 and 5 lie in room 2, while button 1 comes from the locker in room 1; these
        // three match the switchboard_button_1, _3 and _5 objects below.
        s.Item("s3_button_3", 2, -11, 4);
        s.Item("s3_button_5", 2, -8, 4);
        s.Item("s3_chain", 2, -5, 4);

        var ticket = s.Popup<S13_Popup_1>("Popup_Ticket", 2, -8, 0, 2, 2);
        Set(ticket, "m_Item_Hammer", PopupItem("s3_hammer", ticket.transform, false).gameObject);
        Set(ticket, "m_Item_Key", PopupItem("s3_key2", ticket.transform, false).gameObject);
        Set(ticket, "m_Item_Ironball", PopupItem("s3_ironball_1", ticket.transform, false).gameObject);
        // List(3, ...) runs i from 0 to 2, giving Button_Off_0 to Button_Off_2.
        Set(ticket, "m_Button_Off_List", List(3, i => Obj("Button_Off_" + i, ticket.transform, false)));
        var handOut = new[] { "Use_Button_Hammer", "Use_Button_Key", "Use_Button_Ironball" };
        // handOut[i] ties each lit button to its prize, so handOut must keep three names in the
        // same order as the three popup items; for example, Button_On_1 calls Use_Button_Key.
        Set(ticket, "m_Button_On_List", List(3, i => Button("Button_On_" + i, ticket.transform, ticket, handOut[i], false)));
        Button("Ticket_Slot", ticket.transform, ticket, "Use_Ticket");
        Button("Buttons_Unlit", ticket.transform, ticket, "Use_Button_OffSound");

        var race = s.Popup<S13_Popup_3>("Popup_Race", 2, -5, 0, 2, 2);
        Set(race, "m_Spine_StartNum", Skeleton("Spine_StartNum", race.transform, false));
        var enemy = Skeleton("Spine_Enemy", race.transform);
        // The two racers start near x -250, the enemy 60 units above the centre line and the
        // player 60 below it, one lane each.
        enemy.transform.localPosition = new Vector3(-249.8f, 60, 0);
        var player = Skeleton("Spine_Player", race.transform);
        player.transform.localPosition = new Vector3(-250.5f, -60, 0);
        Set(race, "m_Spine_Enemy", enemy);
        Set(race, "m_Spine_Player", player);
        Set(race, "m_Error", Script<UI2DSprite>("Error", race.transform, false));
        Set(race, "m_Success", Obj("Success", race.transform, false));
        Set(race, "m_Ticket", PopupItem("s3_ticket_red", race.transform, false).gameObject);
        Set(race, "m_AnimationCurve", Rise());
        Button("Start", race.transform, race, "Start_Button");
        Button("Left_Right", race.transform, race, "Left_Right_Button");

        var mole = s.Popup<S13_Popup_4>("Popup_Mole", 2, -2, 0, 2, 2);
        var digits = Sprites("Num", 10);
        Set(mole, "m_NumSpriteList", digits);
        // Substring(2) drops the "m_" prefix, so m_Time_Num10 is filled by a UI2DSprite named
        // Time_Num10.
        foreach (var d in new[] { "m_Time_Num10", "m_Time_Num1", "m_Score_Num10", "m_Score_Num1" })
            Set(mole, d, Script<UI2DSprite>(d.Substring(2), mole.transform));
        Set(mole, "m_Error", Obj("Error", mole.transform, false));
        Set(mole, "m_Success", Obj("Success", mole.transform, false));
        Set(mole, "m_Ticket", PopupItem("s3_ticket_blue", mole.transform, false).gameObject);
        var holes = List(6, i =>
        {
            // Six holes, Mole_0 to Mole_5. Each keeps a link back to the mole popup and gets its
            // own UIButton, whose click calls Set_Touch on that hole.
            var hole = Script<S13_Mole>("Mole_" + i, mole.transform);
            // Each mole starts on its pop-up clip, as S13_Mole checks it when touched.
            Set(hole, "m_Mole_Player", Skeleton("Mole_Player", hole.transform, false).Playing("ani_3_1_1"));
            Set(hole, "m_Mole_Enemy", Skeleton("Mole_Enemy", hole.transform, false).Playing("ani_3_2_1"));
            Set(hole, "m_S13_Popup_4", mole);
            hole.gameObject.Add<UIButton>().onClick.Add(new EventDelegate(hole, "Set_Touch"));
            return hole;
        });
        Set(mole, "m_Mole", holes);
        Button("Start", mole.transform, mole, "Button_Start");

        // The button board: its popup's steps show the placed buttons (0-2), open the board (3)
        // and take the iron ball out of it (4).
        var board = s.Popup<S13_Popup_2>("Popup_Switchboard", 2, 1, 0, 2, 2);
        // The room-side board objects below are children of this opener and are all passed to its
        // Affects call.
        var boardOpener = s.Opener();
        var boardOpen = s.Object("switchboard_open", 2, 1, -2.5f, 0, 0, boardOpener.transform);
        // The open board starts hidden; the iron ball in the list below is its child.
        boardOpen.SetActive(false);
        var boardRoom = new List<GameObject>
        {
            s.Object("switchboard_button_1", 2, 0.5f, 0, 0, 0, boardOpener.transform),
            s.Object("switchboard_button_3", 2, 1, 0, 0, 0, boardOpener.transform),
            s.Object("switchboard_button_5", 2, 1.5f, 0, 0, 0, boardOpener.transform),
            s.Object("switchboard_close", 2, 1, -2.5f, 0, 0, boardOpener.transform),
            boardOpen,
            s.Object("switchboard_ball", 2, 1, -2.5f, 0, 0, boardOpen.transform),
        };
        // Only the first three entries, the placed buttons 1, 3 and 5, are hidden here. The closed
        // cover stays shown, and the open board was already hidden just above.
        for (int i = 0; i < 3; i++) boardRoom[i].SetActive(false);
        boardOpener.Affects(boardRoom.ToArray());
        // Pop_1 to Pop_6 call Use_Button_1 to Use_Button_6. i % 2 == 1 is true for i = 1, 3 and 5,
        // so Pop_2, Pop_4 and Pop_6 get true and the other three get false.
        Set(board, "m_Pop_ButtonList", List(6, i => Button("Pop_" + (i + 1), board.transform, board, "Use_Button_" + (i + 1), i % 2 == 1)));
        Set(board, "m_Push_ButtonList", List(6, i => Obj("Push_" + (i + 1), board.transform, false)));
        // Each empty slot gets a button calling Use_Empty_A, Use_Empty_K or Use_Empty_R, stored
        // under m_Empty_A, m_Empty_K or m_Empty_R.
        foreach (var empty in new[] { "Empty_A", "Empty_K", "Empty_R" })
            Set(board, "m_" + empty, Button(empty, board.transform, board, "Use_" + empty));
        Set(board, "m_Error", Script<UI2DSprite>("Error", board.transform));
        var ball = Part<S13_Weapon>("s3_ironball_2", board.transform, false);
        // The board's success state is the iron ball itself, which calls Get_Item on the board.
        Set(board, "m_Success", ball.Calls(board, "Get_Item").gameObject);
        Set(board, "m_CoverClose", Obj("CoverClose", board.transform, true));
        Set(board, "m_CoverOpen", Obj("CoverOpen", board.transform, false));
        Set(board, "m_AnimationCurve", Rise());

        // The clown takes one thing at a time: the chain or the first iron ball can be taken back,
        // the second iron ball opens it on the secret pendant.
        var clown = s.Object<S13_Clown>("Clown", 2, 6, 0, 2, 3);
        // The clown is given the Collider2D found on its own object.
        Set(clown, "m_Collider2D", clown.GetComponent<Collider2D>());
        Set(clown, "m_Clown_1", Obj("Clown_1", clown.transform));
        Set(clown, "m_Clown_2", Obj("Clown_2", clown.transform, false));
        Set(clown, "m_Clown_3", Obj("Clown_3", clown.transform, false));
        Set(clown, "m_Clown_3_Open", Obj("Clown_3_Open", clown.transform, false));
        Func<string, float, MonoBehaviour> clownItem = (name, y) =>
        {
            // Only names starting with s3_ironball_2 become S13_Weapon. The chain and the first
            // iron ball become Obj_Item, and only those two affect the clown object. All three
            // start hidden at y 2.5 over the clown.
            var it = name.StartsWith("s3_ironball_2") ? (MonoBehaviour)s.Object<S13_Weapon>(name, 2, 6, y, 1.5f, 1.5f)
                : s.Object<Obj_Item>(name, 2, 6, y, 1.5f, 1.5f);
            if (it is Obj_Item found) found.Affects(clown.gameObject);
            it.gameObject.SetActive(false);
            return it;
        };
        Set(clown, "m_Item_Chain", clownItem("s3_chain_clown", 2.5f).gameObject);
        Set(clown, "m_Item_Ironball_1", clownItem("s3_ironball_1_clown", 2.5f).gameObject);
        Set(clown, "m_Item_Ironball_2", clownItem("s3_ironball_2_clown", 2.5f).gameObject);
        var pendant = s.Item("c2_hidden_pendant", 2, 6, -3, true);
        // Marks the pendant as the secret item before it becomes the clown's m_Item_Secret.
        Set(pendant, "b_isSecretItem", true);
        Set(clown, "m_Item_Secret", pendant.gameObject);

        s.Door("Door_Room2", 2, 10, 0, "Next", 3);

        // ---------- room 3 ----------
        s.Door("Door_Room3_Prev", 3, -11, -5, "Prev", 2);

        var dracula = s.Object<S13_Dracula>("Dracula", 3, -7, 0, 2, 3);
        var draculaSpine = Skeleton("Spine_Dracula", dracula.transform).Playing("ani_2_1");
        Set(dracula, "m_Spine_Dracula", draculaSpine);
        Set(dracula, "m_Spine_Ironball", Obj("Spine_Ironball", dracula.transform, false));

        // The crank board: the first tap opens its wall (0 -> 1); the handle shows (2), and two
        // turns open it (3) on the sword (5).
        var crank = s.Popup<S13_Popup_5>("Popup_Handleboard", 3, -2, 0, 2, 2);
        var crankOpener = s.Opener();
        // The popup takes the lever while its collider is on; the handle is then held and turned.
        Collider(crank.gameObject, 200, 200);
        // Tapping the popup itself calls its own Set_Pendant.
        crank.Calls(crank, "Set_Pendant");
        // These fields are assigned directly rather than through Set.
        crank.m_Handle = Obj("Handle", crank.transform, false);
        crank.m_Handle.Holds(crank, "Set_Press_Pendant_A", "Set_Release_Pendant_A");
        // The Done object is what fills m_Error.
        crank.m_Error = Obj("Done", crank.transform, false);
        crank.m_Cur = Obj("Cur", crank.transform, true);
        var sword = s.Item("s3_sword", 3, -2, 4, true);
        var crankRoom = new List<GameObject>
        {
            s.Object("handleboard_wall", 3, -2, 0, 0, 0, crankOpener.transform),
            s.Object("handleboard_wall_open", 3, -2, 0, 0, 0, crankOpener.transform),
            s.Object("handleboard_handle", 3, -2, 0, 0, 0, crankOpener.transform),
            s.Object("handleboard_open", 3, -2, 0, 0, 0, crankOpener.transform),
            Skeleton("Spine_Handleboard", crankOpener.transform).gameObject,
            sword.gameObject,
        };
        // Indices 1 to 3 (the open wall, the handle and the open board) start hidden. The closed
        // wall, the skeleton and the sword stay as created.
        for (int i = 1; i < 4; i++) crankRoom[i].SetActive(false);
        crankOpener.Affects(crankRoom.ToArray());

        var ghost = s.Object<S13_GirlGhost>("GirlGhost", 3, 3, 0, 2, 3);
        var ghostSpine = Skeleton("Spine_GirlGhost", ghost.transform).Playing("ani_4_1");
        Set(ghost, "m_Spine_GirlGhost", ghostSpine);

        var exit = s.Door("Door_Room3_Clear", 3, 9, 0, "Clear");
        // The exit door starts with its collider off; the same collider is then handed to the girl
        // ghost, the only object here given it.
        exit.GetComponent<Collider2D>().enabled = false;
        Set(ghost, "m_ClearDoorCollider", exit.GetComponent<Collider2D>());
    }
}
