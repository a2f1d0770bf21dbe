/*
 * Plays the game through the GameTest base and then checks the shared Data, UI, Shop and Ball
 * state. Commands given to Run are strings such as "send <object> <method> [value]", "wait
 * <seconds>", "touch <name>", "move <name> ...", "key <key>" and "gui <button>". Play(n) enters
 * level n before the test's own commands run. Restart is called partway through a test to check
 * that a value comes back after a reload. Every test expects the fresh-profile start of 2000 gold,
 * so all the gold figures below are counted from that value.
 */
using System.IO;
using UnityEngine;
using Xunit;

// One short test for each job the game offers, played as a player would.
public class JobTests : GameTest
{
    /// <summary>
    /// A fresh profile has 2000 gold and level 1 open. Only the first ball is owned: it is at level
    /// 0 and the other three are at -1. The English sprite names are in use.
    /// </summary>
    [Fact]
    public void StartLoadsAFreshProfileSetsTheLanguageAndShowsTheMenu()
    {
        Assert.Equal(2000, Data.gold);
        Assert.Equal(1, Data.maxLevel);
        Assert.Equal(new[] { 0, -1, -1, -1 }, Data.ballLevel);
        Assert.True(UI.Menu.activeSelf);
        Assert.False(UI.Game.activeSelf);
        Assert.Equal("recharge", UI.LanguageTex[0].spriteName);
        Assert.Equal("language", UI.languageButton.GetComponent<UISprite>().spriteName);
        Assert.True(AudioManager.instance.isClipAt("MenuMusic").isPlaying);
        Assert.Contains("Umeng: start", Log);
        Assert.Contains("Social: sign-in", Log);
        // Share is called directly on UI rather than through Run, and its result is checked only
        // in the log.
        UI.share();
        Assert.Contains("(15 set up", Log);
    }

    /// <summary>
    /// One message switches both flags. The first send turns music and sound off. After Restart the
    /// off state and the muted sprite must come back from storage. The second send turns both on
    /// again and restarts the music source.
    /// </summary>
    [Fact]
    public void TheMenuSoundSwitchTurnsMusicAndEffectsTogetherAndIsSaved()
    {
        Run("send GameUIManager OnSettingMusic");
        Assert.False(Data.isMusicOn || Data.isSoundOn);
        Assert.Equal("guanshengyin", UI.musicSprite.spriteName);
        Assert.False(AudioManager.instance.audioSource[0].isPlaying);
        Restart();
        Assert.False(Data.isMusicOn || Data.isSoundOn);
        Assert.Equal("guanshengyin", UI.musicSprite.spriteName);
        Run("send GameUIManager OnSettingMusic");
        Assert.True(Data.isMusicOn && Data.isSoundOn);
        Assert.True(AudioManager.instance.audioSource[0].isPlaying);
    }

    /// <summary>
    /// Choosing Chinese swaps the sprite names of the texts and of the button. onLanguageClick then
    /// closes the list and shows the closed-list sprite. After Restart both the flag and the
    /// swapped sprite must still hold.
    /// </summary>
    [Fact]
    public void TheLanguageListSwitchesToChineseAndIsSaved()
    {
        Run("send GameUIManager LanguageMove");
        Assert.True(UI.LanguageGroup.activeSelf);
        Run("send GameUIManager OnChinese");
        Assert.True(Data.isChinese);
        Assert.Equal("chongzhi", UI.LanguageTex[0].spriteName);
        Assert.Equal("yuyan_an", UI.languageButton.GetComponent<UISprite>().spriteName);
        Run("send GameUIManager onLanguageClick");
        Assert.False(UI.LanguageGroup.activeSelf);
        Assert.Equal("qiehuanyuyan", UI.languageButton.GetComponent<UISprite>().spriteName);
        Restart();
        Assert.True(Data.isChinese);
        Assert.Equal("chongzhi", UI.LanguageTex[0].spriteName);
    }

