/*
 * Plays each tutorial level and checks the hint's text, what closes it, the pause it holds and the
 * saved flag. Hint is the TeachManager label that every tutorial writes to.
 */
using UnityEngine;
using Xunit;

// The tutorials of levels 2, 19, 20 and 37: hints closed by a tap or by POWER, progress saved.
public class TutorialTests : GameTest
{
    static UILabel Hint => TeachManager.instance.TeachLabel;

    [Fact]
    public void LevelTwoCatchesForThePlayerPowerClosesTheHintAndTheWinSavesIt()
    {
        // Level 2 starts in Pingpong. Neither ZFunctionClick nor OnPause changes anything, and
        // only POWER hides the hint.
        Play(2);
        Assert.Equal(StateType.Pingpong, Ball.state);
        Assert.True(TeachManager.instance.Teach2Shou.activeSelf);
        Assert.Equal("Holding down the [f8663c]POWER[-] button.", Hint.text);
        Run("send GameUIManager ZFunctionClick", "send GameUIManager OnPause");
        Assert.Equal(StateType.Pingpong, Ball.state);
        Assert.False(UI.PausePanel.activeSelf);
        Run("send GameUIManager XFunctionPress");
        Assert.False(Hint.gameObject.activeInHierarchy);
        Run("send GameUIManager XFunctionRelease", "touch Finish");
        Assert.True(Data.is2Teached);
        Assert.False(TeachManager.instance.Teach2Shou.activeSelf);
    }

    [Fact]
    public void LevelNineteenHintsTheCatchAndTheReleaseAndSavesThem()
    {
        Play(19);
        // The hint freezes time at 0. Each ClickFunc answers it, first catching (Change) and then
        // releasing (None), and the release saves is19Teached.
        Run("move item1 160 20 0 -1", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Touch the screen, I'll catch the object", Hint.text);
        Run("send TeachManager ClickFunc");
        Assert.Equal(StateType.Change, Ball.state);
        Run("move item1 50 20 -0.5 0", "wait 0.1");
        Assert.Equal("Touch the screen again, I'll release the object", Hint.text);
        Run("send TeachManager ClickFunc");
        Assert.Equal(StateType.None, Ball.state);
        Assert.True(Data.is19Teached);
    }

    [Fact]
    public void LevelTwentyHintsThePushWhichOnlyPowerClosesAndTheWinSavesIt()
    {
        Play(20);
        Run("move item1 -250 -50 0 -1", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Long press the [f8663c]POWER[-] button to push on reversely", Hint.text);
        // Here a tap leaves time frozen; only POWER resumes it and starts the push.
        Run("send TeachManager ClickFunc");
        Assert.Equal(0, Time.timeScale);
        Run("send GameUIManager XFunctionPress");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(StateType.Push, Ball.state);
        Run("send GameUIManager XFunctionRelease", "touch Finish");
        Assert.True(Data.is20Teached);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelThirtySevenFollowsTheCatchWithAPowerHintThatPowerSaves()
    {
        Play(37);
        Run("move item1 0 90 0 -1", "wait 0.1");
        Assert.Equal("Touch the screen, I'll catch the object", Hint.text);
        // The catch hint leads to a POWER hint that a tap cannot close. Pressing POWER resumes
        // time and saves is37Teached, which must survive Restart.
        Run("send TeachManager ClickFunc", "wait 0.1");
        Assert.Equal("Click [f8663c]POWER[-] button to get moved instantly", Hint.text);
        Run("send TeachManager ClickFunc");
        Assert.Equal(0, Time.timeScale);
        Run("send GameUIManager XFunctionPress");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Data.is37Teached);
        Restart();
        Assert.True(Data.is37Teached);
    }
}
