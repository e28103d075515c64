using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using StandIn;
using UnityEngine;
using Xunit;

public class Stage13Tests : StageTest
{
    [Fact]
    public void The_fairground_is_played_from_the_dart_to_the_exit_with_the_secret_pendant()
    {
        EnterStage(13);
        int life = Life();

        // Room 1: the dart bursts the balloon on the first key; the locker holds the mask and a
        // button; the monster hurts until it wears the mask, then gives the yellow ticket.
        Pick("s3_dart");
        Use("s3_dart"); Tap("balloon_1");
        Assert.True(Cleared(0));
        Pick("s3__key1");
        Pick("locker_1", "s3_mask"); Pick("s3_button_1");
        Tap("Monster"); Host.Run(2.1f);
        Assert.Equal(life - 1, Life());
        Use("s3_mask"); Tap("Monster");
        Assert.True(Cleared(2));
        Tap("Monster"); Got();
        Use("s3__key1"); Tap("Door_Room1"); Tap("Door_Room1"); Tap("Door_Room1"); Host.Run(0.5f);
        Assert.Equal(2, Room());

        // Room 2: the race is lost once (the runners go back), then won by the god hand.
        Pick("s3_button_3"); Pick("s3_button_5"); Pick("s3_chain");
        Tap("Popup_Race");
        var race = Host.Find<S13_Popup_3>();
        Click("S13_Popup_3", "Start_Button"); Host.Run(29.5f);
        var enemy = Host.Get<SkeletonAnimation>(race, "m_Spine_Enemy").transform;
        Assert.True(enemy.localPosition.x >= 248.9f);
        Assert.True(Host.Get<UI2DSprite>(race, "m_Error").gameObject.activeSelf);
        Host.Run(1.5f);
        Assert.Equal(-249.8f, enemy.localPosition.x);
        GodHand();
        Assert.True(race.Get_IsSuccess());
        Assert.Equal(0, UserData.coin);
        Pick("s3_ticket_red", true); Back();

        // The ticket machine: the yellow ticket lights the hammer's button.
        Tap("Popup_Ticket");
        Use("s3_ticket_yellow"); Click("S13_Popup_1", "Use_Ticket"); Click("S13_Popup_1", "Use_Button_Hammer");
        Pick("s3_hammer", true); Back();

        // The mole game, played with the hammer: friendly moles are hit the moment they come up.
        Tap("Popup_Mole");
        var mole = Host.Find<S13_Popup_4>();
        // A mole hit and the popup closed within the hit clip: the hole is ready for the next game.
        Use("s3_hammer"); Click("S13_Popup_4", "Button_Start");
        S13_Mole hit = null;
        for (int frame = 0; frame < 10 * 60 && hit == null; frame++)
        {
            Host.Step();
            hit = Host.FindAll<S13_Mole>().FirstOrDefault(h => Host.Get<SkeletonAnimation>(h, "m_Mole_Player").gameObject.activeSelf);
        }
        Click(hit.name, "Set_Touch"); Back(); Tap("Popup_Mole");
        Assert.False(Host.Get<bool>(hit, "m_IsDamageAni"));
        Use("s3_hammer"); Click("S13_Popup_4", "Button_Start");
        for (int frame = 0; frame < 31 * 60 && !mole.Get_IsSuccess(); frame++)
        {
            Host.Step();
            foreach (var hole in Host.FindAll<S13_Mole>())
            {
                var up = Host.Get<SkeletonAnimation>(hole, "m_Mole_Player");
                if (up.gameObject.activeSelf && up.AnimationName != "ani_3_1_2") Click(hole.name, "Set_Touch");
            }
        }
        Assert.True(mole.Get_IsSuccess());
        Pick("s3_ticket_blue", true); Back();

        Tap("Popup_Ticket");
        Use("s3_ticket_red"); Click("S13_Popup_1", "Use_Ticket"); Click("S13_Popup_1", "Use_Button_Ironball");
        Pick("s3_ironball_1", true);
        Use("s3_ticket_blue"); Click("S13_Popup_1", "Use_Ticket"); Click("S13_Popup_1", "Use_Button_Key");
        Pick("s3_key2", true); Back();

        // The button board: the three buttons placed, a wrong order pops them all back, the right
        // one opens the board on the second iron ball.
        Tap("Popup_Switchboard");
        var board = Host.Find<S13_Popup_2>();
        Use("s3_button_1"); Click("S13_Popup_2", "Use_Empty_A");
        Use("s3_button_3"); Click("S13_Popup_2", "Use_Empty_K");
        Use("s3_button_5"); Click("S13_Popup_2", "Use_Empty_R");
        Assert.True(Active("switchboard_button_5"));
        Buttons(board, "Use_Button_", 1, 2, 3, 4, 5, 6);
        Host.Run(1.2f);
        Assert.False(board.Get_IsSuccess());
        Assert.True(Host.Get<List<GameObject>>(board, "m_Pop_ButtonList").All(b => b.activeSelf));
        Buttons(board, "Use_Button_", 2, 4, 3, 6, 5, 1);
        Assert.True(board.Get_IsSuccess());
        Assert.True(Cleared(1));
        Assert.True(Active("switchboard_open"));
        Pick("s3_ironball_2", true); Back();
        Assert.False(Active("switchboard_ball"));

        // The clown opens on the second iron ball and the secret pendant, and gives the ball back.
        Use("s3_ironball_2"); Tap("Clown");
        Pick("c2_hidden_pendant");
        Assert.True(Cleared(6));
        Tap("s3_ironball_2_clown"); Got();
        Use("s3_key2"); Tap("Door_Room2"); Tap("Door_Room2"); Tap("Door_Room2"); Host.Run(0.5f);
        Assert.Equal(3, Room());

        // Room 3: Dracula bites until the iron ball stuns him, then gives his lever.
        Tap("Dracula"); Host.Run(2.1f);
        Use("s3_ironball_2"); Tap("Dracula");
        Assert.True(Cleared(3));
        Tap("Dracula"); Host.Run(1.1f); Tap("Dracula"); Got();
        Combine("s3_lever_2", "s3_chain");

        // The crank board: the first tap opens its wall, the next its popup; two turns with the
        // lever open it on the sword.
        Tap("Popup_Handleboard");
        Assert.True(Active("handleboard_wall_open"));
        Tap("Popup_Handleboard");
        var crank = Host.Find<S13_Popup_5>();
        Use("s3_lever_3"); Click("S13_Popup_5", "Set_Pendant");
        Assert.True(Active("handleboard_handle"));
        Crank(crank, crank.m_Handle.transform);
        Assert.True(Cleared(4));
        Assert.Equal("ani_1_2", Find<SkeletonAnimation>("Spine_Handleboard").AnimationName);
        Back();
        Pick("s3_sword");

        // The girl ghost wakes, hurts without the sword, and goes with it; the exit opens.
        Tap("GirlGhost"); Host.Run(1.4f);
        Tap("GirlGhost"); Host.Run(2.1f);
        Use("s3_sword"); Tap("GirlGhost");
        Assert.True(Cleared(5));
        Assert.Equal(life - 3, Life());
        Tap("Door_Room3_Clear"); Tap("Door_Room3_Clear");

        Assert.Equal("False", DataManager.Shard.Load_Data("Chapter_2_StageClearAni_3"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_Stage_3_GetSecretItem"));
        Assert.Equal("True", DataManager.Shard.Load_Data("Chapter_2_UnlockStage_4"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_free_god_hand_during_the_race_countdown_wins_the_race_for_good()
    {
        DataManager.Shard.Save_Data("S13_Popup_3_UseGodHand", "True");
        EnterStage(13);
        Pick("s3_dart");
        Use("s3_dart"); Tap("balloon_1"); Pick("s3__key1");
        Use("s3__key1"); Tap("Door_Room1"); Tap("Door_Room1"); Tap("Door_Room1"); Host.Run(0.5f);

        Tap("Popup_Race");
        var race = Host.Find<S13_Popup_3>();
        var enemy = Host.Get<SkeletonAnimation>(race, "m_Spine_Enemy").transform;
        float x = enemy.localPosition.x;
        Click("S13_Popup_3", "Start_Button"); Host.Run(1f);
        Click("RightTop_Menu", "Show_GodHandPopup");
        Assert.True(race.Get_IsSuccess());
        Host.Run(10f);
        Assert.Equal(x, enemy.localPosition.x);
        Back();
        Assert.False(race.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
