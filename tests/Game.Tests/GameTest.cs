using System;
using System.IO;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a new engine: no objects, fresh saves and the game's static state as at launch.
public abstract class GameTest
{
    static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    protected GameTest()
    {
        Host.Reset(SaveDir, false, typeof(Title).Assembly);
    }

    // A restart of the game: a new engine and process state, the saves kept.
    protected static void Restart()
    {
        Host.Reset(SaveDir, true, typeof(Title).Assembly);
    }
}
