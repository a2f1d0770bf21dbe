using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the singletons are global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene with its own empty save folder, and fails if anything
// printed an exception.
public abstract class GameTest : IDisposable
{
    readonly string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", save);
        CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        Console.SetOut(output);
        AndroidStore.SetPaidForTests(false);
        Scene.Build(false);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        AndroidStore.SetPaidForTests(false);
        Directory.Delete(save, true);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    protected string Log => output.ToString();
    protected string SaveFolder => save;
    protected static GlobalData Data => GlobalData.instance;
    protected static GameUIManager UI => GameUIManager.instance;
    protected static ShopUIManager Shop => ShopUIManager.instance;
    protected static controller Ball => GlobalData.instance.ball.GetComponent<controller>();

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Commands.Execute(command);
    }

    // The program starts again on the same save.
    protected static void Restart(bool debug = false) => Scene.Build(debug);

    protected static GameObject Find(string name) => GameObject.Find(name);

    // Opens a level from the chapter map, waits for the ball and sets it falling, as physics
    // would (a ball at rest counts as stuck on a board).
    protected static void Play(int level)
    {
        if (level > 18)
            Data.maxLevel = 4;
        Run("send GameUIManager OnPlayGame", "send GameUIManager onMode" + ((level - 1) / 18 + 1), "send " + level + " onButtonClick");
        WaitForBall();
    }

    protected static void WaitForBall()
    {
        for (int i = 0; i < 1000 && !(UI.isStart && Data.ball != null && Data.ball.activeSelf); i++)
            Host.Advance(Host.FrameTime);
        Assert.True(UI.isStart);
        // The ball's Start runs in the frame after it appears.
        Host.Advance(Host.FrameTime);
        Run("move " + Data.ball.name + " 0 150 0 -1");
    }

    // Advances until the condition holds, at most the given seconds.
    protected static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += Host.FrameTime)
            Host.Advance(Host.FrameTime);
        return condition();
    }

    // Hearts whose light went out: the hits taken by the ball in play.
    protected static int HeartsLost
    {
        get
        {
            int lost = 0;
            foreach (GameObject heart in UI.GameStar)
                if (heart.activeSelf && !heart.transform.GetChild(0).gameObject.activeSelf)
                    lost++;
            return lost;
        }
    }
}
