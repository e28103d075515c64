using System;
using System.Reflection;
using COMMON;
using StandIn;
using Xunit;

public class ServicesTests : GameTest
{
    [Fact]
    public void The_logo_logs_in_a_first_clear_submits_its_achievement_and_score_and_the_native_screens_open()
    {
        Launch();
        Assert.True(GameServices.Instance.IsLoggedIn());

        Common.Shared.m_SelectChapter = 1;
        Common.Shared.m_SelectStage = 1;
        Host.LoadScene("Scene_InGame");
        Host.Run(3f);
        // An open clear door, as a stage holds one; each touch of it clears the stage again.
        var door = Build.Script<Obj_Door>("Door_Test");
        Build.Obj("Open", door.transform);
        Host.Set(door, "direction", Enum.Parse(typeof(Obj_Door).GetNestedType("Direction", BindingFlags.NonPublic), "Clear"));
        door.Set_Open();
        door.Find();
        door.Find();
        Assert.Equal(new[] { "Chapter1_Stage1_Clear" }, GameServices.Instance.Achievements);
        Assert.Equal(3000, GameServices.Instance.Scores["BestScore"]);
        Assert.Equal("3000", DataManager.Shard.Load_Data("BestScore"));

        Host.LoadScene("Scene_StageSelect");
        Host.Run(1.5f);
        Host.Find<Achivements_Popup>().Show_Popup();
        Host.Click("Achivements_Popup", "Show_Achivements");
        Host.Click("Achivements_Popup", "Show_LeaderBoard");
        Assert.Equal(new[] { "Achievements", "Leaderboards" }, GameServices.Instance.ScreensShown);
        // The only error: the reward video that loaded in the logo scene asked for a shop there.
        Assert.Equal(new[] { "Singleton Error" }, Host.Errors);
    }
}
