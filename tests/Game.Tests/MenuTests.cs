/*
 * Checks the stage-map menus (achievements, settings, tutorial) and the music and effect sounds
 * for each scene. It drives popups through Host and reads their private labels and sprites along
 * with stored PlayerPrefs values. Several tests call Restart and enter the map again to show which
 * choices outlast the run: paid rewards, sound switches and the language.
 */
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void The_achievement_list_shows_progress_and_pays_a_reached_reward_once()
    {
        EnterStageSelect(1);
        // Achievement progress is read from PlayerPrefs strings named by achievement number.
        // Achievement 2 is set to its full 10, and achievement 5 to 1, which is already enough for
        // its reward.
        PlayerPrefs.SetString("Achivement_2_ClearCount_Cur", "10");
        PlayerPrefs.SetString("Achivement_5_ClearCount_Cur", "1");
        Assert.True(Host.Click("Achivements_Popup", "Show_Popup"));
        var bars = Host.FindAll<AchivementsBar>();
        // Bars follow achievement numbers from index 0, so bars[1] is achievement 2. The untouched
        // first bar shows 0/5 and the second shows 10/10.
        Assert.Equal(14, bars.Count);
        Assert.Equal("0/5", Host.Get<UILabel>(bars[0], "m_ClearCount").text);
        Assert.Equal("10/10", Host.Get<UILabel>(bars[1], "m_ClearCount").text);
        // An unreached bar shows neither its reward button nor its claimed text.
        Assert.False(Host.Get<GameObject>(bars[0], "m_Reward_Button").activeSelf);
        Assert.False(Host.Get<UILabel>(bars[0], "m_Reward_Clear_Text").gameObject.activeSelf);
        Assert.True(Host.Get<GameObject>(bars[1], "m_Reward_Button").activeSelf);

        // Each bar's reward button claims its own reward, once it is reached and only once.
        Assert.False(Host.Click("AchivementsBar(Clone)#1", "Get_Reward"));
        Assert.True(Host.Click("AchivementsBar(Clone)#2", "Get_Reward"));
        Assert.True(Host.Click("AchivementsBar(Clone)#5", "Get_Reward"));
        Assert.False(Host.Click("AchivementsBar(Clone)#2", "Get_Reward"));
        // The two claims together take coins from 0 to 100 and stamina from 100 to 110. Each claim
        // is recorded both in PlayerPrefs and in QuestDataList, where index 1 is achievement 2.
        Assert.Equal(100, UserData.coin);
        Assert.Equal(110, UserData.stamina);
        Assert.Equal("True", PlayerPrefs.GetString("Achivement_2_IsGetReward"));
        Assert.True(UserData.QuestDataList[1].m_IsGetReward);

        // Reopened after a restart, a paid reward stays paid.
        Back();
        Restart();
        EnterStageSelect(1);
        Host.Find<Achivements_Popup>().Show_Popup();
        // Achievement 2's button stays hidden because its paid flag was stored before the restart.
        Assert.False(Host.Get<GameObject>(Host.FindAll<AchivementsBar>()[1], "m_Reward_Button").activeSelf);

        var popup = Host.Find<Achivements_Popup>();
        // The two buttons open the game services screens in the order they are called.
        popup.Show_Achivements();
        popup.Show_LeaderBoard();
        Assert.Equal(new[] { "Achievements", "Leaderboards" }, GameServices.Instance.ScreensShown);
    }

    [Fact]
    public void Settings_switch_music_and_effects_for_good_and_the_language_relabels_at_once()
    {
        EnterStageSelect(1);
        var setting = Host.Find<Setting_Popup>();
        setting.Show_Popup();
        Host.Step();
        Assert.Equal("Settings", Host.Get<UILabel>(setting, "m_Text_Title").text);
        Assert.Equal("Music", Host.Get<UILabel>(setting, "m_Text_BGM").text);

        // Each switch turns its sound off and writes "False" under its own PlayerPrefs key at
        // once.
        setting.Set_BGM();
        Assert.False(SoundManager.GetInstance().IsBGM());
        Assert.Equal("False", PlayerPrefs.GetString("BGM_Sound"));
        setting.Set_SE();
        Assert.False(SoundManager.GetInstance().IsEffect());
        Assert.Equal("False", PlayerPrefs.GetString("Effect_Sound"));

        // One press moves to EnglishUK and seven more reach Italian. Every label, including the
        // stage detail's start button, and the flag sprite change along with it.
        setting.Set_Language();
        Assert.Equal(Language.EnglishUK, UserData.language);
        for (int i = 0; i < 7; i++) setting.Set_Language();
        Assert.Equal(Language.Italian, UserData.language);
        Assert.Equal("Musica", Host.Get<UILabel>(setting, "m_Text_BGM").text);
        Assert.Equal("Inizia", Host.Get<UILabel>(Host.Find<Chapter_Detail_Controller>(), "m_Text_StartButton").text);
        Assert.Equal("Language_9", Host.Get<UI2DSprite>(setting, "m_Language").sprite2D.name);
        // The press after Italian lands on Korea.
        setting.Set_Language();
        Assert.Equal(Language.Korea, UserData.language);
        Assert.Equal("배경음", Host.Get<UILabel>(setting, "m_Text_BGM").text);

        // After Restart the music stays off and Korea stays chosen, read back from storage.
        Restart();
        EnterStageSelect(1);
        Assert.False(SoundManager.GetInstance().IsBGM());
        Assert.Equal(Language.Korea, UserData.language);
    }

    [Fact]
    public void The_tutorial_shows_its_pages_and_the_arrows_wrap_around()
    {
        EnterStageSelect(1);
        var tutorial = Host.Find<Tutorial_Popup>();
        tutorial.Show_Popup();
        var text = Host.Get<UILabel>(tutorial, "m_Text");
        // The popup opens on page 0, whose spine animation is ani_1_1 after 1.1 s.
        Assert.Equal(XmlManager.instance.LoadTutorialDataByIndex(0), text.text);
        Host.Run(1.1f);
        Assert.Equal("ani_1_1", Host.Get<Spine.Unity.SkeletonAnimation>(tutorial, "m_Spine_Tutorial").state.GetCurrent(0).Animation);

        // Left from page 0 wraps to page 5, the last of six. Right twice then goes from 5 to 0 to
        // 1.
        tutorial.Set_Arrow_Left();
        Assert.Equal(XmlManager.instance.LoadTutorialDataByIndex(5), text.text);
        tutorial.Set_Arrow_Right();
        tutorial.Set_Arrow_Right();
        Assert.Equal(XmlManager.instance.LoadTutorialDataByIndex(1), text.text);

        Back();
        Assert.False(tutorial.gameObject.activeSelf);
    }

    [Fact]
    public void Each_scene_plays_its_music_and_effects_are_muted_when_switched_off()
    {
        EnterStageSelect(1);
        var sound = SoundManager.GetInstance();
        Assert.Equal("BGM_MainMenu", sound.m_BGM_AudioSource.clip.name);

        // Entering a stage switches the music to the in-game track and plays the start effect.
        // Stage effects then come from the S1_SE_List clone present in the scene.
        EnterStage(1);
        sound = SoundManager.GetInstance();
        Assert.Equal("BGM_InGame", sound.m_BGM_AudioSource.clip.name);
        Assert.Contains("eSE_InGameStart", Host.Played);
        sound.Play_Stage_SE(eSE_InGame.eSE_S1_Drawer2);
        Assert.Equal("eSE_S1_Drawer2", Host.Played[Host.Played.Count - 1]);
        Assert.NotNull(Host.Object("S1_SE_List(Clone)"));

        // Switching effects off sets the mixer's Effect_Volume to -80, the lowest level a Unity
        // audio mixer takes.
        sound.Effect_Active(false);
        float volume;
        sound.m_Mixer.GetFloat("Effect_Volume", out volume);
        Assert.Equal(-80f, volume);

        // Another stage plays from its own list.
        EnterStage(12);
        // The same enum value 0 names a different clip here, eSE_S12_1_s30, taken from stage 12's
        // own list.
        SoundManager.GetInstance().Play_Stage_SE((eSE_InGame)0);
        Assert.Equal("eSE_S12_1_s30", Host.Played[Host.Played.Count - 1]);
    }
}
