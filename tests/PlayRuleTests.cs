/*
 * Plays levels through scripted touches, moves and button messages and checks the rules of stars,
 * rewards, hints, props, hazards, POWER modes, time and level endings. Body is fetched on each
 * use, so after a respawn it reads the new ball.
 */
using UnityEngine;
using Xunit;

// The rules of play the jobs rest on: stars, rewards, chapters, hits, power-ups, time and rockets.
public class PlayRuleTests : GameTest
{
    static Rigidbody2D Body => Data.ball.GetComponent<Rigidbody2D>();

    [Fact]
    public void StarsFollowTheHitsTheRewardGrowsWithPlaceStarsAndChapterAndTheBestIsKept()
    {
        Data.ballLife[0] = 5;
        Play(21);
        Run("touch Finish", "wait 5");
        // A clean run gives 3 stars. Each Board hit on a later run takes one star and lowers the
        // reward to 35, then 27, while LevelMaxStar[20] keeps the best, 3.
        Assert.Equal(3, Data.LevelMaxStar[20]);
        Assert.Equal(2042, Data.gold);
        Run("send GameUIManager Again");
        WaitForBall();
        Run("touch Board", "wait 0.3", "touch Finish", "wait 5");
        Assert.Equal(2, UI.starCount);
        Assert.Equal("35", UI.finishgold.text);
        Assert.Equal(3, Data.LevelMaxStar[20]);
        Run("send GameUIManager Again");
        WaitForBall();
        Run("touch Board", "wait 0.3", "touch Board", "wait 0.3", "touch Finish", "wait 5");
        Assert.Equal(1, UI.starCount);
        Assert.Equal("27", UI.finishgold.text);
    }

    [Fact]
    public void TheCartsStarsComeFromTheTimeLeftAndAHitCostsTheThird()
    {
        Play(6);
        // getBall and timetotal are set by hand: with 4 balls collected, 30 s left gives 2 stars
        // and 19 s gives 1.
        UI.getBall = 4;
        UI.timetotal = 30;
        Run("touch Gouwuche", "wait 5");
        Assert.Equal(2, UI.starCount);
        Run("send GameUIManager Again");
        WaitForBall();
        UI.getBall = 4;
        UI.timetotal = 19;
        Run("touch Gouwuche", "wait 5");
        Assert.Equal(1, UI.starCount);
        Run("send GameUIManager Again");
        WaitForBall();
        UI.getBall = 4;
        // The third run keeps the level's own time, and the Board hit brings it down to 2 stars.
        Run("touch Board", "wait 0.3", "touch Gouwuche", "wait 5");
        Assert.Equal(2, UI.starCount);
    }

    [Fact]
    public void ChaptersOpenAt40And85And131Stars()
    {
        foreach ((int stars, int chapters) in new[] { (39, 1), (40, 2), (84, 2), (85, 3), (130, 3), (131, 4) })
        {
            // clamp(stars − 3i, 0, 3) fills levels with 3 stars from the front so the total is
            // exactly stars; for 40 that is 13 levels of 3 and a 14th with 1.
            for (int i = 0; i < Data.LevelMaxStar.Length; i++)
                Data.LevelMaxStar[i] = System.Math.Clamp(stars - 3 * i, 0, 3);
            UI.CountMaxStar();
            // The pairs test each threshold from both sides: 39/40, 84/85 and 130/131.
            Assert.Equal(chapters, Data.maxLevel);
        }
    }

    [Fact]
    public void TheUpgradeHintComesOnTheThirdAndEvery15thDeathWhileTheBallCanGrow()
    {
        Play(3);
        Assert.True(UI.Tishi.activeSelf);
        // Starting from 1, the first death makes 2 with no hint. The next makes 3, and the hint
        // opens under title, with ZFunctionClick then leading to the lose panel.
        Data.dieCount = 1;
        Run("touch qiang", "wait 1.4");
        Assert.False(UI.TeachNext.activeSelf);
        Run("send GameUIManager ZFunctionClick");
        WaitForBall();
        Run("touch qiang", "wait 1.4");
        Assert.Equal(3, Data.dieCount);
        Assert.True(UI.TeachNext.activeSelf);
        Assert.Equal("title", UI.TeachNext.transform.parent.name);
        Run("send GameUIManager ZFunctionClick");
        Assert.True(UI.losePanel.activeSelf);

        // At 91 the count is expected to stay 91 with no hint. From 14, the death is the 15th and
        // the hint shows again.
        Data.dieCount = 91;
        Run("send GameUIManager Again");
        WaitForBall();
        Run("touch qiang", "wait 1.4");
        Assert.Equal(91, Data.dieCount);
        Assert.False(UI.TeachNext.activeSelf);

        Data.dieCount = 14;
        Run("send GameUIManager Again");
        WaitForBall();
        Run("touch qiang", "wait 1.4");
        Assert.True(UI.TeachNext.activeSelf);

        // With ballLife[0] at 5 the ball cannot grow, so Tishi is off, no hint follows, and
        // ZFunctionClick leaves the lose panel closed.
        Data.dieCount = 2;
        Data.ballLife[0] = 5;
        Run("send GameUIManager Again");
        WaitForBall();
        Assert.False(UI.Tishi.activeSelf);
        Run("touch qiang", "wait 1.4");
        Assert.False(UI.TeachNext.activeSelf);
        Run("send GameUIManager ZFunctionClick");
        Assert.False(UI.losePanel.activeSelf);
    }

