// Stand-in for Gley's game services (sign-in, achievements, leaderboards): the player is signed
// in locally; submitted achievements and scores are recorded and each call answers success.
// The achievement and leaderboard enums are the game's own (generated per project), so they are
// taken here as Enum.
using System;
using System.Collections.Generic;

public class GameServices
{
    static GameServices s_Instance;
    bool m_LoggedIn;

    public static GameServices Instance { get { return s_Instance ?? (s_Instance = new GameServices()); } }

    public readonly List<string> Achievements = new List<string>();
    public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
    public readonly List<string> ScreensShown = new List<string>();

    public bool IsLoggedIn() { return m_LoggedIn; }

    public void LogIn(Action<bool> loginComplete)
    {
        m_LoggedIn = true;
        loginComplete?.Invoke(true);
    }

    public void SubmitAchievement(Enum achievementName, Action<bool, string> submitComplete)
    {
        if (!Achievements.Contains(achievementName.ToString())) Achievements.Add(achievementName.ToString());
        submitComplete?.Invoke(true, null);
    }

    public void SubmitAchievementScore(Enum achievementName, double score, Action<bool, string> submitComplete)
    {
        SubmitAchievement(achievementName, submitComplete);
    }

    public void SubmitScore(long score, Enum leaderboardName, Action<bool, string> submitComplete)
    {
        Scores[leaderboardName.ToString()] = score;
        submitComplete?.Invoke(true, null);
    }

    public void ShowAchievementsUI() { ScreensShown.Add("Achievements"); }
    public void ShowLeaderboadsUI() { ScreensShown.Add("Leaderboards"); }
}
