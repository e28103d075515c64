// Stage 14 (chapter 2, stage 4): the tomb. Room 1 holds the glass with the extinguisher, the sand
// and the bag, the drawing of the floor code, the two levers and the floor digits, and the frame
// that takes the secret pendant; room 2 the coffin, the scorpion's slabs and the glass case whose
// pillar works the two doors; room 3 the slab wall, the pillars, the pyramid and the exit.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage14(Stage s)
    {

        // ---------- room 1 ----------
        s.Item("s4_hammer", 1, -11, 4);
        var extinguisher = s.Item("s4_extinguisher", 1, -11, -3.5f);
        extinguisher.GetComponent<Collider2D>().enabled = false;
        var glass = s.Opens("glass_1", 1, -11, 0, look: false).Affects(extinguisher.gameObject);
        Obj("glass_broken", glass.transform, false);

        var key1 = s.Item("s4_key_1", 1, -7, -1.5f, true);
        var sand = s.Opens("sand_1", 1, -7, -4, 2, 1.5f, look: false).Hides(key1);
        Obj("sand_dug", sand.transform, false);

        var reagent = s.Item("s4_reagent", 1, -3, -1.5f, true);
        var bag = s.Object<Obj_Normal_repeat>("bag_2", 1, -3, -4, 2, 1.5f);
        bag.Hides(reagent);

        var drawing = s.Popup<S14_Popup_1>("Popup_Drawing", 1, -3, 4, 2, 2);
        Set(drawing, "m_Drawing_1", Obj("Drawing_1", drawing.transform, false));
        Button("Drawing", drawing.transform, drawing, "Use_Item");
        s.Opener().Affects(Obj("drawing_code", s.Opener().transform, false));

        s.Item("s4_lever", 1, -7, 4);

        // The floor digits, under covers until the second lever is pulled; the laser they switch
        // off guards the glass case of room 2.
        var floor = s.Object<S14_FloorPuzzle>("FloorPuzzle", 1, 6, -4, 6, 1.5f);
        var laser = s.Object("Glass_Laser", 2, 4, 0);
        var digits = List(4, i =>
        {
            var b = s.Object<S14_FloorPuzzleButton>("FloorButton_" + (i + 1), 1, 3.5f + 1.5f * i, -4, 1, 1, floor.transform);
            b.GetComponent<Collider2D>().enabled = false;
            Set(b, "m_Num_SpriteList", Sprites("FloorNum", 10));
            Set(b, "m_Num_SpriteRenderer", b.gameObject.Add<SpriteRenderer>());
            return b;
        });
        Set(floor, "m_FloorButton_ScriptList", digits);
        Set(floor, "m_FloorButton_ColliderList", digits.ConvertAll(b => b.GetComponent<Collider2D>()));
        Set(floor, "m_FloorButton_CoverList", digits.ConvertAll(b => Obj("Cover", b.transform)));
        Set(floor, "m_Glass_Laser", laser);

        // The second lever: placed, pulled (the floor covers open), taken back.
        var lever2 = s.Popup<S14_Popup_2>("Popup_Lever_2", 1, 1, 4, 2, 2);
        var lever2Opener = s.Opener();
        Set(lever2, "m_Lever_1", Obj("Lever_1", lever2.transform, false));
        Set(lever2, "m_Lever_2", Obj("Lever_2", lever2.transform, false));
        Set(lever2, "m_Lever_3", Obj("Lever_3", lever2.transform, false));
        Set(lever2, "m_Led_Red", Obj("Led_Red", lever2.transform));
        Set(lever2, "m_Led_Green", Obj("Led_Green", lever2.transform, false));
        Button("Lever", lever2.transform, lever2, "Use_Item");
        lever2Opener.Affects(
            Obj("lever2_placed", lever2Opener.transform, false), Obj("lever2_pulled", lever2Opener.transform, false),
            Obj("floor_cover", lever2Opener.transform, 5, -8, true), Obj("floor_open", lever2Opener.transform, 5, -8, false),
            floor.gameObject);

        // The burning lever: put out, it opens its popup, whose pull checks the floor digits.
        var lever = s.Popup<S14_Popup_3>("Popup_Lever", 1, 1, 0, 2, 2);
        var leverCollider = s.Opener().GetComponent<Collider2D>();
        leverCollider.enabled = false;
        // The lever is the popup itself, its collider off once a pull has worked.
        Collider(lever.gameObject, 200, 200);
        lever.Calls(lever, "Use_Lever");
        Set(lever, "m_Lever_1", Obj("Lever_1", lever.transform));
        Set(lever, "m_Lever_2", Obj("Lever_2", lever.transform, false));
        Set(lever, "m_Led_Red", Obj("Led_Red", lever.transform));
        Set(lever, "m_Led_Green", Obj("Led_Green", lever.transform, false));
        var fire = s.Object<S14_LeverObject>("Lever_Fire", 1, 1, 0, 2, 2);
        Set(fire, "m_Spine_Fire", Skeleton("Spine_Fire", fire.transform).gameObject);
        Set(fire, "m_Popup_LeverCollider", leverCollider);
        Set(fire, "m_Item_slab_3", s.Item("s4_slab_3", 1, 1, -4, true).gameObject);

        // The frame that takes chapter 2's secret pendant and opens the secret door.
        var secretDoor = s.Door("Door_SecretClear", 1, 10, -4.5f, "SecretClear", 1, true);
        var frame = s.Object<S14_SecretKey>("Secret_Frame", 1, 10, 4, 2, 2);
        Set(frame, "m_SecretKey", Obj("SecretKey", frame.transform, false));
        Set(frame, "m_SecretDoor", secretDoor);

        s.Door("Door_Room1", 1, 11, 0, "Next", 2);

        // ---------- room 2 ----------
        var back = s.Door("Door_Room2_1", 2, -11, -4, "Prev");
        back.transform.GetChild(0).gameObject.SetActive(true);

        var diamond = s.Item("s4_diamond", 2, -7, 3.5f, true);
        var coffin = s.Opens("coffin_1", 2, -7, 0, 2, 3, look: false).Hides(diamond);
        Obj("coffin_open", coffin.transform, false);

        // The scorpion guards two slabs under its lid: each hurts while the scorpion is on it.
        var lid = s.Opens("scorpion_top_1", 2, -2, -4, 2, 1.5f, look: false);
        var scorpion = s.Popup<S14_Popup_5>("Popup_Scorpion", 2, -2, 0, 2, 2);
        s.Opener().transform.SetParent(lid.transform, true);
        s.Opener().gameObject.SetActive(false);
        Set(scorpion, "m_Spine_Scorpion", Skeleton("Spine_Scorpion", scorpion.transform));
        Button("Scorpion", scorpion.transform, scorpion, "Touch_Scorpion");
        foreach (var n in new[] { 1, 2 })
        {
            var danger = Obj("Slab_" + n + "_Damage", scorpion.transform);
            Set(scorpion, "m_Slab_" + n + "_Damage", danger);
            PopupItem("s4_slab_" + n, scorpion.transform, true).Affects(danger);
        }

        // The glass case: the laser hurts until the floor lever is pulled; the diamond and the
        // hammer open it; what lies in it works the two doors.
        var glassCase = s.Popup<S14_Popup_4>("Popup_Glass", 2, 4, 0, 2, 2);
        var caseOpener = s.Opener();
        laser.transform.SetParent(caseOpener.transform, true);
        Set(glassCase, "m_Glass_1", Obj("Glass_1", glassCase.transform));
        Set(glassCase, "m_Glass_2", Obj("Glass_2", glassCase.transform, false));
        Set(glassCase, "m_Glass_3", Obj("Glass_3", glassCase.transform, false));
        Set(glassCase, "m_Item_s4_pillar_1", Obj("Item_s4_pillar_1", glassCase.transform));
        Set(glassCase, "m_Item_s4_porket_2", Obj("Item_s4_porket_2", glassCase.transform));
        Button("Case", glassCase.transform, glassCase, "Use_Item");
        var onward = s.Door("Door_Room2_2", 2, 10, 0, "Next", 3, true);
        caseOpener.Affects(
            laser, Obj("glass_case", caseOpener.transform, true), Obj("glass_diamond", caseOpener.transform, false),
            Obj("glass_broken", caseOpener.transform, false), Obj("glass_pillar", caseOpener.transform, true),
            Obj("glass_porket", caseOpener.transform, true), back.gameObject, onward.gameObject);

        // ---------- room 3 ----------
        s.Door("Door_Room3_Prev", 3, -11, -4, "Prev", 2);

        // The slab wall: three slabs set, then nine pushed in order open it on the second pillar.
        var wall = s.Popup<S14_Popup_7>("Popup_Slab", 3, -7, 0, 2, 2);
        var wallOpener = s.Opener();
        foreach (var n in new[] { "4", "5", "9" })
        {
            Set(wall, "m_Slab_p_2_" + n + "_Slot", Button("Slot_" + n, wall.transform, wall, "Set_Slab_2_" + n));
            Set(wall, "m_Slab_p_2_" + n + "_Off", Obj("Slab_" + n, wall.transform, false));
        }
        Set(wall, "m_Slab_On_List", List(9, i => Button("Slab_On_" + (i + 1), wall.transform, wall, "Set_SlabButton_" + (i + 1), false)));
        Set(wall, "m_Cover_Close", Obj("Cover_Close", wall.transform));
        var coverOpen = Obj("Cover_Open", wall.transform, false);
        PopupItem("s4_pillar_2", coverOpen.transform, true).Calls(wall, "Get_Item");
        Set(wall, "m_Cover_Open", coverOpen);
        var wallRoom = new List<GameObject>();
        for (int i = 0; i < 10; i++) wallRoom.Add(Obj("slab_wall_" + i, wallOpener.transform, i == 7 || i == 9));
        wallOpener.Affects(wallRoom.ToArray());

        // The pillars raise the pyramid, whose code pad gives the exit key.
        var pillars = s.Popup<S14_Popup_8>("Popup_Pillar", 3, -2, 0, 2, 2);
        var pillarOpener = s.Opener();
        foreach (var n in new[] { 1, 2 })
        {
            Set(pillars, "m_pillar_p_" + n + "_Slot", Button("Slot_" + n, pillars.transform, pillars, "Set_pillar_p_" + n));
            Set(pillars, "m_pillar_p_" + n, Obj("Pillar_" + n, pillars.transform, false));
        }
        var pyramid = s.Popup<S14_Popup_9>("Popup_Pyramid", 3, 3, 0, 2, 2);
        var pyramidOpener = s.Opener();
        pyramidOpener.gameObject.SetActive(false);
        Set(pyramid, "m_Led_Red", Script<UI2DSprite>("Led_Red", pyramid.transform));
        Set(pyramid, "m_Led_Blue", Obj("Led_Blue", pyramid.transform, false));
        Set(pyramid, "m_PasswordStarList", List(10, i => Obj("Star_" + i, pyramid.transform, false)));
        Set(pyramid, "m_AnimationCurve", Rise());
        for (int i = 1; i <= 5; i++) Button("SlabButton_" + i, pyramid.transform, pyramid, "Set_SlabButton_" + i);
        Button("Check", pyramid.transform, pyramid, "SolutionCheck");
        pyramidOpener.Affects(
            Obj("pyramid_closed", pyramidOpener.transform, true), s.Item("s4_key_2", 3, 3, 4, true).gameObject);
        pillarOpener.Affects(
            Obj("pillar_2_placed", pillarOpener.transform, false), Obj("pillar_1_placed", pillarOpener.transform, false),
            Obj("pillar_base", pillarOpener.transform, true), pyramidOpener.gameObject, Obj("pyramid_light", pillarOpener.transform, 5, 0, false));

        s.Door("Door_Room_Clear", 3, 10, 0, "Clear");
    }
}