    [Fact]
    public void TheUpgradeGlowNeedsGoldForTheNextLevel()
    {
        // The current ball's next upgrade needs 2000 gold, so 1999 keeps the glow off. item3,
        // whose ballLevel[2] is -1, gets no glow even with enough gold.
        Data.gold = 1999;
        UI.ShowUpgradePoint();
        Assert.False(UI.Tishi.activeSelf);
        Data.gold = 2000;
        UI.ShowUpgradePoint();
        Assert.True(UI.Tishi.activeSelf);
        Data.currentUseBall = "item3";
        UI.ShowUpgradePoint();
        Assert.False(UI.Tishi.activeSelf);
    }

    [Fact]
    public void TheBuyPanelPricesHeartsSlowDownAndShieldsAndRefusesWithoutGold()
    {
        Play(3);
        // With no props owned, a heart costs 200 and a slow-down 120 each. ReduceProps stops at 0,
        // and two AddProps make 2, or 240.
        Data.PropsCount = new[] { 0, 0, 0 };
        Run("send GameUIManager OnLife");
        Assert.Equal("200", UI.propsCoinLabel.text);
        Run("send GameUIManager ClosePropsPanel", "send GameUIManager OnIce");
        Assert.Equal("120", UI.propsCoinLabel.text);
        Run("send GameUIManager ReduceProps", "send GameUIManager ReduceProps");
        Assert.Equal("0", UI.propsCountLabel.text);
        Run("send GameUIManager AddProps", "send GameUIManager AddProps");
        Assert.Equal("240", UI.propsCoinLabel.text);
        Data.gold = 200;
        // 200 gold is below 240, so the buy is refused with the message, and gold, count and the
        // open panel stay unchanged.
        Run("send GameUIManager SureBuyProps");
        Assert.True(UI.noCoinLabel.gameObject.activeSelf);
        Assert.Equal("sorry, your coins are not enough.", UI.noCoinLabel.text);
        Assert.Equal(200, Data.gold);
        Assert.Equal(0, Data.PropsCount[1]);
        Assert.True(UI.buyPropsPanel.activeSelf);
    }

    [Fact]
    public void AShieldOrTheThornProofBallTurnsOneThornIntoABounce()
    {
        Play(3);
        // The shield is spent on the first thorn, which bounces the ball up at 0.9; the second
        // thorn kills.
        Run("send GameUIManager OnShield", "touch Thorns");
        Assert.True(Data.ball.activeSelf);
        Assert.False(Ball.IsShield);
        Assert.Equal(0.9f, Body.velocity.y);
        Run("wait 0.3", "touch Thorns");
        Assert.False(Data.ball.activeSelf);

        // item2 at level 0 has the same one-thorn guard built in, so after the respawn it survives
        // one thorn and dies on the next.
        Data.currentUseBall = "item2";
        Data.ballLevel[1] = 0;
        Run("wait 1.4", "send GameUIManager ZFunctionClick");
        WaitForBall();
        Assert.Equal("item2", Data.ball.name);
        Run("touch Thorns");
        Assert.True(Data.ball.activeSelf);
        Run("wait 0.5", "touch Thorns");
        Assert.False(Data.ball.activeSelf);
    }

    [Fact]
    public void WindPushesTheBallATopCostsAHeartAndASawKills()
    {
        Play(3);
        // The wind sets both axes to 0.7, checked to three places. Up then costs one heart and
        // sets the y velocity to 0.5.
        Run("touch wind_right");
        Assert.Equal(0.7f, Body.velocity.x, 3);
        Assert.Equal(0.7f, Body.velocity.y, 3);
        Run("leave wind_right", "touch Up");
        Assert.Equal(1, HeartsLost);
        Assert.Equal(0.5f, Body.velocity.y);
        Run("wait 0.3", "touch juzi");
        Assert.False(Data.ball.activeSelf);
    }