    [Fact]
    public void TheChapterMapCountsStarsLocksChaptersAndPages()
    {
        // The 0.1 s wait lets the map open before its labels are read. With no stars earned, only
        // the first page dot is lit.
        Run("send GameUIManager OnPlayGame", "wait 0.1");
        Assert.True(UI.normalMap.activeSelf);
        Assert.False(UI.Menu.activeSelf);
        Assert.Equal("0", UI.starAllLabel.text);
        Assert.True(UI.LockMode[0].activeSelf);
        Assert.Equal(new[] { true, false, false, false }, System.Array.ConvertAll(UI.modePoint, dot => dot.activeSelf));
        // Chapter 2 is still locked, so onMode2 must leave it closed.
        Run("send GameUIManager onMode2");
        Assert.False(UI.mode2.activeSelf);
        // The one-second wait lets the centring finish. The second page then sits at y = -640,
        // compared to one decimal place, and the second dot lights.
        Run("send GameUIManager NextPage", "wait 1");
        Assert.Equal("page2", UI.Grid.GetComponent<UICenterOnChild>().centeredObject.name);
        Assert.Equal(-640, UI.levelDrag.transform.localPosition.y, 1);
        Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(UI.modePoint, dot => dot.activeSelf));
        Run("send GameUIManager PreviousPage");
        Assert.Equal("page1", UI.Grid.GetComponent<UICenterOnChild>().centeredObject.name);

