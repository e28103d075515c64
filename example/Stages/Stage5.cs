// Stage 5 (chapter 1, stage 5): two rooms. Room 1: the box with the glasses, the desk (the glasses
// show the knife), the curtain and the floor cut with the knife (under the floor the umbrella;
// behind the curtain the high shelf the umbrella reaches, with the lighter), the picture of the
// path puzzle (the gem), the dragon (the gem in its head, then its handle opens the door to room
// 2). Room 2: the way back, the drawer with the pen, the wall (the lighter, then the pen: a fire
// drops the first key), the locked picture (the first key; behind it the order of the buttons),
// the button panel (the order; the second key), the mirror (the pen taken apart writes on it: the
// hidden pendant) and the exit (the second key).
using static Build;

public static partial class Stages
{
    static void Stage5(Stage s)
    {
        // ---------- room 1 ----------
        var glasses = s.Item("s5_glasses", 1, -10, -5, true);
        var box = s.Object<Obj_Normal_repeat>("box_1", 1, -10, -3, 2, 2);
        box.Hides(glasses);

        // The desk: the glasses show the knife.
        var desk = s.Popup<S5_Popup_3>("desk_1", 1, -6, -4, 2, 2);
        s.Opener().Affects(s.Shown("desk_knife", 1, -6, -4, true));
        Collider(desk.Calls(desk, "Use_Glasses").gameObject, 400, 400);
        var lens = Skeleton("glasses", desk.transform, false);
        Set(desk, "m_Spine_Glasses", lens);
        PopupItem("s5_knife", lens.transform, true).Calls(desk, "Get_Knife");

        // The curtain and the floor, both cut with the knife.
        var curtainCut = s.Shown("curtain_cut", 1, -2, 3, false);
        var floor = s.Opens("floor_1", 1, 2, -5, look: false);
        var floorOpen = s.Object("floor_1_open", 1, 2, -5, 0, 0, floor.transform);
        floorOpen.SetActive(false);
        s.Item("s5_umbrella", 1, 2, -5, false, floorOpen.transform);
        var curtain = s.Object<Obj_Normal>("curtain_1", 1, -2, 3, 2, 2).Off();
        curtain.Affects(curtainCut, floorOpen);
        floor.Affects(curtainCut);
        var shelf = s.Opens("puzzle_2", 1, -2, 3, parent: curtainCut.transform, look: false);
        var shelfOpen = s.Object("puzzle_2_open", 1, -2, 3, 0, 0, shelf.transform);
        shelfOpen.SetActive(false);
        s.Item("s5_lighter_2", 1, -2, 3, false, shelfOpen.transform);

        // The picture: a path through its sixteen tiles, each pointing to the next (the god hand
        // may walk it); the gem behind.
        var grid = s.Popup<S5_Popup_1>("puzzle_frame_2", 1, 4, 3, 2, 2);
        grid.tag = "PuzzlePopup";
        s.Opener().Affects(s.Shown("frame_picture", 1, 4, 3, true), s.Shown("frame_gem", 1, 4, 3, false));
        var lightning = Skeleton("lightning", grid.transform).Playing("ani_1_1");
        Set(grid, "m_Spine_Lightning", lightning);
        Set(grid, "m_Cover_1", Obj("cover_1", grid.transform).Add<UI2DSprite>());
        var gemCover = Obj("cover_2", grid.transform, false);
        PopupItem("s5_gem", gemCover.transform, true).Calls(grid, "Get_Gem");
        Set(grid, "m_Cover_2", gemCover);
        Set(grid, "m_ButtonList", List(16, i => Button("Button_" + (i + 1), grid.transform, grid, "Button_" + (i + 1))));

        // The dragon: the gem in its head, then its handle; without the gem the handle bites.
        var door = s.Door("Door_Room1_1", 1, 11, 0, "Next", 2, true);
        var dragon = s.Popup<S5_Popup_2>("Dragon", 1, 8, 3, 2, 2);
        s.Opener().Affects(s.Shown("dragon_hand", 1, 8, 3, false), door.gameObject);
        Set(dragon, "m_Spine_DragonHead", Button("dragon_head", dragon.transform, dragon, "Set_Gem").Add<Spine.Unity.SkeletonAnimation>());
        Set(dragon, "m_Spine_Dragon", Button("dragon", dragon.transform, dragon, "Set_Handle").Add<Spine.Unity.SkeletonAnimation>());

        // ---------- room 2 ----------
        s.Door("Door_Room2", 2, -11, 0, "Prev", 1);

        var pen = s.Item("s5_pen_1", 2, -8, -5, true);
        var drawer = s.Object<Obj_Normal_repeat>("drawer_1", 2, -8, -3, 2, 2);
        drawer.Hides(pen);

        // The wall: the lighter, then the pen; three seconds on the fire drops the key.
        var wallSkeleton = s.Shown("wall_fire", 2, -4, 3, false).Add<Spine.Unity.SkeletonAnimation>().Playing("ani_2_1");
        var wall = s.Popup<S5_Popup_4>("Wall", 2, -4, 3, 2, 2);
        s.Opener().Affects(wallSkeleton.gameObject);
        var lighter = Button("lighter", wall.transform, wall, "Set_Lighter").Add<Spine.Unity.SkeletonAnimation>().Playing("ani_3_1");
        Set(wall, "m_Spine_PopupLighter", lighter);
        Set(wall, "m_Key", PopupItem("s5_key1", wall.transform, false).Calls(wall, "Get_Key").gameObject);

        // The locked picture: the first key, then a tap shows the order of the buttons.
        var frame = s.Opens("puzzle_frame_1", 2, 0, 3, look: false);
        s.Object("puzzle_frame_1_order", 2, 0, 3, 0, 0, frame.transform).SetActive(false);

        // The button panel: nine buttons in that order; a wrong one brings the spikes.
        var panel = s.Popup<S5_Popup_5>("puzzle_3", 2, 4, 3, 2, 2);
        s.Opener().Affects(s.Shown("puzzle_3_open", 2, 4, 3, false), s.Shown("puzzle_3_key", 2, 4, 3, false));
        Set(panel, "m_Spine_Spike", Skeleton("spike", panel.transform, false));
        Set(panel, "m_Cover_1", Obj("cover_1", panel.transform));
        var keyCover = Obj("cover_2", panel.transform, false);
        PopupItem("s5_key2", keyCover.transform, true).Calls(panel, "Get_Key");
        Set(panel, "m_Cover_2", keyCover);
        Set(panel, "m_ButtonList", List(9, i => Button("Button_" + (i + 1), panel.transform, panel, "Button_" + (i + 1))));

        // The mirror: written on with the pen taken apart, it shows the hidden pendant.
        var mirror = s.Opens("mirror", 2, 4, -3, look: false);
        Set(s.Item("c1_hidden_pandent", 2, 4, -3, true, mirror.transform), "b_isSecretItem", true);

        s.Door("Door_Clear", 2, 11, 0, "Clear");
    }
}
