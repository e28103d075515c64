/*
 * Plays stage 20 end to end through the shared StageTest helpers, moving between room 1 and room 2
 * and back to room 1, and checks the state after each step. Each popup is opened with Opened,
 * which also returns the popup for later assertions. Items carry over between rooms: the sprayer
 * made in room 2 from room 1's beaker, the key2 and the second fuse. The end checks the chapter 2,
 * stage 10 clear keys and that the host logged no errors.
 */
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage20Tests : StageTest
{
    // A tap on the item of that name lying in a room (both rooms hold a fuse).
    static void TapItem(string name, int room)
    {
        // The room is worked out from x: an x of 0 gives 1.5, so room 1, and an x of 35 gives 2.5,
        // so room 2. The cast truncates, so the name filter alone cannot choose between the two
        // fuses.
        var item = Host.FindAll<Obj_Item>().Find(i => i.name == name && i.IsExist() && (int)(i.transform.position.x / 35 + 1.5f) == room);
        Host.TapWorld(item.transform.position);
        Host.Run(0.1f);
    }

    /// <summary>
    /// Returns the popup so later steps can read its fields and press its buttons; the assertion
    /// stops the test at once if the opener did not show it.
    /// </summary>
    static T Opened<T>(string opener) where T : UI_Popup_Base { Tap(opener); var popup = Host.Find<T>(); Assert.True(popup.gameObject.activeSelf); return popup; }

    [Fact]
    public void House_is_escaped_through_campfire_dog_door_lock_typewriter_records_bookshelf_machine_and_fuse_box()
    {
        EnterStage(20);
        // The life count is taken here so that the dog's bite can be checked as exactly one life
        // lost.
        int life = Life();

        // Room 1: the dog bites; knife, log, key, necklace, beaker, dog food, chip, card, door lock.
        Tap("dog_1");
        Assert.Equal(life - 1, Life());
        // Waits out the bite before the next tap, as the test does after each damage.
        Host.Run(2.1f);
        Pick("s10_knife");
        Opened<S20_Popup_1>("Popup_Desk");
        Click("S20_Popup_1", "Get_Beaker");
        // Before the knife step the beaker cannot be taken yet.
        Assert.False(Has("s10_beaker"));
        Use("s10_knife");
        Click("S20_Popup_1", "Use_Knife");
        Got();
        Assert.False(Active("campfire_wood"));
        Back();
        // Taking the log apart gives s10_key1, which then opens the drawer.
        Dismantle("s10_wood_1");
        Use("s10_key1");
        Tap("drawer_1");
        Tap("drawer_1");
        Pick("s10_necklace");
        Opened<S20_Popup_1>("Popup_Desk");
        Use("s10_necklace");
        Click("S20_Popup_1", "Use_Necklace");
        Assert.True(Active("campfire_beaker_warm"));
        Click("S20_Popup_1", "Lever_Off");
        // Lever_Off moves the warmed beaker to its done state, and only then does Get_Beaker hand
        // it over.
        Assert.True(Active("campfire_beaker_done"));
        Click("S20_Popup_1", "Get_Beaker");
        Got();
        Assert.True(Has("s10_beaker") && !Active("campfire_beaker_done"));
        Back();
        Pick("s10_can_2");
        Use("s10_can_2");
        Tap("ricebowl_1");
        Assert.Equal("ani_1_3", Find<Spine.Unity.SkeletonAnimation>("dog_1").AnimationName);
        Tap("drawer_2_1");
        Pick("s10_chip");
        TapItem("s10_fuse", 1);
        Got();
        Opened<S20_Popup_2>("Popup_Box");
        // Host.Click returns false when the click is refused; the card stays locked until the
        // knife is used on the box.
        Assert.False(Host.Click("S20_Popup_2", "Get_KetCard"));
        Use("s10_knife");
        Click("S20_Popup_2", "Use_Knife");
        Click("S20_Popup_2", "Get_KetCard");
        Got();
        Assert.True(Active("box_empty"));
        Back();
        // Joining the card and the chip gives s10_keycard1_2, the card the door lock takes.
        Combine("s10_keycard1_1", "s10_chip");
        var doorLock = Opened<S20_Popup_4>("Popup_Door_lock");
        // The keypad refuses input until the card lights the lock.
        Assert.False(Host.Click("S20_Popup_4", "Touch_NumPad_7"));
        Use("s10_keycard1_2");
        Click("S20_Popup_4", "Use_KeyCard");
        Assert.True(Active("doorlock_lit"));
        Buttons(doorLock, "Touch_NumPad_", 1, 2, 3, 4, 5);
        Assert.True(Host.Get<UI2DSprite>(doorLock, "m_ScreenError").gameObject.activeSelf);
        // The wrong code 1-2-3-4-5 shows the error screen; the 1.2-second wait lets it clear
        // before 7-9-5-8-1 is entered.
        Host.Run(1.2f);
        Buttons(doorLock, "Touch_NumPad_", 7, 9, 5, 8, 1);
        Back();
        Tap("Door_Room1");
        Tap("Door_Room1");
        Host.Run(0.6f);
        Assert.Equal(2, Room());

        // Room 2: sprayer, desk paper, typewriter (wrong arrows and keys reset), record player
        // (the bookshelf stays shut before it), bookshelf, teddy bear, fuse; the passage back.
        Pick("s10_sprayer_1");
        // The sprayer filled from the beaker becomes s10_sprayer_2, used both on the desk paper
        // and later on the teddy bear.
        Combine("s10_sprayer_1", "s10_beaker");
        Opened<S20_Popup_5>("Popup_Desk_Paper");
        Use("s10_sprayer_2");
        Click("S20_Popup_5", "Use_Item");
        Assert.True(Active("desk_paper_2"));
        Back();
        var typewriter = Opened<S20_Popup_6>("Popup_Typewriter");
        Repeat(() => Click("S20_Popup_6", "Touch_Arrow_Right"), 6);
        Host.Run(1.2f);
        // Six right arrows and a 1.2-second wait lift the cover before the arrow sequence is
        // entered.
        Assert.False(Host.Get<GameObject>(typewriter, "m_Cover_2").activeSelf);
        foreach (var arrow in new[] { "Left", "Right", "Left", "Right", "Right", "Left" }) Click("S20_Popup_6", "Touch_Arrow_" + arrow);
        Assert.True(Active("typewriter_2"));
        Buttons(typewriter, "Touch_Button_", 1, 2, 3, 4, 5);
        // After a wrong key order the keys reset within 0.3 seconds, so the right order 4-3-5-1-2
        // starts from empty.
        Host.Run(0.3f);
        Buttons(typewriter, "Touch_Button_", 4, 3, 5, 1, 2);
        Assert.True(Active("typewriter_record"));
        Click("S20_Popup_6", "Get_Item");
        Back();
        Pick("s10_record");
        Tap("Popup_Bookshelf");
        var shelf = Host.Find<S20_Popup_8>();
        // Before the record is played, tapping the bookshelf leaves its popup hidden.
        Assert.False(shelf.gameObject.activeSelf);
        Opened<S20_Popup_7>("Popup_Audio");
        Use("s10_record");
        Click("S20_Popup_7", "Use_Item");
        Host.Run(2.1f);
        Assert.True(Active("bookshelf_unlocked"));
        Back();
        Opened<S20_Popup_8>("Popup_Bookshelf");
        Buttons(shelf, "Touch_Button_", 1, 2, 3, 4, 5, 6);
        Host.Run(1.2f);
        Buttons(shelf, "Touch_Button_", 4, 6, 2, 1, 3, 5);
        Assert.True(DoorOpen("Door_Room2"));
        Back();
        var teddy = Opened<S20_Popup_9>("Popup_Teddybear");
        Use("s10_sprayer_2");
        Click("S20_Popup_9", "Use_Item");
        Assert.True(Active("teddybear_wet"));
        Click("S20_Popup_9", "SolutionCheck");
        Assert.False(teddy.Get_IsSuccess());
        // The first SolutionCheck fails with no code entered; only the code 1-9-5-2-8 makes it
        // succeed.
        Press(teddy, "Touch_NumPad_", 1, 9, 5, 2, 8);
        Click("S20_Popup_9", "SolutionCheck");
        Back();
        Pick("s10_key2");
        TapItem("s10_fuse", 2);
        Got();
        Tap("Door_Room2");
        Host.Run(0.6f);
        Assert.Equal(1, Room());

        // Room 1 again: the machine (key, cover, then its keycard), the fuse box dials, the exit.
        Use("s10_key2");
        Tap("Popup_Machine");
        // The first tap with the key takes it from the inventory, and a second tap opens the
        // machine.
        Assert.False(Has("s10_key2"));
        Tap("Popup_Machine");
        Assert.True(Active("machine_open"));
        Opened<S20_Popup_10>("Popup_Machine");
        Click("S20_Popup_10", "Set_Button_1");
        Host.Run(3.2f);
        // The 3.2-second run lets the popup animation finish before the card is taken.
        Assert.False(Common.Shared.m_isPopupAni);
        Click("S20_Popup_10", "Get_KeyCard");
        Got();
        Assert.False(Active("machine_card"));
        Back();
        var fuses = Opened<S20_Popup_3>("Popup_Fusebox");
        Use("s10_fuse");
        Click("S20_Popup_3", "Use_Fuse_1");
        Use("s10_fuse");
        Click("S20_Popup_3", "Use_Fuse_2");
        Assert.True(Host.Get<GameObject>(fuses, "m_ButtonListObj").activeSelf);
        Press(fuses, "Use_Buton_", 0, 2, 6, 4);
        Assert.Equal("ani_4_3", Host.Get<Spine.Unity.SkeletonAnimation>(fuses, "m_Spine_Fuse").AnimationName);
        // The first dial order leaves the fuse animation at ani_4_3 with the drawer still shut;
        // the order 3-3-1-6 opens it.
        Press(fuses, "Use_Buton_", 3, 3, 1, 6);
        Assert.True(Host.Get<GameObject>(fuses, "m_Drawer").activeSelf);
        Back();
        var clearLock = Opened<S20_Popup_11>("Popup_ClearDoor_lock");
        // The same s10_keycard1_2 is used again, so the first door lock did not take it from the
        // inventory.
        Use("s10_keycard1_2");
        Click("S20_Popup_11", "Use_KeyCard");
        Buttons(clearLock, "Touch_NumPad_", 1, 7, 5, 6, 3);
        Back();
        Tap("Door_Room_Clear");
        Tap("Door_Room_Clear");

        Assert.Equal("False", PlayerPrefs.GetString("Chapter_2_StageClearAni_10"));
        Assert.Equal("stage_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        // Stage 20 is stored under chapter 2 as stage 10, so the clear keys and the cleared-hint
        // count use 10.
        AllCleared(10);
        Assert.Empty(Host.Errors);
    }
}
