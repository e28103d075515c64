/*
 * Connects the game to the GameServices wrapper for login, leaderboards and achievements. A scene
 * instance persists across loads, and GetInstance finds it but never creates one. Awake fills the
 * achievement and leaderboard arrays from their enums, and every submit call indexes into these
 * arrays, so Awake must run before any submit. Scores are added to the "BestScore" PlayerPrefs
 * entry through DataManager before they are submitted. Stage achievements are chosen from the
 * chapter and stage held in COMMON.Common.Shared.
 */
using UnityEngine;
using System;
using COMMON;

public class GameCenterManager : MonoBehaviour
{
    private Common m_Common;
    private DataManager m_DataManager;

    private bool _isFirstLoginCheck;

    private AchievementNames[] allAchievements;		// all available Game Center achievements
    private LeaderboardNames[] allLeaderboards;		// all available Game Center leaderboards

    private int indexNumberAchievements;
    private int indexNumberLeaderboards;

    private static GameCenterManager instance;

    /// <summary>
    /// Returns null when no GameCenterManager exists in the loaded scenes.
    /// </summary>
    public static GameCenterManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(GameCenterManager)) as GameCenterManager;
        }
        return instance;
    }

    


    void OnDestroy()
    {
        m_Common = null;
        m_DataManager = null;
        // Clearing the static lets GetInstance search the scene again after this object is
        // destroyed.
        instance = null;
    }


    void Awake()
    {
        // 원하는 오브젝트를 파괴하지 않고 씬전환 유지 하면.
        DontDestroyOnLoad(gameObject);

        m_Common = COMMON.Common.Shared;

        // Accessing Shard here creates the DataManager container if it does not exist yet.
        m_DataManager = DataManager.Shard;


        // 도전과제 리스트 만들기
        int _countIndexNum = System.Enum.GetValues(typeof(AchievementNames)).Length;
        allAchievements = new AchievementNames[_countIndexNum];

        for( int i = 0; i < _countIndexNum; i++)
        {
            // Element i is the enum value cast from i, so the array lists the declared names in
            // order only when their values run 0, 1, 2 without gaps.
            allAchievements[i] = (AchievementNames)i;
        }


        // 리더보드
        int _countIndexNum2 = System.Enum.GetValues(typeof(LeaderboardNames)).Length;
        allLeaderboards = new LeaderboardNames[_countIndexNum2];

        for (int i = 0; i < _countIndexNum2; i++)
        {
            allLeaderboards[i] = (LeaderboardNames)i;
        }

    }


    // 게임센터 로그인
    public void LogIn()
    {
        // The login request is skipped when the player is already logged in, so LoginResult is
        // called only for a new attempt.
        if (!GameServices.Instance.IsLoggedIn())
        {
            GameServices.Instance.LogIn(LoginResult);
        }
    }

    // 로그인 결과
    void LoginResult(bool success)
    {
        if (success)
        {
        }
    }


    // GameCenter Show리더보드
    public void Show_LeaderBoard()
    {
        GameServices.Instance.ShowLeaderboadsUI();
    }


    /// <summary>
    /// Adds the given score to the stored running total and submits that total, not the single
    /// value. For example, a stored "120" and a _bestScore of 30 store and submit 150, and with
    /// nothing stored, 30 is stored and submitted. A stored value that is not a valid long makes
    /// long.Parse throw before anything is saved.
    /// </summary>
    public void Set_LeaderBoard_Score(long _bestScore)
    {
        long _totalScore = 0;
        string _str11 = DataManager.Shard.Load_Data("BestScore");
        if (_str11 == null)
        {
            _totalScore = _bestScore;
        }
        else
        {
            _totalScore = long.Parse(_str11);
            _totalScore += _bestScore;
        }

        DataManager.Shard.Save_Data("BestScore", _totalScore.ToString());
        // The total is saved locally before it is submitted, so a failed submit still leaves the
        // local total increased.
        GameServices.Instance.SubmitScore(_totalScore, allLeaderboards[indexNumberLeaderboards], ScoreSubmitted);
    }



    void ScoreSubmitted(bool success, string message)
    {
        if (success)
        {
            // Reporting Score was sucessfully
        }
        else
        {
            // Reporting the Score failed Show a message for feedbacd
            Debug.LogError("Score failed to submit: " + message);
        }
    }    




    // 게임센터 도전과제
     // GameCenter Show도전과제
    public void Show_Achivement()
    {
        GameServices.Instance.ShowAchievementsUI();
    }




    // 스테이지 클리어시 등록되는 업적 등록
    public void Clear_Achivement_Stage()
    {
        // Chapter 1 stage n maps to index n - 1, and chapter 2 stage n maps to index n + 9; for
        // example, chapter 2 stage 3 gives 12. Any other chapter or stage leaves
        // indexNumberAchievements at the value from the previous call.
        if (COMMON.Common.Shared.m_SelectChapter == 1)
        {
            if (COMMON.Common.Shared.m_SelectStage == 1)
            {
                indexNumberAchievements = 0;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 2)
            {
                indexNumberAchievements = 1;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 3)
            {
                indexNumberAchievements = 2;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 4)
            {
                indexNumberAchievements = 3;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 5)
            {
                indexNumberAchievements = 4;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 6)
            {
                indexNumberAchievements = 5;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 7)
            {
                indexNumberAchievements = 6;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 8)
            {
                indexNumberAchievements = 7;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 9)
            {
                indexNumberAchievements = 8;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 10)
            {
                indexNumberAchievements = 9;
            }
        }
        else if (COMMON.Common.Shared.m_SelectChapter == 2)
        {
            if (COMMON.Common.Shared.m_SelectStage == 1)
            {
                indexNumberAchievements = 10;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 2)
            {
                indexNumberAchievements = 11;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 3)
            {
                indexNumberAchievements = 12;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 4)
            {
                indexNumberAchievements = 13;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 5)
            {
                indexNumberAchievements = 14;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 6)
            {
                indexNumberAchievements = 15;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 7)
            {
                indexNumberAchievements = 16;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 8)
            {
                indexNumberAchievements = 17;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 9)
            {
                indexNumberAchievements = 18;
            }
            else if (COMMON.Common.Shared.m_SelectStage == 10)
            {
                indexNumberAchievements = 19;
            }
        }

        // The index is used on allAchievements directly, so it must be below the number of
        // AchievementNames values or this line throws IndexOutOfRangeException.
        GameServices.Instance.SubmitAchievement(allAchievements[indexNumberAchievements], AchievementSUbmitted);
    }



    // 게임센터 특정 도전과제
    // IOS 도전 과제
    public void Clear_Ios_Achivement(int _index, double _score)
    {
        // _index is used as an array position without a check, and it stays in
        // indexNumberAchievements for later calls.
        indexNumberAchievements = _index;
        GameServices.Instance.SubmitAchievementScore(allAchievements[indexNumberAchievements], _score, AchievementSUbmitted);
    }



    /// <summary>
    /// Both achievement submit paths share this callback, and only a failure produces output, as an
    /// error log that carries the service's message.
    /// </summary>
    void AchievementSUbmitted(bool success, string message)
    {
        if (success)
        {
            // Reporting Achievement was sucessfully
        }
        else
        {
            // Reporting the Achievement failed Show a message for feedbacd
            Debug.LogError("Achivement failed to submit: " + message);
        }
    }  

}
