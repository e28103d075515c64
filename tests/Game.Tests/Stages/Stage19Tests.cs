/*
 * Plays stage 19 from start to finish through the StageTest helpers. Taps, pickups, item uses and
 * popup button clicks drive the game host. Asserts check life, the current room, which objects are
 * active, and private popup fields read with Host.Get. The steps must run in the order shown,
 * because each item or unlocked state feeds a later puzzle, and Host.Run waits out damage and
 * room-change timings. At the end it checks the saved PlayerPrefs values and the clear animation,
 * calls AllCleared(13), and confirms the host logged no errors.
 */
using System.Collections.Generic;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage19Tests : StageTest
{
    [Fact]
    public void Cellar_is_escaped_through_keybox_sensor_power_keypad_lever_plant_and_DNA_lock_with_the_secret_hammer()
    {
        EnterStage(19);
        // Life is read here rather than assumed, so each shock is checked as a drop of one from
        // whatever the starting count is.
        int life = Life();

        // Room 1: the locked door shocks; magnet, keybox, key, cabinet, bow, sensor.
        Tap("Door_Room1");
        Assert.Equal(life - 1, Life());
        // Waiting 2.1 seconds lets the damage sequence finish before the next tap.
        Host.Run(2.1f);
        Tap("drawer_1");
        Pick("s9_magnet");
        Tap("Popup_Keybox");
        var keybox = Host.Find<S19_Popup_1>();
        Assert.True(keybox.gameObject.activeSelf);
        Use("s9_magnet");
        Click("S19_Popup_1", "Use_Magnet");
        Assert.True(Active("keybox_magnet"));
        // The drag moves the magnet from the magnet transform to magnet_max with an x offset of
        // 10. After it, keybox_1 is hidden and s9_magnet_2 is in the inventory.
        Drag(keybox, "Magnet", Host.Object("magnet").transform, Host.Object("magnet_max").transform, new Vector3(10, 0, 0));
        Assert.False(Active("keybox_1"));
        Assert.True(Has("s9_magnet_2"));
        Got();
        Back();
        // Dismantling the loaded magnet is what yields the key that the cabinet takes.
        Dismantle("s9_magnet_2");
        Assert.True(Has("s9_key"));
        Pick("s9_knife");
        Use("s9_knife");
        Tap("speaker_1");
        Pick("s9_wire");
        Use("s9_key");
        Tap("cabinet");
        Assert.False(Has("s9_key"));
        Pick("s9_bow_2");
        Use("s9_bow_2");
        Tap("sensor_1");
        Assert.True(DoorOpen("Door_Room1"));
        Tap("Door_Room1");
        Host.Run(0.6f);
        Assert.Equal(2, Room());

        // Room 2: taser and film; switchboard (the lever does nothing before the wire), generator
        // (a wrong button loses a light), keypad (a wrong code resets).
        Tap("cabinet_1");
        Assert.False(Active("cabinet_1_web"));
        Pick("s9_taser_2");
        Pick("s9_film");
        Tap("Popup_Switchboard");
        // Host.Click returning false shows the lever can't be clicked before the knife and cover
        // steps.
        Assert.False(Host.Click("S19_Popup_2", "Use_Lever"));
        Use("s9_knife");
        Click("S19_Popup_2", "Use_Knife");
        Click("S19_Popup_2", "Use_Cover");
        Assert.True(Active("switchboard_2"));
        Click("S19_Popup_2", "Use_Lever");
        Assert.False(Active("room2_light"));
        Use("s9_wire");
        Click("S19_Popup_2", "Use_Wire");
        Click("S19_Popup_2", "Use_Lever");
        Assert.True(Active("room2_light") && Active("generator_standby") && Active("wall_code"));
        Back();
        Tap("Popup_Generator");
        var generator = Host.Find<S19_Popup_4>();
        // m_Led_List is read so the test can watch the generator's progress lights.
        var leds = Host.Get<List<GameObject>>(generator, "m_Led_List");
        // Each pass clicks Right, Left, Up and Down once. One pass lights the LED at index 2, and
        // a stray Up turns it off again.
        void Sequence() { foreach (var b in new[] { "Right", "Left", "Up", "Down" }) Click("S19_Popup_4", "Set_Button_" + b); }
        Sequence();
        Assert.True(leds[2].activeSelf);
        Click("S19_Popup_4", "Set_Button_Up");
        Assert.False(leds[2].activeSelf);
        // Ten more correct passes bring the generator to success.
        for (int i = 0; i < 10; i++) Sequence();
        Assert.True(generator.Get_IsSuccess());
        Assert.True(Active("generator_running") && Active("doorlock_on"));
        Back();
        Tap("Popup_Door_lock");
        var keypad = Host.Find<S19_Popup_6>();
        Assert.True(Host.Get<GameObject>(keypad, "m_ButtonObj").activeSelf);
        Buttons(keypad, "Touch_NumPad_", 1, 2, 3, 4, 5);
        Click("S19_Popup_6", "Touch_NumPad_Enter");
        // The wrong code 12345 shows the error screen, and the 1.2-second run lets it clear before
        // the right code 36728 is entered.
        Assert.True(Host.Get<UI2DSprite>(keypad, "m_ScreenError").gameObject.activeSelf);
        Host.Run(1.2f);
        Buttons(keypad, "Touch_NumPad_", 3, 6, 7, 2, 8);
        Click("S19_Popup_6", "Touch_NumPad_Enter");
        Back();
        Tap("Door_Room2");
        Host.Run(0.6f);
        Assert.Equal(3, Room());

        // Room 3: the bottle shocks bare hands; taser on lever and bottle, hammer and knife on the
        // plant, the secret plant and glass case, the x-ray film, then the DNA lock.
        life = Life();
        // Life is read again on reaching room 3, so the bottle's shock is measured from here.
        Tap("bottle_1");
        Assert.Equal(life - 1, Life());
        Host.Run(2.1f);
        Use("s9_taser_2");
        Tap("lever_1");
        Tap("lever_1");
        Assert.True(Active("shutter_open") && Active("xrayboard_power"));
        Tap("bottle_1");
        Pick("s9_tube_1");
        Pick("s9_hammer_2");
        Use("s9_hammer_2");
        Tap("plant_1");
        Use("s9_knife");
        Tap("plant_1");
        Got();
        Assert.True(Has("s9_plant_1"));
        Use("s9_taser_2");
        Tap("secret_plant");
        Host.Run(0.6f);
        Tap("secret_plant");
        Host.Run(0.6f);
        Use("s9_hammer_2");
        Tap("secret_glass_1");
        Pick("c2_hidden_hammer");
        // This shared flag marks the secret hammer pickup; it is checked later as
        // Chapter_2_Stage_9_GetSecretItem.
        Assert.True(Common.Shared.m_IsGetSecretItem);
        Tap("Popup_Xrayboard");
        Use("s9_film");
        Click("S19_Popup_3", "Use_Film");
        Click("S19_Popup_3", "Set_Switch_Off");
        Assert.True(Active("xray_on") && Active("film_on"));
        Back();
        Combine("s9_tube_1", "s9_plant_1");
        Assert.True(Has("s9_tube_2"));
        Tap("Popup_ClearDoorLock");
        var dna = Host.Find<S19_Popup_7>();
        Click("S19_Popup_7", "Open_DNA_Cover");
        Use("s9_tube_2");
        Click("S19_Popup_7", "Use_DNA_Bottle");
        Assert.True(Active("dna_monitor_2"));
        Buttons(dna, "Touch_NumPad_", 1, 2, 3, 4);
        // The wrong code 1234 shows m_Out. After 1.7 seconds the first number sprite is hidden,
        // meaning the entry was reset, and then 6519 is entered.
        Assert.True(Host.Get<GameObject>(dna, "m_Out").activeSelf);
        Host.Run(1.7f);
        Assert.False(Host.Get<List<UI2DSprite>>(dna, "m_NumList")[0].gameObject.activeSelf);
        Buttons(dna, "Touch_NumPad_", 6, 5, 1, 9);
        Back();
        Tap("Door_Room_Clear");

        // The clear-animation key is compared as the string "False", not just checked for
        // presence.
        Assert.Equal("False", PlayerPrefs.GetString("Chapter_2_StageClearAni_9"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_2_Stage_9_GetSecretItem"));
        Assert.Equal("stage_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        AllCleared(13);
        Assert.Empty(Host.Errors);
    }
}
