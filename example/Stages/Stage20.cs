// Stage 20 (chapter 2 stage 10), the killer's house: in the first room the campfire, the drawers,
// the dog and its bowl, the card box and the door lock; in the second the sprayed papers, the
// typewriter, the record player, the bookshelf passage back and the teddy bear; then the machine,
// the fuse box and the clear door lock of the first room.
using System.Collections.Generic;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage20(Stage s)
    {
        // Builds count UI2DSprite children named name_0, name_1, and so on. It is used for the
        // machine's two rows of nine LEDs and the typewriter's six arrows.
        List<UI2DSprite> Sprites2D(string name, Transform parent, int count, bool active = false) { return List(count, i => Script<UI2DSprite>(name + "_" + i, parent, active)); }
        // Like Sprites2D, but it makes plain GameObjects. It makes the pressed-down halves of the
        // typewriter's five keys and the bookshelf's six keys.
        List<GameObject> Parts(string name, Transform parent, int count, bool active) { return List(count, i => Obj(name + "_" + i, parent, active)); }


        // ---------- room 1
        s.Item("s10_knife", 1, -10, -5);

        // The campfire takes the knife lying at (-10,-5) and the necklace hidden in drawer_1. Its
        // Opener gets the four campfire sprites at the popup's spot, so these calls must follow
        // the Popup they belong to.
        var campfire = s.Popup<S20_Popup_1>("Popup_Desk", 1, -7, -3, 3, 2);
        s.Opener().Affects(s.Shown("campfire_wood", 1, -7, -3, true), s.Shown("campfire_beaker", 1, -7, -3, true),
            s.Shown("campfire_beaker_warm", 1, -7, -3, false), s.Shown("campfire_beaker_done", 1, -7, -3, false));
        campfire.Calls(campfire, "Use_Necklace");
        Set(campfire, "m_LeverOff", Button("lever_off", campfire.transform, campfire, "Lever_Off"));
        Set(campfire, "m_LeverOn", Obj("lever_on", campfire.transform, false));
        Set(campfire, "m_Wood", Button("wood", campfire.transform, campfire, "Use_Knife"));
        // The beaker starts on ani_3_1 and needs a UIButton of its own so that touching the
        // animation calls Get_Beaker.
        var beaker = Skeleton("beaker", campfire.transform).Playing("ani_3_1");
        Set(campfire, "m_Spine_Beaker", beaker);
        beaker.gameObject.Add<UIButton>().Calls(campfire, "Get_Beaker");
        Set(campfire, "m_Spine_Fire", Obj("fire", campfire.transform, false));

        var drawer = s.Object<Obj_Normal_repeat>("drawer_1", 1, -3, -4, 2, 2);
        drawer.Hides(s.Item("s10_necklace", 1, -3, -4, true));

        s.Item("s10_can_2", 1, 0, 5);

        // The drawer's collider is turned off, and the dog's larger 3×2 box sits on the same spot,
        // so the chip and fuse wait behind the dog. The bowl's Affects list names both the dog and
        // this drawer.
        var drawer2 = s.Object<Obj_Normal_repeat>("drawer_2_1", 1, 3, -3, 2, 2);
        drawer2.GetComponent<Collider2D>().enabled = false;
        // The two items sit half a unit either side of the drawer's centre, at x 2.5 and 3.5.
        drawer2.Hides(s.Item("s10_chip", 1, 2.5f, -3, true), s.Item("s10_fuse", 1, 3.5f, -3, true));
        var dog = s.Object<S20_Dog>("dog_1", 1, 3, -3, 3, 2);
        Set(dog, "m_Spine_Dog", dog.gameObject.Add<Spine.Unity.SkeletonAnimation>().Playing("ani_1_1"));
        var bowl = s.Opens("ricebowl_1", 1, 6, -5, 1, 1, look: false).Affects(dog.gameObject, drawer2.gameObject);
        Obj("ricebowl_food", bowl.transform, false);

        var box = s.Popup<S20_Popup_2>("Popup_Box", 1, -7, 3, 2, 2);
        s.Opener().Affects(s.Shown("box_1", 1, -7, 3, true), s.Shown("box_cards", 1, -7, 3, true),
            s.Shown("box_cut", 1, -7, 3, false), s.Shown("box_empty", 1, -7, 3, false));
        // The card box goes in three steps. keycard1_1 is cut with the knife, then keycard1_2 is
        // taken through Get_KetCard, and keycard1_3 is the end state. The last two are made with
        // false.
        Set(box, "m_keycard1_1", Button("keycard1_1", box.transform, box, "Use_Knife"));
        Set(box, "m_keycard1_2", Button("keycard1_2", box.transform, box, "Get_KetCard", false));
        Set(box, "m_keycard1_3", Obj("keycard1_3", box.transform, false));

        var doorLock = s.Popup<S20_Popup_4>("Popup_Door_lock", 1, 9, 2, 1, 2);
        // The lock's Opener carries both the lit lamp and Door_Room1, which leads to room 2. The
        // lock takes the key card through Use_KeyCard.
        s.Opener().Affects(s.Shown("doorlock_lit", 1, 9, 2, false), s.Door("Door_Room1", 1, 11, -1, "Next", 2, true).gameObject);
        Keypad(doorLock, 5);
        doorLock.Calls(doorLock, "Use_KeyCard");

        var machine = s.Popup<S20_Popup_10>("Popup_Machine", 1, -3, 3, 2, 2);
        var machineOpen = s.Shown("machine_open", 1, -3, 3, false);
        // machine_card is made as a child of machineOpen, so Unity keeps it inactive in the
        // hierarchy for as long as machineOpen is.
        s.Opener().Affects(s.Shown("machine_closed", 1, -3, 3, true), machineOpen, Obj("machine_card", machineOpen.transform));
        Set(machine, "m_Item_KeyCard", Button("keycard", machine.transform, machine, "Get_KeyCard"));
        // Object names count from 0 and handlers from 1. For example, button_0 calls Set_Button_1
        // and button_4 calls Set_Button_5.
        Set(machine, "m_Button_List", List(5, i => Button("button_" + i, machine.transform, machine, "Set_Button_" + (i + 1))));
        Set(machine, "m_Led_G_List", Sprites2D("led_g", machine.transform, 9, true));
        Set(machine, "m_Led_R_List", Sprites2D("led_r", machine.transform, 9, true));
        Set(machine, "m_AnimationCurve", Rise());

        var fuses = s.Popup<S20_Popup_3>("Popup_Fusebox", 1, 1, 2, 2, 2);
        // Each slot gets a 100×100 collider calling Use_Fuse_1 or Use_Fuse_2. The two s10_fuse
        // items lie in drawer_2_1 and at (1,4) in room 2.
        for (int i = 1; i <= 2; i++)
            Set(fuses, "m_Fuse_" + i + "_Collider", Collider(Button("fuse_" + i + "_slot", fuses.transform, fuses, "Use_Fuse_" + i), 100, 100));
        Set(fuses, "m_Fuse_1", Obj("fuse_1", fuses.transform, false));
        Set(fuses, "m_Fuse_2", Obj("fuse_2", fuses.transform, false));
        // The four dials are parented to dials, which is made with false, so they stay inactive in
        // the hierarchy along with it.
        var dials = Obj("dials", fuses.transform, false);
        Set(fuses, "m_ButtonListObj", dials);
        Set(fuses, "m_Button_List", List(4, i => Button("dial_" + i, dials.transform, fuses, "Use_Buton_" + (i + 1)).transform));
        var fuseSpine = Skeleton("fuse_spine", fuses.transform).Playing("ani_4_1");
        Set(fuses, "m_Spine_Fuse", fuseSpine);
        Set(fuses, "m_Drawer", Obj("drawer", fuses.transform, false));

        var clearLock = s.Popup<S20_Popup_11>("Popup_ClearDoor_lock", 1, -11, 3, 1, 2);
        // This is the same wiring as the first door lock, but its door is the stage's Clear door
        // at (-11,-1).
        s.Opener().Affects(s.Shown("clearlock_lit", 1, -11, 3, false), s.Door("Door_Room_Clear", 1, -11, -1, "Clear", 1, true).gameObject);
        Keypad(clearLock, 5);
        clearLock.Calls(clearLock, "Use_KeyCard");

        // ---------- room 2
        s.Item("s10_sprayer_1", 2, -10, -5);

        // The papers take an item through Use_Item; the sprayer for room 2 lies at (-10,-5).
        var paper = s.Popup<S20_Popup_5>("Popup_Desk_Paper", 2, -7, -2, 2, 2);
        s.Opener().Affects(s.Shown("desk_paper_1", 2, -7, -2, true), s.Shown("desk_paper_2", 2, -7, -2, false));
        Set(paper, "m_Paper_1", Button("paper_1", paper.transform, paper, "Use_Item"));
        Set(paper, "m_Paper_2", Obj("paper_2", paper.transform, false));

        var typewriter = s.Popup<S20_Popup_6>("Popup_Typewriter", 2, -3, -2, 2, 2);
        // The record item is placed 2.5 units below the typewriter, and the popup's Opener lists
        // it together with the typewriter sprites.
        s.Opener().Affects(s.Shown("typewriter_1", 2, -3, -2, true), s.Shown("typewriter_2", 2, -3, -2, false),
            s.Shown("typewriter_record", 2, -3, -2, false), s.Item("s10_record", 2, -3, -4.5f, true).gameObject);
        Set(typewriter, "m_ArrowList", Sprites2D("arrow", typewriter.transform, 6));
        Set(typewriter, "m_ArrowImageList", Sprites("arrow", 2));
        Set(typewriter, "m_ScreenArrow", Obj("screen_arrow", typewriter.transform));
        Set(typewriter, "m_ScreenError", Script<UI2DSprite>("screen_error", typewriter.transform, false));
        // The keys lie under the opened cover, which the arrows lift.
        var opened = Obj("cover_2", typewriter.transform, false);
        // The up keys and their down halves hang under cover_2, which is made with false. They
        // stay inactive in the hierarchy until cover_2 is turned on.
        Set(typewriter, "m_Button_Up_List", List(5, i => Button("button_up_" + i, opened.transform, typewriter, "Touch_Button_" + (i + 1))));
        Set(typewriter, "m_Button_Down_List", Parts("button_down", opened.transform, 5, false));
        Set(typewriter, "m_AnimationCurve", Rise());
        Set(typewriter, "m_Cover_1", Obj("cover_1", typewriter.transform));
        Set(typewriter, "m_Cover_2", opened);
        Set(typewriter, "m_Cover_3", Button("cover_3", typewriter.transform, typewriter, "Get_Item", false));
        // The cast fixes List's element type. Index 0 is wired to Touch_Arrow_Left and index 1 to
        // Touch_Arrow_Right.
        Set(typewriter, "m_ArrowButton_ColliderList", List(2, i => (Collider2D)Collider(Button("arrow_button_" + i, typewriter.transform, typewriter, i == 0 ? "Touch_Arrow_Left" : "Touch_Arrow_Right"), 100, 100)));

        // shelfOpen is made before both popups because the audio and bookshelf Openers both list
        // it.
        var shelfOpen = s.Shown("bookshelf_unlocked", 2, 5, 2, false);
        var audio = s.Popup<S20_Popup_7>("Popup_Audio", 2, 1, -2, 2, 2);
        s.Opener().Affects(s.Shown("audio_off", 2, 1, -2, true), s.Shown("audio_on", 2, 1, -2, false),
            s.Shown("bookshelf_locked", 2, 5, 2, true), shelfOpen);
        var record = Skeleton("audio_spine", audio.transform).Playing("ani_1_1");
        Set(audio, "m_Spine_Audio", record);
        // The record player takes the s10_record from the typewriter through Use_Item.
        audio.Calls(audio, "Use_Item");

        var shelf = s.Popup<S20_Popup_8>("Popup_Bookshelf", 2, 5, 2, 3, 4);
        // Door_Room2 goes "Next" to room 1, so room 2's way back lies behind the bookshelf.
        s.Opener().Affects(s.Shown("bookshelf_1", 2, 5, 2, true), shelfOpen, s.Door("Door_Room2", 2, 9, -1, "Next", 1, true).gameObject);
        Set(shelf, "m_ScreenSuccess", Obj("screen_success", shelf.transform, false));
        Set(shelf, "m_ScreenError", Script<UI2DSprite>("screen_error", shelf.transform, false));
        Set(shelf, "m_Button_Up_List", List(6, i => Button("button_up_" + i, shelf.transform, shelf, "Touch_Button_" + (i + 1))));
        Set(shelf, "m_Button_Down_List", Parts("button_down", shelf.transform, 6, false));
        Set(shelf, "m_AnimationCurve", Rise());

        var teddy = s.Popup<S20_Popup_9>("Popup_Teddybear", 2, -7, 3, 2, 2);
        // The teddy bear's Opener lists the wet sprite and s10_key2, placed two units below.
        s.Opener().Affects(s.Shown("teddybear_wet", 2, -7, 3, false), s.Item("s10_key2", 2, -7, 1, true).gameObject);
        Set(teddy, "m_Cover", Obj("cover", teddy.transform));
        Set(teddy, "m_Paper_1", Button("paper_1", teddy.transform, teddy, "Use_Item"));
        Set(teddy, "m_Paper_2", Obj("paper_2", teddy.transform, false));
        Set(teddy, "m_Item", Obj("item", teddy.transform, false));
        Set(teddy, "m_NumImageList", Sprites("num", 10));
        // Five wheels show ten digit sprites. Each wheel touches Touch_NumPad_1 to Touch_NumPad_5,
        // and check runs SolutionCheck.
        Set(teddy, "m_NumList", List(5, i => Button("num_" + i, teddy.transform, teddy, "Touch_NumPad_" + (i + 1)).Add<UI2DSprite>()));
        Button("check", teddy.transform, teddy, "SolutionCheck");

        // This is the second fuse for the fuse box in room 1.
        s.Item("s10_fuse", 2, 1, 4);
    }
}
