using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they never run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the host does, on a first launch, and drives it with the host's
/// commands; the log is what the game printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Engine.Reset(false);
        Console.SetOut(log);
        Program.StartGame();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Billing.AnswerPaidForTest(false);
    }

    // A new start of the game: every object gone, the saved PlayerPrefs kept.
    protected static void Restart()
    {
        Engine.Reset(true);
        Program.StartGame();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            CommandRunner.Run(command);
    }

    protected static void Repeat(string command, int times)
    {
        Run(Enumerable.Repeat(command, times).ToArray());
    }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
    protected static bool IsActive(string name) { return GameObject.Find(name) != null; }
    protected static GameManager Manager { get { return Singleton<GameManager>.Instance; } }
    protected static int Coins { get { return Manager.player.score; } }
    protected static float Progress(string bar) { return Find<UIProgressBar>(bar).value; }

    // The last game state printed.
    protected string State
    {
        get { return log.ToString().Split('\n').Last(l => l.StartsWith("state: ")).Substring(7).Trim(); }
    }

    protected static void OpenStage(int level)
    {
        Run("HomeScreenPanel PlayButtonHandler", "MapScreenPanel LevelButtonClicked Level0" + level);
    }

    // A made pot waits in the gallery slot 1.
    protected static void PotInFirstSlot(int potId, int patternId, int colorId)
    {
        Manager.gallerySlotsData[0].SetDirty("True");
        DataProvider.SetGalleryPots(new[] { potId, 50, 50, 50, 50, 50 });
        DataProvider.SetGalleryPotsPatterns(new[] { patternId, 50, 50, 50, 50, 50 });
        DataProvider.SetGalleryPotsColorsId(new[] { colorId, 50, 50, 50, 50, 50 });
    }
}
