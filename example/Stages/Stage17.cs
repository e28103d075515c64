// Stage 17: room 1, the kitchen (fridge, toaster, signboard, locked table, the cupid and switch
// panel, the fire that wants a bone, the clear door); room 2 behind the panel's door (drawer,
// chimney soot, fireplace box, locked cupboard, dish cupboard, telescope, frame).
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage17(Stage s)
    {
        // Popups in the order of their openers: S17_Popup_1, 2, 3, 5, 6, 7.
        var toaster = s.Popup<S17_Popup_1>("Popup_Toster", 1, -8, -3, 2, 2);
        var sign = s.Popup<S17_Popup_2>("Popup_Sign", 1, -4, 3, 2, 2);
        var panel = s.Popup<S17_Popup_3>("Popup_Table", 1, 0, 3, 2, 2);
        var soot = s.Popup<S17_Popup_5>("Popup_Soot", 2, -2, 4, 2, 2);
        var box = s.Popup<S17_Popup_6>("Popup_Box_2", 2, -2, -3, 2, 2);
        var dishes = s.Popup<S17_Popup_7>("Popup_Cupboard", 2, 6, 3, 2, 2);
        var opener = s.Root.m_Obj_Popup;

        // Room 1.
        s.Holder<Obj_Normal_repeat>("fridge_1", 1, -12, -3, s.Item("s7_bread_1", 1, -12, 2, true));
        s.Holder<Obj_ActiveChild>("table_1", 1, -4, -3,
            s.Item("s7_cupid", 1, -5, 0, true), s.Item("s7_wire", 1, -3, 0, true));
        var panelDoor = s.Door("Door_Room1", 1, 4, 0, "Next", 2, true);
        var fire = s.Object<S17_CowBone>("oven_fire", 1, 8, -3, 2, 2);
        var bone = s.Shown("oven_bone", 1, 8, -3, false);
        Set(fire, "m_CowBone", bone);
        Set(fire, "m_Spine_Fire", Skeleton("Spine_Fire", fire.transform, false));
        s.Door("Door_Room_Clear", 1, 12, 0, "Clear", 1).Affects(bone);

        // Room 2.
        s.Door("Door_Room2_Back", 2, -10, 0, "Prev", 1);
        s.Holder<Obj_Normal_repeat>("draw_2", 2, -6, -3, s.Item("s7_torch_2", 2, -6, 2, true));
        s.Holder<Obj_ActiveChild>("cupboard_door_2_1", 2, 2, -3, s.Item("s7_telescope_1", 2, 2, 1, true));
        var lens = s.Item("s7_lens", 2, 6, 0, true);
        var stand = s.Object<S17_Telescope>("telescope_stand", 2, 10, -3, 2, 2);
        Set(stand, "m_Telescope", s.Shown("telescope", 2, 10, -3, false));
        var lensOn = s.Shown("telescope_lens", 2, 10, -3, false);
        Set(stand, "m_Lens", lensOn);
        // The frame shakes on its hook, which holds it at the local place its shake starts from.
        var hook = s.Object("frame_hook", 2, 10 - 0.119f, 4 - 2.552f);
        var frame = s.Object<S17_Frame>("frame_1", 2, 10, 4, 2, 2, hook.transform);
        Set(frame, "m_AnimationCurve", new AnimationCurve());
        var frame2 = s.Holder<Obj_Normal_repeat>("frame_2", 2, 10, 4, s.Item("s7_cow_bone", 2, 7, 5, true));
        frame2.gameObject.SetActive(false);
        Set(frame, "m_Frame2", frame2.gameObject);
        frame.Affects(lensOn);

        // The toaster: bread in, the switch bakes it; the toast shows the signboard's code.
        Collider(toaster.gameObject, 200, 200);
        toaster.Calls(toaster, "Use_Item");
        Set(toaster, "m_Collider", toaster.GetComponent<Collider2D>());
        Set(toaster, "m_Bread", Button("Bread", toaster.transform, toaster, "Get_Bread", false));
        Set(toaster, "m_Bread_Bake", Button("Bread_Bake", toaster.transform, toaster, "Get_BreadBake", false));
        Set(toaster, "m_SwitchPop", Button("SwitchPop", toaster.transform, toaster, "Use_Toster"));
        Set(toaster, "m_SwitchPush", Obj("SwitchPush", toaster.transform, false));
        opener[0].Affects(s.Shown("toaster_bread", 1, -8, -3, false), s.Shown("toast_pattern", 1, -8, -1, false));

        // The signboard: 9 1 4 5 opens it on the table key.
        NumberLock(sign, "", "Sign", "s7_1_key");

        // The panel: switches off stop the sparks, the wire, both switches on and the cupid free the
        // five sliders; set right, the cupid flies and the door to room 2 opens.
        Set(panel, "m_Cupid", Obj("Cupid", panel.transform, false));
        Set(panel, "m_Wire", Obj("Wire", panel.transform, false));
        Set(panel, "m_Heart", Obj("Heart", panel.transform, false));
        Set(panel, "m_Spine_Lightning", Obj("Spine_Lightning", panel.transform));
        Button("CupidSlot", panel.transform, panel, "Use_Cupid");
        Button("WireSlot", panel.transform, panel, "Use_Wire");
        for (int i = 1; i <= 2; i++)
        {
            var on = Button("Switch_" + i + "_On", panel.transform, panel, "Use_Switch_" + i + "_On");
            Collider(on, 100, 100);
            Set(panel, "m_Switch_" + i + "_On", on);
            Set(panel, "m_Switch_" + i + "_Off", Button("Switch_" + i + "_Off", panel.transform, panel, "Use_Switch_" + i + "_Off", false));
        }
        Set(panel, "m_ButtonList", List(5, i =>
        {
            var slider = Button("Slider_" + i, panel.transform, panel, "Set_Button_" + (i + 1));
            Collider(slider, 100, 100).enabled = false;
            return slider.transform;
        }));
        opener[2].Affects(s.Shown("table_cupid", 1, 0, 3, false), s.Shown("table_heart", 1, 0, 3, false),
            s.Shown("witch_piece", 1, 0, 1, false), panelDoor.gameObject);

        // The chimney: the torch shows the code in the soot.
        soot.Calls(soot, "Use_Item");
        opener[3].Affects(s.Shown("soot_code", 2, -2, 4, false));

        // The fireplace box: 4 2 5 3 opens it on the cupboard key.
        NumberLock(box, "Box", "Box", "s7_3_key");
        opener[4].Affects(s.Object("fireplace_box", 2, -2, -3), s.Shown("storybook", 2, -2, -1, false));

        // The dish cupboard: eight dishes turned as the storybook shows put out the lens.
        Set(dishes, "m_DishList", List(8, i => Button("Dish_" + i, dishes.transform, dishes, "Touch_Dish_" + (i + 1)).transform));
        opener[5].Affects(s.Object("cupboard_dishes", 2, 6, 3), lens.gameObject);
    }

    // A four-digit lock of stage 17: its digit and check buttons, and the cover that opens on a key.
    static void NumberLock(UI_Popup_Base popup, string prefix, string cover, string key)
    {
        Set(popup, "m_NumImageList", Sprites("S17_" + prefix + "Num", 10));
        Set(popup, "m_NumList", List(4, i => Button(prefix + "Num_" + i, popup.transform, popup, "Touch_NumPad_" + (i + 1)).Add<UI2DSprite>()));
        Button(prefix + "Check", popup.transform, popup, "SolutionCheck");
        Set(popup, "m_CoverClose", Obj(cover + "Close", popup.transform));
        var open = Obj(cover + "Open", popup.transform, false);
        PopupItem(key, open.transform, true);
        Set(popup, "m_CoverOpen", open);
    }
}
