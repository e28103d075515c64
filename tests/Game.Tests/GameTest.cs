using System;
using System.IO;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new engine: no objects, fresh saves and the game's static state as at launch.
public abstract class GameTest
{
    static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    protected GameTest()
    {
        Host.Reset(SaveDir, false, typeof(Title).Assembly);
        Scenes.Register();
    }

    // A restart of the game: a new engine and process state, the saves kept.
    protected static void Restart()
    {
        Host.Reset(SaveDir, true, typeof(Title).Assembly);
        Scenes.Register();
    }

    // The start as the player sees it: permission, logo, then the title once its fade is over.
    protected static void Launch()
    {
        Host.LoadScene(Scenes.First);
        Host.Run(5f);
    }

    // The first scene's managers up and the title's loads done.
    static void Loaded()
    {
        Host.LoadScene(Scenes.First);
        Host.Step();
        Common.Shared.Load_StageDataList();
        UserData.LoadData();
    }

    // A stage in game, as the stage map starts it: the first scene's managers, the title's loads,
    // the selection, then the in-game scene once its start animation is over.
    protected static void EnterStage(int stage)
    {
        Loaded();
        Common.Shared.m_SelectChapter = (stage - 1) / 10 + 1;
        Common.Shared.m_SelectStage = (stage - 1) % 10 + 1;
        Host.LoadScene("Scene_InGame");
        Host.Run(3f);
    }

    // The stage map of a chapter, as the chapter scene opens it after the title's loads.
    protected static void EnterStageSelect(int chapter)
    {
        Loaded();
        Common.Shared.m_SelectChapter = chapter;
        Host.LoadScene("Scene_StageSelect");
        Host.Run(1.5f);
    }

    protected static T Find<T>(string name) where T : Component { return Host.Object(name).GetComponent<T>(); }

    // A tap on a stage object, where the main camera shows it.
    protected static void Tap(string name)
    {
        Host.TapWorld(Host.Object(name).transform.position);
        Host.Run(0.1f);
    }

    // A clear door of the stage unlocked and opened, as its key or puzzle opens it, then tapped:
    // the stage is cleared.
    protected static void Clear(string door)
    {
        Find<Obj_Door>(door).Set_IsPuzzle_UnLock();
        Find<Obj_Door>(door).Set_Open();
        Tap(door);
    }

    // A popup closed as the back key closes it, its Hide clip run to the end.
    protected static void Back()
    {
        Host.Key(KeyCode.Escape);
        Host.Run(Build.HideClip + 0.5f);
    }
}