        // LevelMaxStar is written directly here, and CountMaxStar recounts it before ReturnChapter
        // shows the total: 14 levels × 3 stars = 42. That total opens chapter 2 and leaves the
        // next chapter locked.
        for (int i = 0; i < 14; i++)
            Data.LevelMaxStar[i] = 3;
        UI.CountMaxStar();
        Run("send GameUIManager ReturnChapter");
        Assert.Equal("42", UI.starAllLabel.text);
        Assert.False(UI.LockMode[0].activeSelf);
        Assert.True(UI.LockMode[1].activeSelf);
        Run("send GameUIManager onMode2");
        Assert.True(UI.mode2.activeSelf);
        Assert.False(UI.ModeMap.activeSelf);
        Run("send GameUIManager ReturnChapter", "send GameUIManager backmenu");
        Assert.True(UI.Menu.activeSelf);
        Assert.False(UI.normalMap.activeSelf);
    }

    [Fact]
    public void EnteringALevelPreviewsCountsDownAndBringsTheChosenBall()
    {
        // The button named 3 enters level 3 and starts the preview animation. After 1.2 s the
        // countdown shows 3. After 2.2 s more, play has started.
        Run("send GameUIManager OnPlayGame", "send GameUIManager onMode1", "send 3 onButtonClick");
        Assert.True(UI.Game.activeSelf);
        Assert.Equal("3", UI.UILevel.text);
        Assert.Equal("StartAnimation", UI.previewHX[0].GetComponent<Animation>().state);
        Run("wait 1.2");
        Assert.Equal("3", UI.UICountDownTime.text);
        Assert.NotNull(Find("preview1"));
        Run("wait 2.2");
        Assert.True(UI.isStart);
        // item1 is the ball in use on a fresh profile, so the ball in play must be that same
        // object, placed at a local height of 150.
        Assert.Same(Find("item1"), Data.ball);
        Assert.Equal(new Vector3(0, 150, 0), Data.ball.transform.localPosition);
        Assert.False(UI.UICountDownTime.gameObject.activeSelf);

        // Level 5's finish is below the screen: the camera pans down until a tap skips it.
        Run("send GameUIManager backnormal", "wait 0.2", "send 5 onButtonClick", "wait 0.5");
        // Loading level 5 removes level 3, so only one level exists at a time.
        Assert.Null(Find("Level 3"));
        Assert.Equal(CameraFollow.cameraState.Down, CameraFollow.instance.state);
        Assert.True(UI.myCamera.transform.localPosition.y < -100);
        // The tap stops the pan and puts the camera back at a height of 0. Play then starts 2.2 s
        // later, as it does on a level without a pan.
        Run("send GameUIManager ZFunctionClick");
        Assert.Equal(CameraFollow.cameraState.Stay, CameraFollow.instance.state);
        Assert.Equal(0, UI.myCamera.transform.localPosition.y);
        Run("wait 2.2");
        Assert.True(UI.isStart);
    }

    [Fact]
    public void TapsCatchAndLetGoOfThePointAndPowerSpeedsTheSwing()
    {
        Play(3);
        // One ZFunctionClick catches the point named pingpong through the spring joint and shows
        // the power button with its first sprite.
        Run("send GameUIManager ZFunctionClick");
        Assert.Equal(StateType.Pingpong, Ball.state);
        Assert.Equal("pingpong", Ball.curPoint.name);
        Assert.True(Data.ball.GetComponent<SpringJoint2D>().enabled);
        Assert.True(UI.skillButton.activeSelf);
        Assert.Equal("liliang1", UI.skillSprite.spriteName);
        // Holding power swaps the sprite and pushes the ball, with the velocity compared to three
        // decimal places. Releasing and then tapping again lets go of the point and turns the
        // joint off.
        Run("send GameUIManager XFunctionPress");
        Assert.Equal("liliang2", UI.skillSprite.spriteName);
        Assert.Equal(-0.22f, Data.ball.GetComponent<Rigidbody2D>().velocity.x, 3);
        Run("send GameUIManager XFunctionRelease", "send GameUIManager ZFunctionClick");
        Assert.Equal(StateType.None, Ball.state);
        Assert.False(Data.ball.GetComponent<SpringJoint2D>().enabled);
    }

    [Fact]
    public void ABoardHitCostsAHeartAndCracksTheBallAndTheLastHeartKills()
    {
        Play(3);
        // The first Board hit costs one heart, shows the cracked sprite under ballSprite and sends
        // the ball upward at 0.7.
        Run("touch Board");
        Assert.Equal(1, HeartsLost);
        Assert.True(Data.ball.transform.Find("ballSprite/0_bansui").gameObject.activeSelf);
        Assert.Equal(0.7f, Data.ball.GetComponent<Rigidbody2D>().velocity.y);
        // A second hit 0.3 s later hides the ball, and the lose panel opens 1.4 s after that.
        Run("wait 0.3", "touch Board");
        Assert.False(Data.ball.activeSelf);
        Run("wait 1.4");
        Assert.True(UI.losePanel.activeSelf);

        // Any boss but the saw costs a heart.
        Restart();
        // Level 54 has a boss. Touching it costs one heart and creates a qiuPengZhuang clone.
        Play(54);
        Run("touch boss");
        Assert.Equal(1, HeartsLost);
        Assert.NotNull(Find("qiuPengZhuang(Clone)"));
    }

    [Fact]
    public void ACoinAddsGoldAndIsSavedAtOnce()
    {
        Play(3);
        // One coin is worth 2, so 2000 becomes 2002. The label shows the new total, the coin
        // object is gone, and the value survives Restart without a win.
        Run("touch gold");
        Assert.Equal(2002, Data.gold);
        Assert.Equal("2002", UI.gameGoldLabel.text);
        Assert.Null(Find("gold"));
        Restart();
        Assert.Equal(2002, Data.gold);
    }

    [Fact]
    public void AWinShowsStarsAndTheRewardAndIsSaved()
    {
        Play(3);
        // The 5 s wait lets the win sequence finish and centre the panel at local zero. Three
        // stars and a reward of 40 give 2000 + 40 = 2040. The stars are stored at LevelMaxStar[2]
        // because the array index starts at 0 for level 1.
        Run("touch Finish", "wait 5");
        Assert.True(UI.successPanel.activeSelf);
        Assert.Equal(Vector3.zero, UI.successPanel.transform.localPosition);
        Assert.All(UI.FinishStar, star => Assert.True(star.activeSelf));
        Assert.Equal("40", UI.finishgold.text);
        Assert.Equal(2040, Data.gold);
        Assert.Equal(3, Data.LevelMaxStar[2]);
        Assert.Contains("Social: score 3 for", Log);
        Restart();
        Assert.Equal(2040, Data.gold);
        Assert.Equal(3, Data.LevelMaxStar[2]);
    }

    [Fact]
    public void TheCartLevelTakesFiveBallsAgainstTheClock()
    {
        Play(6);
        // The finish of level 6 is the cart. Its count label is read from prefab index 5, which
        // belongs to level 6.
        UILabel count = UI.Generate.GetComponent<Generate>().LevelPrefab[5].GetComponent<LevelManager>().finish.GetComponent<Finish>().Count;
        Assert.True(UI.clock.activeSelf);
        // The clock starts at one minute and reads 00:59 after 1.05 s.
        Assert.Equal("01:00", UI.remainTime.text);
        Run("wait 1.05");
        Assert.Equal("00:59", UI.remainTime.text);
        // Each of the first four balls that reach the cart hides the ball and raises the count.
        // The countdown is sampled until the next ball shows, and a digit is added only when it
        // changes. The result "321" therefore shows that 3, 2 and 1 each appeared once, in order,
        // within 8 s.
        for (int ball = 1; ball <= 4; ball++)
        {
            Run("touch Gouwuche");
            Assert.Equal(ball + "/5", count.text);
            Assert.False(Data.ball.activeSelf);
            string shown = "";
            WaitFor(() =>
            {
                if (UI.UICountDownTime.gameObject.activeSelf && !shown.EndsWith(UI.UICountDownTime.text))
                    shown += UI.UICountDownTime.text;
                return Data.ball.activeSelf;
            }, 8);
            Assert.Equal("321", shown);
            WaitForBall();
        }
        // The fifth ball fills the cart while time is left, so the win gives three stars, stored
        // at index 5.
        Run("touch Gouwuche", "wait 5");
        Assert.Equal("5/5", count.text);
        Assert.True(UI.successPanel.activeSelf);
        Assert.Equal(3, Data.LevelMaxStar[5]);
    }

    [Fact]
    public void ALosePaysFiftyGoldAndATapRetries()
    {
        Play(3);
        // Touching qiang loses at once. The lose panel follows 1.4 s later and pays 50, so 2000 +
        // 50 = 2050, and dieCount is stored as 1.
        Run("touch qiang");
        Assert.False(Data.ball.activeSelf);
        Run("wait 1.4");
        Assert.True(UI.losePanel.activeSelf);
        Assert.Equal("Click To Continue", UI.loseClick.text);
        Assert.Equal(2050, Data.gold);
        Assert.Equal(1, PlayerPrefs.GetInt("dieCount"));
        // A tap retries the level, and the new ball starts with no hearts lost.
        Run("send GameUIManager ZFunctionClick");
        Assert.False(UI.losePanel.activeSelf);
        WaitForBall();
        Assert.Equal(0, HeartsLost);
    }

    [Fact]
    public void AfterAWinTheNextLevelOpensAndTheMapAndMenuAreReached()
    {
        Play(3);
        // NextLevel moves to level 4 and removes level 3 within 1.1 s. WaitForBall lets the new
        // level start before backnormal returns to the map.
        Run("touch Finish", "wait 5", "send GameUIManager NextLevel", "wait 1.1");
        Assert.Equal(4, Data.level);
        Assert.Equal("4", UI.UILevel.text);
        Assert.NotNull(Find("Level 4"));
        Assert.Null(Find("Level 3"));
        WaitForBall();
        Run("send GameUIManager backnormal", "wait 0.2");
        Assert.True(UI.normalMap.activeSelf);
        Assert.False(UI.Game.activeSelf);
        Run("send GameUIManager backmenu");
        Assert.True(UI.Menu.activeSelf);
    }

    [Fact]
    public void PauseFreezesTheGameAndItsSlidersAreSaved()
    {
        Play(3);
        // Pausing sets the time scale to 0 and stops the game music. The music slider starts at
        // 5/7.
        Run("send GameUIManager OnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(UI.PausePanel.activeSelf);
        Assert.False(AudioManager.instance.isClipAt("GameMusic").isPlaying);
        Assert.Equal(5f / 7, UI.MusicPauseSlider.value, 3);
        // The slider is set to 0.1 and then OnPauseMusic is sent. Music turns off, the slider
        // shows 2/7 and isMusicOn is stored as 0. PauseSrue then resumes at scale 1.
        Run("send MusicPauseSlider set_value 0.1", "send GameUIManager OnPauseMusic");
        Assert.False(Data.isMusicOn);
        Assert.Equal(2f / 7, UI.MusicPauseSlider.value, 3);
        Assert.Equal(0, PlayerPrefs.GetInt("isMusicOn"));
        Run("send GameUIManager PauseSrue");
        Assert.Equal(1, Time.timeScale);
        Assert.False(UI.PausePanel.activeSelf);
    }

    [Fact]
    public void PowerUpsComeFromStockAndNoneLeftOpensTheBuyPanel()
    {
        Play(3);
        // Each power-up comes from a stock of 8, and one use leaves 7. The indices in this test
        // are life 0, ice 1 and shield 2.
        Run("send GameUIManager OnShield");
        Assert.True(Ball.IsShield);
        Assert.Equal(7, Data.PropsCount[2]);
        Assert.Equal("7", UI.shieldPropsLabel.text);
        // The shielded hit costs no heart. After a second hit, OnLife still leaves the count at 0
        // and uses one life from stock.
        Run("touch Board", "wait 0.3");
        Assert.Equal(0, HeartsLost);
        Run("touch Board", "wait 0.3", "send GameUIManager OnLife");
        Assert.Equal(0, HeartsLost);
        Assert.Equal(7, Data.PropsCount[0]);
        // Ice sets the time scale to 0.5 and shows the frozen overlay.
        Run("send GameUIManager OnIce");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(UI.bingDong.activeSelf);
        Assert.Equal(7, Data.PropsCount[1]);

        // Nine shield taps in all run out the stock of 8 and open the buy panel at 150. AddProps
        // doubles the order to 300. Buying leaves 2000 - 300 = 1700 gold and 2 shields. Closing
        // the panel keeps the 0.5 time scale set by ice.
        for (int i = 0; i < 8; i++)
            Run("send GameUIManager OnShield");
        Assert.True(UI.buyPropsPanel.activeSelf);
        Assert.Equal("150", UI.propsCoinLabel.text);
        Run("send GameUIManager AddProps");
        Assert.Equal("300", UI.propsCoinLabel.text);
        Run("send GameUIManager SureBuyProps");
        Assert.Equal(1700, Data.gold);
        Assert.Equal(2, Data.PropsCount[2]);
        Assert.False(UI.buyPropsPanel.activeSelf);
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void ARocketWarnsThenKillsTheBall()
    {
        Play(57);
        // On level 57 the warning sign must show within 20 s, and then the rocket named huojian
        // within 2 s. Each WaitFor result is asserted, so a timeout fails the test.
        Assert.True(WaitFor(() => UI.gantanhao.activeSelf, 20));
        Assert.True(WaitFor(() => Find("huojian") != null, 2));
        Assert.NotNull(Find("rocket(Clone)"));
        Run("touch huojian", "wait 0.5");
        Assert.False(Data.ball.activeSelf);
        Run("wait 1.4");
        Assert.True(UI.losePanel.activeSelf);
    }

    [Fact]
    public void ARobotWakesHitsAndIsResetOnRetry()
    {
        Play(4);
        GameObject board = Find("robotBoard");
        GameObject body = Find("body");
        // Touching jqr starts the eye animation and turns off the collider on jqr.
        Run("touch jqr");
        Assert.Equal("yan", Find("yan").GetComponent<Animator>().state);
        Assert.False(Find("jqr").GetComponent<CircleCollider2D>().enabled);
        // yanFinished is sent directly to yan. Half a second later the body is in its Up state and
        // the board has moved.
        Run("send yan yanFinished", "wait 0.5");
        Assert.Equal("Up", body.GetComponent<Animator>().state);
        Assert.True(board.GetComponent<BoardTranslate>().isMoving);
        Assert.NotEqual(0, board.transform.localPosition.x);
        // Two touches on yuan 0.3 s apart cost one heart.
        Run("touch yuan", "wait 0.3", "touch yuan");
        Assert.Equal(1, HeartsLost);
        // After 10 s the body is down again, the board has stopped and no jg object remains.
        Run("wait 10");
        Assert.Equal("down", body.GetComponent<Animator>().state);
        Assert.False(board.GetComponent<BoardTranslate>().isMoving);
        Assert.Null(Find("jg"));

        // Losing on the wall and retrying resets the robot. The body animator is off, the board is
        // back at (0, -150, 0) and the collider on jqr is on again.
        Run("touch qiang", "wait 1.4", "send GameUIManager ZFunctionClick", "wait 0.1");
        Assert.False(body.GetComponent<Animator>().enabled);
        Assert.Equal(new Vector3(0, -150, 0), board.transform.localPosition);
        Assert.True(Find("jqr").GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void TheFirstLevelsTutorialPausesWithHintsAndIsSaved()
    {
        Play(1);
        // Moving the ball to the first spot freezes time and shows the first hint. A normal
        // ZFunctionClick is ignored until ClickFunc resumes play and catches the point.
        Run("move item1 0 20 0 -1", "wait 0.1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(TeachManager.instance.TeachLabel.gameObject.activeInHierarchy);
        Assert.Equal("Touch the screen, I'll catch the object", TeachManager.instance.TeachLabel.text);
        Run("send GameUIManager ZFunctionClick");
        Assert.Equal(StateType.None, Ball.state);
        Run("send TeachManager ClickFunc");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(StateType.Pingpong, Ball.state);
        // Moving on shows the second hint. ClickFunc lets go of the point and sets is1Teached,
        // which Restart shows is stored.
        Run("move item1 50 -140 0.5 0", "wait 0.1");
        Assert.Equal("Touch the screen again, I'll release the object", TeachManager.instance.TeachLabel.text);
        Run("send TeachManager ClickFunc");
        Assert.Equal(StateType.None, Ball.state);
        Assert.True(Data.is1Teached);
        Restart();
        Assert.True(Data.is1Teached);
    }

    [Fact]
    public void TheShopSellsABallForGoldAndPutsItInUse()
    {
        // The shop opens with the owned first ball, so its price label is empty and the ball
        // already shows as in use.
        Run("send GameUIManager OnShop");
        Assert.True(UI.Shop.activeSelf);
        Assert.Equal("Open", UI.Shop.GetComponent<Animator>().state);
        Assert.True(Shop.button_currentUse.activeSelf);
        Assert.Equal("", Shop.price.text);
        Assert.True(Shop.endurance1[1].activeInHierarchy);
        Assert.False(Shop.endurance2[0].activeInHierarchy);
        Run("send ShopUIManager onButtonUse");
        Assert.Equal("item1", Data.currentUseBall);
        // The ball on the second page costs 3000, more than the 2000 held. The first buy changes
        // nothing and shows remai_buzu. With gold set to 5000 the same buy leaves 2000, and the
        // ball's level goes from -1 to 0.
        Run("send ShopUIManager NextPage");
        Assert.Equal("3000", Shop.price.text);
        Assert.True(Shop.endurance2[1].activeInHierarchy && Shop.endurance1[1].activeInHierarchy);
        Assert.False(Shop.endurance2[2].activeSelf);
        Assert.False(Shop.remai_buzu.activeSelf);
        Run("send ShopUIManager onBuyBall");
        Assert.Equal(2000, Data.gold);
        Assert.True(Shop.remai_buzu.activeSelf);
        Assert.Equal(-1, Data.ballLevel[1]);
        Data.gold = 5000;
        Run("send ShopUIManager onBuyBall");
        Assert.Equal(2000, Data.gold);
        Assert.Equal(0, Data.ballLevel[1]);
        Assert.True(Shop.button_use.activeSelf);
        // The ball is put in use, then the shop closes after half a second. The menu returns, and
        // item2 is still in use after Restart.
        Run("send ShopUIManager onButtonUse", "wait 0.5", "send ShopUIManager onClose");
        Assert.Equal("item2", Data.currentUseBall);
        Assert.True(UI.Menu.activeSelf);
        Assert.False(UI.Shop.activeSelf);
        Restart();
        Assert.Equal("item2", Data.currentUseBall);
        Assert.Equal(0, Data.ballLevel[1]);
    }

    [Fact]
    public void TheShopLevelsABallUpForGoldAndRefusesWhenPoor()
    {
        // Levelling up the first ball costs all 2000 gold. Gold falls to 0, the ball's life rises
        // to 3 and its level to 1. After 1.3 s the next cost reads 3500.
        Run("send GameUIManager OnShop", "send ShopUIManager onShengjiClick");
        Assert.Equal("2000", Shop.shengjiJinbi.text);
        Assert.False(Shop.item2Level[0].activeInHierarchy || Shop.endurance2_shengji[0].activeInHierarchy || Shop.guang[1].activeInHierarchy);
        Run("send ShopUIManager onButtonLevelUp");
        Assert.Equal(0, Data.gold);
        Assert.Equal(3, Data.ballLife[0]);
        Assert.Equal(1, Data.ballLevel[0]);
        Run("wait 1.3");
        Assert.Equal("3500", Shop.shengjiJinbi.text);
        // With no gold left, the second try shows shengji_buzu and leaves the ball's life at 3.
        Run("send ShopUIManager onButtonLevelUp");
        Assert.Equal(0, Data.gold);
        Assert.True(Shop.shengji_buzu.activeSelf);
        Assert.Equal(3, Data.ballLife[0]);
    }

    [Fact]
    public void TheShopStrengthensPowerUpsForGoldAndRefusesWhenPoor()
    {
        Run("send GameUIManager OnShop", "send ShopUIManager OnJiaQiangClick");
        // The heart upgrade costs 4000, more than the 2000 held, so it opens the no-gold panel and
        // Props[0] stays 1.
        Assert.Equal("4000", Shop.goldLabel[0].text);
        Run("send ShopUIManager onHeartClick");
        Assert.True(Shop.panel_nomoregold.activeSelf);
        Assert.Equal(1, Data.Props[0]);
        // The first freeze upgrade costs the whole 2000 and raises Props[1] to 2. The label then
        // shows 4000 for the next upgrade.
        Run("send ShopUIManager onGoldCancel", "send ShopUIManager onFreezeClick");
        Assert.Equal(0, Data.gold);
        Assert.Equal(2, Data.Props[1]);
        Assert.Equal("4000", Shop.goldLabel[1].text);
        Restart();
        Assert.Equal(2, Data.Props[1]);
        // With 50000 gold, three more freeze upgrades one second apart take Props[1] from 2 to 5.
        // At that point the done marker shows and the price and next-level labels hide.
        Data.gold = 50000;
        Run("send GameUIManager OnShop", "send ShopUIManager OnJiaQiangClick");
        Assert.False(Shop.yiwancheng[1].activeSelf);
        Run("send ShopUIManager onFreezeClick", "wait 1", "send ShopUIManager onFreezeClick", "wait 1", "send ShopUIManager onFreezeClick");
        Assert.Equal(5, Data.Props[1]);
        Assert.True(Shop.yiwancheng[1].activeSelf);
        Assert.False(Shop.goldLabel[1].gameObject.activeInHierarchy || Shop.propsNextLevel[1].gameObject.activeInHierarchy);
    }

    [Fact]
    public void PaidItemsGoToTheStoreWhichAnswersUnpaidAndTheReviewPays()
    {
        // Each paid item is sent to the store, which answers unpaid. Gold, both bundle flags and
        // ballLife[3] therefore stay as they were.
        Run("send GameUIManager OnShop", "send ShopUIManager onChongzhiClick");
        Run("send ShopUIManager buyLiBao6", "send ShopUIManager buyLiBao18", "send ShopUIManager buyGold1");
        Assert.Contains("Store: libao6 unpaid", Log);
        Assert.Equal(2000, Data.gold);
        Assert.False(Data.isDalibao1buy || Data.isDalibao2buy);
        Assert.Equal(2, Data.ballLife[3]);
        // The third ball has a money price of 1.99, and buying it without payment leaves its level
        // at -1. The first review pays 1000, taking gold from 2000 to 3000, and shows its item.
        Run("send ShopUIManager onRemaiClick", "send ShopUIManager NextPage", "send ShopUIManager NextPage", "send ShopUIManager onBuyBall");
        Assert.Equal("1.99", Shop.price.text);
        Assert.Equal(-1, Data.ballLevel[2]);
        Run("send ShopUIManager onChongzhiClick", "send ShopUIManager FirstPinglun");
        Assert.Equal(3000, Data.gold);
        Assert.True(Shop.pinglunItem[1].activeSelf);
    }

    [Fact]
    public void ShareCapturesTheScreenAndTheLeaderboardOpens()
    {
        // Share writes screenCapture.png into the save folder, and the error code line is expected
        // in the log. The leaderboard is checked only through the log.
        Run("send GameUIManager share");
        Assert.True(File.Exists(Path.Combine(SaveFolder, "screenCapture.png")));
        Assert.Contains("fail! error code = 2", Log);
        Run("send GameUIManager OnGameCenter");
        Assert.Contains("Social: leaderboard", Log);
    }

    [Fact]
    public void TheBackKeyAsksToQuit()
    {
        // Escape opens the quit panel and CancelQuit hides it. A second Escape followed by
        // SureQuit sets Host.quit.
        Run("key Escape");
        Assert.True(UI.quitPanel.activeSelf);
        Run("send GameUIManager CancelQuit");
        Assert.False(UI.quitPanel.activeSelf);
        Run("key Escape", "send GameUIManager SureQuit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void TheDebugOverlayGivesGoldOpensChaptersAndResets()
    {
        // The Gold button does nothing without debug. After Restart(debug: true) it sets gold to
        // 99999999 and Level opens up to level 4. Reset then brings back 2000 gold and level 1 and
        // deletes the Save key.
        Run("gui Gold");
        Assert.Equal(2000, Data.gold);
        Restart(debug: true);
        Run("gui Gold");
        Assert.Equal(99999999, Data.gold);
        Run("gui Level");
        Assert.Equal(4, Data.maxLevel);
        Run("gui Reset");
        Assert.Equal(2000, Data.gold);
        Assert.Equal(1, Data.maxLevel);
        Assert.False(PlayerPrefs.HasKey("Save"));
    }
}
