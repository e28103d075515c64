// Stage 20 (chapter 2 stage 10), the killer's house: in the first room the campfire, the drawers,
// the dog and its bowl, the card box and the door lock; in the second the sprayed papers, the
// typewriter, the record player, the bookshelf passage back and the teddy bear; then the machine,
// the fuse box and the clear door lock of the first room.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage20(Stage s)
    {
        GameObject Part(string name, Transform parent, bool active)
        {
            return Obj(name, parent, active);
        }
        void Affects(Obj obj, params GameObject[] objs) { Set(obj, "affectedObjs", new List<GameObject>(objs)); }
        void OwnColliderOff(Obj obj) { Set(obj, "m_ObjColliderOffList", new List<Collider2D> { obj.GetComponent<Collider2D>() }); }
        Obj_Item Item(string name, int room, float x, float y, bool shown = true)
        {
            var item = s.Object<Obj_Item>(name, room, x, y, 1, 1);
            OwnColliderOff(item);
            if (!shown) item.gameObject.SetActive(false);
            return item;
        }
        Obj_Door Door(string name, int room, float x, string direction, int moveTo)
        {
            var door = s.Object<Obj_Door>(name, room, x, -1, 2, 4);
            Part(name + "_open", door.transform, false);
            Set(door, "direction", Enum.Parse(typeof(Obj_Door).GetNestedType("Direction", BindingFlags.NonPublic), direction));
            Set(door, "m_isPuzzleLock", true);
            door.m_MoveRoomNum = moveTo;
            return door;
        }
        Obj_Popup Opener() { return (Obj_Popup)s.Root.m_Obj_Popup[s.Root.m_Obj_Popup.Count - 1]; }
        GameObject Shown(string name, int room, float x, float y, bool active) { var go = s.Object(name, room, x, y); go.SetActive(active); return go; }
        List<UI2DSprite> Sprites2D(string name, Transform parent, int count, bool active = false) { return List(count, i => Script<UI2DSprite>(name + "_" + i, parent, active)); }
        List<GameObject> Parts(string name, Transform parent, int count, bool active) { return List(count, i => Part(name + "_" + i, parent, active)); }
        var fade = Rise();
        void Keypad(UI_Popup_Base pad)
        {
            Set(pad, "m_ButtonObj", Part("buttons", pad.transform, false));
            Set(pad, "m_NumList", Sprites2D("num", pad.transform, 5));
            Set(pad, "m_NumImageList", Sprites("num", 10));
            Set(pad, "m_ScreenNum", Part("screen_num", pad.transform, true));
            Set(pad, "m_ScreenError", Script<UI2DSprite>("screen_error", pad.transform, false));
            Set(pad, "m_ScreenOpen", Part("screen_open", pad.transform, false));
            Set(pad, "m_AnimationCurve", fade);
        }

        // ---------- room 1
        Item("s10_knife", 1, -10, -5);

        var campfire = s.Popup<S20_Popup_1>("Popup_Desk", 1, -7, -3, 3, 2);
        Affects(Opener(), Shown("campfire_wood", 1, -7, -3, true), Shown("campfire_beaker", 1, -7, -3, true),
            Shown("campfire_beaker_warm", 1, -7, -3, false), Shown("campfire_beaker_done", 1, -7, -3, false));
        Set(campfire, "m_LeverOff", Part("lever_off", campfire.transform, true));
        Set(campfire, "m_LeverOn", Part("lever_on", campfire.transform, false));
        Set(campfire, "m_Wood", Part("wood", campfire.transform, true));
        var beaker = Skeleton("beaker", campfire.transform).Playing("ani_3_1");
        Set(campfire, "m_Spine_Beaker", beaker);
        Set(campfire, "m_Spine_Fire", Part("fire", campfire.transform, false));

        var drawer = s.Object<Obj_Normal_repeat>("drawer_1", 1, -3, -4, 2, 2);
        Set(drawer, "hided_Obj_Items", new[] { Item("s10_necklace", 1, -3, -4, false) });

        Item("s10_can_2", 1, 0, 5);

        var drawer2 = s.Object<Obj_Normal_repeat>("drawer_2_1", 1, 3, -3, 2, 2);
        drawer2.GetComponent<Collider2D>().enabled = false;
        Set(drawer2, "hided_Obj_Items", new[] { Item("s10_chip", 1, 2.5f, -3, false), Item("s10_fuse", 1, 3.5f, -3, false) });
        var dog = s.Object<S20_Dog>("dog_1", 1, 3, -3, 3, 2);
        var dogSpine = dog.gameObject.Add<Spine.Unity.SkeletonAnimation>();
        dogSpine.AnimationName = "ani_1_1";
        Set(dog, "m_Spine_Dog", dogSpine);
        var bowl = s.Object<Obj_ActiveChild>("ricebowl_1", 1, 6, -5, 1, 1);
        OwnColliderOff(bowl);
        Part("ricebowl_food", bowl.transform, false);
        Set(bowl, "b_activeChild", true);
        Affects(bowl, dog.gameObject, drawer2.gameObject);

        var box = s.Popup<S20_Popup_2>("Popup_Box", 1, -7, 3, 2, 2);
        Affects(Opener(), Shown("box_1", 1, -7, 3, true), Shown("box_cards", 1, -7, 3, true),
            Shown("box_cut", 1, -7, 3, false), Shown("box_empty", 1, -7, 3, false));
        Set(box, "m_keycard1_1", Part("keycard1_1", box.transform, true));
        Set(box, "m_keycard1_2", Part("keycard1_2", box.transform, false));
        Set(box, "m_keycard1_3", Part("keycard1_3", box.transform, false));

        var doorLock = s.Popup<S20_Popup_4>("Popup_Door_lock", 1, 9, 2, 1, 2);
        Affects(Opener(), Shown("doorlock_lit", 1, 9, 2, false), Door("Door_Room1", 1, 11, "Next", 2).gameObject);
        Keypad(doorLock);

        var machine = s.Popup<S20_Popup_10>("Popup_Machine", 1, -3, 3, 2, 2);
        var machineOpen = Shown("machine_open", 1, -3, 3, false);
        Affects(Opener(), Shown("machine_closed", 1, -3, 3, true), machineOpen, Part("machine_card", machineOpen.transform, true));
        Set(machine, "m_Item_KeyCard", Part("keycard", machine.transform, true));
        Set(machine, "m_Button_List", Parts("button", machine.transform, 5, true));
        Set(machine, "m_Led_G_List", Sprites2D("led_g", machine.transform, 9, true));
        Set(machine, "m_Led_R_List", Sprites2D("led_r", machine.transform, 9, true));
        Set(machine, "m_AnimationCurve", fade);

        var fuses = s.Popup<S20_Popup_3>("Popup_Fusebox", 1, 1, 2, 2, 2);
        Set(fuses, "m_Fuse_1_Collider", Collider(Part("fuse_1_slot", fuses.transform, true), 1, 1));
        Set(fuses, "m_Fuse_2_Collider", Collider(Part("fuse_2_slot", fuses.transform, true), 1, 1));
        Set(fuses, "m_Fuse_1", Part("fuse_1", fuses.transform, false));
        Set(fuses, "m_Fuse_2", Part("fuse_2", fuses.transform, false));
        var dials = Part("dials", fuses.transform, false);
        Set(fuses, "m_ButtonListObj", dials);
        Set(fuses, "m_Button_List", List(4, i => Part("dial_" + i, dials.transform, true).transform));
        var fuseSpine = Skeleton("fuse_spine", fuses.transform).Playing("ani_4_1");
        Set(fuses, "m_Spine_Fuse", fuseSpine);
        Set(fuses, "m_Drawer", Part("drawer", fuses.transform, false));

        var clearLock = s.Popup<S20_Popup_11>("Popup_ClearDoor_lock", 1, -11, 3, 1, 2);
        Affects(Opener(), Shown("clearlock_lit", 1, -11, 3, false), Door("Door_Room_Clear", 1, -11, "Clear", 1).gameObject);
        Keypad(clearLock);

        // ---------- room 2
        Item("s10_sprayer_1", 2, -10, -5);

        var paper = s.Popup<S20_Popup_5>("Popup_Desk_Paper", 2, -7, -2, 2, 2);
        Affects(Opener(), Shown("desk_paper_1", 2, -7, -2, true), Shown("desk_paper_2", 2, -7, -2, false));
        Set(paper, "m_Paper_1", Part("paper_1", paper.transform, true));
        Set(paper, "m_Paper_2", Part("paper_2", paper.transform, false));

        var typewriter = s.Popup<S20_Popup_6>("Popup_Typewriter", 2, -3, -2, 2, 2);
        Affects(Opener(), Shown("typewriter_1", 2, -3, -2, true), Shown("typewriter_2", 2, -3, -2, false),
            Shown("typewriter_record", 2, -3, -2, false), Item("s10_record", 2, -3, -4.5f, false).gameObject);
        Set(typewriter, "m_ArrowList", Sprites2D("arrow", typewriter.transform, 6));
        Set(typewriter, "m_ArrowImageList", Sprites("arrow", 2));
        Set(typewriter, "m_ScreenArrow", Part("screen_arrow", typewriter.transform, true));
        Set(typewriter, "m_ScreenError", Script<UI2DSprite>("screen_error", typewriter.transform, false));
        Set(typewriter, "m_Button_Up_List", Parts("button_up", typewriter.transform, 5, true));
        Set(typewriter, "m_Button_Down_List", Parts("button_down", typewriter.transform, 5, false));
        Set(typewriter, "m_AnimationCurve", fade);
        Set(typewriter, "m_Cover_1", Part("cover_1", typewriter.transform, true));
        Set(typewriter, "m_Cover_2", Part("cover_2", typewriter.transform, false));
        Set(typewriter, "m_Cover_3", Part("cover_3", typewriter.transform, false));
        Set(typewriter, "m_ArrowButton_ColliderList", List(2, i => (Collider2D)Collider(Part("arrow_button_" + i, typewriter.transform, true), 1, 1)));

        var shelfOpen = Shown("bookshelf_unlocked", 2, 5, 2, false);
        var audio = s.Popup<S20_Popup_7>("Popup_Audio", 2, 1, -2, 2, 2);
        Affects(Opener(), Shown("audio_off", 2, 1, -2, true), Shown("audio_on", 2, 1, -2, false),
            Shown("bookshelf_locked", 2, 5, 2, true), shelfOpen);
        var record = Skeleton("audio_spine", audio.transform).Playing("ani_1_1");
        Set(audio, "m_Spine_Audio", record);

        var shelf = s.Popup<S20_Popup_8>("Popup_Bookshelf", 2, 5, 2, 3, 4);
        Affects(Opener(), Shown("bookshelf_1", 2, 5, 2, true), shelfOpen, Door("Door_Room2", 2, 9, "Next", 1).gameObject);
        Set(shelf, "m_ScreenSuccess", Part("screen_success", shelf.transform, false));
        Set(shelf, "m_ScreenError", Script<UI2DSprite>("screen_error", shelf.transform, false));
        Set(shelf, "m_Button_Up_List", Parts("button_up", shelf.transform, 6, true));
        Set(shelf, "m_Button_Down_List", Parts("button_down", shelf.transform, 6, false));
        Set(shelf, "m_AnimationCurve", fade);

        var teddy = s.Popup<S20_Popup_9>("Popup_Teddybear", 2, -7, 3, 2, 2);
        Affects(Opener(), Shown("teddybear_wet", 2, -7, 3, false), Item("s10_key2", 2, -7, 1, false).gameObject);
        Set(teddy, "m_Cover", Part("cover", teddy.transform, true));
        Set(teddy, "m_Paper_1", Part("paper_1", teddy.transform, true));
        Set(teddy, "m_Paper_2", Part("paper_2", teddy.transform, false));
        Set(teddy, "m_Item", Part("item", teddy.transform, false));
        Set(teddy, "m_NumImageList", Sprites("num", 10));
        Set(teddy, "m_NumList", Sprites2D("num", teddy.transform, 5, true));

        Item("s10_fuse", 2, 1, 4);
    }
}