    [Fact]
    public void PowerPushesAwayFromThePushPointAndFlipsAcrossTheChangePoint()
    {
        Play(3);
        // At -250, 60 the ball is taken into Push. Holding POWER drives it above 65 within 0.2 s,
        // and letting go brings it back down.
        Run("move item1 -250 60 0 -1", "send GameUIManager ZFunctionClick");
        Assert.Equal(StateType.Push, Ball.state);
        Run("send GameUIManager XFunctionPress", "wait 0.2");
        float pushed = Data.ball.transform.localPosition.y;
        Assert.True(pushed > 65);
        Run("send GameUIManager XFunctionRelease", "wait 0.2");
        Assert.True(Data.ball.transform.localPosition.y < pushed);
        Run("send GameUIManager ZFunctionClick");

        // At 230, 40 the ball is taken into Change with a trigger collider. POWER moves it to x
        // 270, and the release leaves the x velocity at -0.5, the sign of the move's 0.5 flipped,
        // with the collider solid again.
        Run("move item1 230 40 0.5 -0.3", "send GameUIManager ZFunctionClick");
        Assert.Equal(StateType.Change, Ball.state);
        Assert.True(Data.ball.GetComponent<CircleCollider2D>().isTrigger);
        Run("send GameUIManager XFunctionClick");
        Assert.Equal(270, Data.ball.transform.localPosition.x, 3);
        Run("send GameUIManager ZFunctionClick");
        Assert.Equal(-0.5f, Body.velocity.x);
        Assert.False(Data.ball.GetComponent<CircleCollider2D>().isTrigger);
    }

    [Fact]
    public void RunningOutOfTimeIsADeathAndADeathWithTimeLeftBringsTheNextBall()
    {
        Play(6);
        // A death with time left must bring the next ball with no lose panel and no lost heart.
        Run("touch qiang");
        Assert.False(Data.ball.activeSelf);
        WaitForBall();
        Assert.False(UI.losePanel.activeSelf);
        Assert.Equal(0, HeartsLost);

        // With 2 s left, 3.2 s of waiting empties the clock to 00:00 and kills the ball; the lose
        // panel follows 1.4 s later.
        UI.timetotal = 2;
        Run("wait 3.2");
        Assert.Equal("00:00", UI.remainTime.text);
        Assert.False(Data.ball.activeSelf);
        Run("wait 1.4");
        Assert.True(UI.losePanel.activeSelf);
    }

    [Fact]
    public void AShieldTakesARocketsBlow()
    {
        Play(57);
        Assert.True(WaitFor(() => Find("huojian") != null, 25));
        Run("send GameUIManager OnShield", "touch huojian", "wait 0.5");
        Assert.True(Data.ball.activeSelf);
        Assert.False(Ball.IsShield);
    }

    [Fact]
    public void AChaptersLastLevelLeadsToTheMapAndTheLastLevelToTheCompletionPanel()
    {
        Play(18);
        // Level 18 ends its chapter, so NextLevel opens the map and Data.level stays 18. Level 72
        // is the last and shows the completion panel instead.
        Run("touch Finish", "wait 5", "send GameUIManager NextLevel", "wait 1.2");
        Assert.True(UI.normalMap.activeSelf);
        Assert.True(UI.ModeMap.activeSelf);
        Assert.Equal(18, Data.level);
        Play(72);
        Run("touch Finish", "wait 5", "send GameUIManager NextLevel", "wait 1.1");
        Assert.True(UI.panel_complete.activeSelf);
        Assert.StartsWith("Congratulations", UI.label_complete.text);
        Assert.Equal(72, Data.level);
    }

    [Fact]
    public void TheBackKeyWorksOnlyOnTheMenuAndTheLeaderboardStaysShutOnTheThirdDeath()
    {
        // Escape after leaving the menu must not open the quit panel, and with dieCount at 3 the
        // leaderboard call must not reach Social.
        Run("send GameUIManager OnPlayGame", "key Escape");
        Assert.False(UI.quitPanel.activeSelf);
        Data.dieCount = 3;
        Run("send GameUIManager OnGameCenter");
        Assert.DoesNotContain("Social: leaderboard", Log);
    }
}
