using System.Collections.Generic;
using System.Linq;
using StandIn;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class Stage10Tests : StageTest
{
    [Fact]
    public void Stage_10_from_the_shot_lock_through_the_basement_puzzles_to_the_second_floor_exit()
    {
        EnterStage(10);

        // Room 1: the key opens the shotgun case; the empty gun loaded with the screwdriver shoots
        // the door's lock.
        Pick("box1_1", "s10_key");
        Pick("drawer_1", "s10_driver");
        Use("s10_key"); Tap("Shotgun");
        Pick("Shotgun", "s10_gun_1");
        Combine("s10_gun_1", "s10_driver");
        Assert.Equal(new[] { "s10_driver", "s10_gun_2" }, Items());
        Use("s10_gun_2"); Tap("Door_Room1"); Got();
        Assert.Equal("ani_1_3", Find<SkeletonAnimation>("Door_Room1_Lock").AnimationName);
        Tap("Door_Room1");
        Assert.False(Active("Door_Room1_Lock"));
        Tap("Door_Room1"); Host.Run(0.5f);
        Assert.Equal(2, Room());

        // Room 2: the elevator goes down to the basement.
        Tap("Button_B1"); Host.Run(3f);
        Assert.True(Active("Elevator_B1"));
        Tap("Door_B1"); Host.Run(0.5f);
        Assert.Equal(3, Room());

        // The screwed cover hides the lever panel; its four levers pushed up to their end within
        // two seconds light the lamp, which shows the lens.
        Use("s10_driver"); Tap("LockDoor"); Tap("LockDoor");
        Tap("TrickCoverPuzzle");
        var levers = Find<S10_Popup_1_Puzzle>("S10_Popup_1_Puzzle");
        Assert.True(levers.gameObject.activeSelf);
        for (int i = 1; i <= 4; i++)
            Drag(levers, "Lever_" + i, Host.Object("Lever_" + i).transform, Host.Object("LeverEndY").transform, new Vector3(0, 10, 0));
        Assert.True(levers.Get_IsSuccess());
        Assert.True(Active("s10_lens") && Active("Lamp_Shadow"));
        Pick("s10_solution", true); Back();
        Pick("s10_lens");

        // The developing tray hurts a bare hand; the tweezers lift the soaked paper.
        Pick("Room3_drawer_1", "s10_paper_1");
        Pick("box2_1", "s10_tweezers");
        Tap("Popup_Tray");
        Use("s10_paper_1"); Click("S10_Popup_3", "Set_UseSolution");
        Use("s10_solution"); Click("S10_Popup_3", "Set_UseSolution");
        Damages(() => Click("S10_Popup_3", "Set_UseSolution"));
        Use("s10_tweezers"); Click("S10_Popup_3", "Set_UseSolution"); Got(); Back();

        // The lamp desk: lens with the switch off, switch on, soaked paper under it shows the clue.
        Tap("Popup_Desk");
        Use("s10_lens"); Click("S10_Popup_4", "Set_UseLens");
        Assert.True(Active("Desk_Lens"));
        Click("S10_Popup_4", "Set_UseSwitch");
        Assert.True(Active("Desk_LensOn") && !Active("Desk_Lens"));
        Use("s10_paper_2"); Click("S10_Popup_4", "Set_UsePaper");
        Assert.True(Active("Desk_Clue"));
        Back();

        // The floor buttons: a wrong order resets the hatch, the right one opens it on the pendant.
        var hatch = Find<SkeletonAnimation>("Spine_SubDoor");
        foreach (int i in new[] { 0, 1, 2, 3, 0, 1 }) { Tap("FloorButton_" + i); Host.Run(0.2f); }
        Assert.Equal("ani_2_2", hatch.AnimationName);
        Host.Run(0.6f);
        Assert.Equal("ani_2_1", hatch.AnimationName);
        foreach (int i in new[] { 2, 3, 1, 2, 0, 3 }) { Tap("FloorButton_" + i); Host.Run(0.2f); }
        Assert.Equal("ani_2_3", hatch.AnimationName);
        Pick("s10_pandent");

        // The keypad takes the pendant, refuses a wrong code, and opens on 1 5 4 8 3 9 with 5 and
        // 8 yellow; the gun safe then opens on the laser box.
        Tap("PopupGunCasePuzzle");
        Assert.False(Host.Click("S10_Popup_5", "Touch_NumPad_1"));
        Use("s10_pandent"); Click("S10_Popup_5", "Use_Pandent");
        Assert.True(Active("GunCase_Pandent"));
        foreach (int n in new[] { 1, 5, 4, 8, 3, 9 }) Click("S10_Popup_5", "Touch_NumPad_" + n);
        Assert.True(Active("ScreenError"));
        Host.Run(2f);
        foreach (string key in new[] { "1", "Y", "5", "G", "4", "Y", "8", "G", "3", "9" })
            Click("S10_Popup_5", key == "Y" ? "Touch_YellowButton" : key == "G" ? "Touch_GreenButton" : "Touch_NumPad_" + key);
        Assert.True(Active("ScreenOpen") && Active("GunCase_Open"));
        // A key pressed after it opens plays only its own sound, not the opening one again.
        Host.Run(2f);
        int played = Host.Played.Count;
        Click("S10_Popup_5", "Touch_NumPad_1");
        Assert.Equal(new[] { "eSE_S10_19_s29" }, Host.Played.Skip(played));
        Back();
        Tap("gunsafe_door_1");
        Assert.True(Active("gunsafe_door_2"));

        // The reloaded gun fires the laser; the button comes out of the box.
        Combine("s10_gun_1", "s10_driver");
        Tap("Popup_Lazer");
        Assert.False(Host.Click("S10_Popup_2", "Get_Item"));
        Use("s10_gun_2"); Click("S10_Popup_2", "Set_UseGun"); Got();
        Assert.False(Active("Laser_Plate"));
        Assert.False(Host.Click("S10_Popup_2", "Set_UseGun"));
        Pick("s10_button", true);
        Assert.False(Active("Laser_Board_Shadow"));
        Back();

        // Back in the elevator the button is fitted, and the second floor's door is the exit.
        Tap("Door_Back"); Host.Run(0.5f);
        Use("s10_button"); Tap("Button_1_Collider");
        Tap("Button_2F"); Host.Run(4f);
        Assert.True(Active("Elevator_2F"));
        Tap("Door_Room2_2_Clear"); Tap("Door_Room2_2_Clear");

        Assert.NotNull(DataManager.Shard.Load_Data("Chapter_1_StageClearAni_10"));
        Assert.Equal("stage_clear_1", InGameManager.GetInstance().m_InGameClear.AnimationName);
        AllCleared(7);
        Assert.Empty(Host.Errors);
    }

    static List<string> Items()
    {
        return Inventory.Shared.m_SlotList.Select(x => x.Get_ItemName()).Where(n => n != "Empty").OrderBy(n => n).ToList();
    }
}
