/*
 * Drives the game's own managers through the scene and checks the state they leave behind: audio
 * sources, lit points, store purchases, the saved profile, the camera, a sliding board and the
 * boss animator. Each test works on shared singletons, so every step must be set, sent or waited
 * out before the assert that reads it.
 */
using UnityEngine;
using Xunit;

// The rules the game's own classes written here carry, as the scene joins them.
public class OwnClassTests : GameTest
{
    static AudioManager Audio => AudioManager.instance;

    [Fact]
    public void AudioManagerPlaysEffectsOnFreeSourcesAndFindsTheirClips()
    {
        // Source 0 holds the music and is already playing at the start. Effects must take other
        // free sources, so source 0 still holds MenuMusic after two effects.
        Assert.True(Audio.audioSource[0].isPlaying);
        Audio.OFF("Music");
        Assert.False(Audio.audioSource[0].isPlaying);
        Assert.Null(Audio.isClipAt("boom"));
        Audio.Play("boom");
        Audio.Play("hit1");
        AudioSource boom = Audio.isClipAt("boom"), hit = Audio.isClipAt("hit1");
        Assert.Equal("MenuMusic", Audio.audioSource[0].clip.name);
        Assert.NotSame(boom, hit);
        Assert.True(boom.isPlaying && hit.isPlaying);

        // Stopping boom frees its source, and robot, the next effect, must land on that same
        // source.
        Audio.StopPlay("boom");
        Assert.False(boom.isPlaying);
        Audio.Play("robot");
        Assert.Same(boom, Audio.isClipAt("robot"));
        Audio.OFF("Sound");
        Assert.False(hit.isPlaying);

        // PlayMusic puts a looping clip on source 0, and later effects must still leave that
        // source alone.
        Audio.PlayMusic("GameMusic");
        Assert.True(Audio.audioSource[0].loop && Audio.audioSource[0].isPlaying);
        Assert.Equal("GameMusic", Audio.audioSource[0].clip.name);
        Audio.Play("boom");
        Assert.True(Audio.audioSource[0].isPlaying);
    }

    [Fact]
    public void OnlyTheNearestPointIsLitAndDeathPutsTheLightsOut()
    {
        // Only the point nearest the ball carries a Light: pingpong at the start, push after item1
        // moves to -230, 20, and none once qiang kills the ball.
        Play(3);
        Run("wait 0.1");
        Assert.True(Find("pingpong/Light") != null);
        Assert.Null(Find("push/Light"));
        Run("move item1 -230 20 0 -1", "wait 0.1");
        Assert.Null(Find("pingpong/Light"));
        Assert.NotNull(Find("push/Light"));
        Run("touch qiang", "wait 0.1");
        Assert.Null(Find("push/Light"));
    }

    [Fact]
    public void TheStoresUnpaidAnswerTakesTheShopsFailurePathAndAPaidOneGrants()
    {
        // Two NextPage steps reach item3. The unpaid answer must log it, play jinbibuzu and leave
        // ballLevel[2] at -1, while after SetPaidForTests(true) the same buy sets it to 4.
        Run("send GameUIManager OnShop", "send ShopUIManager NextPage", "send ShopUIManager NextPage", "send ShopUIManager onBuyBall");
        Assert.Contains("Store: item3 unpaid", Log);
        Assert.True(Audio.isClipAt("jinbibuzu").isPlaying);
        Assert.Equal(-1, Data.ballLevel[2]);

        AndroidStore.SetPaidForTests(true);
        Run("send ShopUIManager onBuyBall");
        Assert.Equal(4, Data.ballLevel[2]);
        Run("send ShopUIManager buyLiBao6", "send ShopUIManager buyGold2", "wait 1");
        Assert.True(Data.isDalibao1buy);
        Assert.Equal(4, Data.ballLife[3]);
        Assert.Equal(2, Data.ballLevel[3]);
        // The two buys add 3000 and 7000 to the 2000 start, and the shop label must show the same
        // 12000.
        Assert.Equal(2000 + 3000 + 7000, Data.gold);
        Assert.Equal("12000", Shop.gold.text);
        Run("send ShopUIManager buyLiBao18");
        Assert.Equal(new[] { 3, 3, 3, 3 }, Data.Props);
    }

    [Fact]
    public void AProfileSavedByGlobalDataReadsBackTheSameAfterARestart()
    {
        // Each value differs from its start value, so a match after Restart can only come from
        // SaveData or, for the tutorial flag, from SaveTeach.
        Data.level = 7;
        Data.maxLevel = 3;
        Data.dieCount = 4;
        Data.LevelMaxStar[70] = 2;
        Data.isMusicOn = false;
        Data.isChinese = true;
        Data.isDalibao2buy = true;
        Data.gold = 1234;
        Data.ballLevel[3] = 2;
        Data.ballExperience[1] = 0.5f;
        Data.ballLife[1] = 4;
        Data.Props[2] = 5;
        Data.PropsCount[0] = 3;
        Data.currentUseBall = "item4";
        Data.SaveData();
        Data.is37Teached = true;
        Data.SaveTeach();
        Restart();
        Assert.Equal(7, Data.level);
        Assert.Equal(3, Data.maxLevel);
        Assert.Equal(4, Data.dieCount);
        Assert.Equal(2, Data.LevelMaxStar[70]);
        Assert.False(Data.isMusicOn);
        Assert.True(Data.isChinese && Data.isDalibao2buy && Data.is37Teached);
        Assert.Equal(1234, Data.gold);
        // Unset array entries must come back at their start values, e.g. ballLevel keeps 0, -1, -1
        // around the saved 2.
        Assert.Equal(new[] { 0, -1, -1, 2 }, Data.ballLevel);
        Assert.Equal(0.5f, Data.ballExperience[1]);
        Assert.Equal(new[] { 2, 4, 6, 2 }, Data.ballLife);
        Assert.Equal(new[] { 1, 1, 5, 1 }, Data.Props);
        Assert.Equal(new[] { 3, 8, 8 }, Data.PropsCount);
        Assert.Equal("item4", Data.currentUseBall);
    }

    [Fact]
    public void TheCameraFollowsTheBallDownAndPansThePreviewUntilTheFinishShows()
    {
        Play(5);
        Run("move item1 0 -550 0 -1", "wait 0.1");
        // The camera follows the ball down so that it sits at screen y 192, compared at zero
        // decimal places. Back at y 150, the camera must return to 0.
        Assert.Equal(192, UI.myCamera.GetComponent<Camera>().WorldToScreenPoint(Data.ball.transform.position).y, 0);
        Run("move item1 0 150 0 -1", "wait 0.1");
        Assert.Equal(0, UI.myCamera.transform.localPosition.y);

        // Level 5 started from the map shows a preview, which must end by itself within 3 s with
        // the camera at the origin and the countdown shown.
        Run("send GameUIManager backnormal", "wait 0.2", "send 5 onButtonClick");
        Assert.True(UI.isNeedPreview);
        Assert.True(WaitFor(() => !UI.isNeedPreview, 3));
        Assert.Equal(Vector3.zero, UI.myCamera.transform.localPosition);
        Assert.True(UI.UICountDownTime.gameObject.activeSelf);
    }

    [Fact]
    public void TheRobotsBoardSlidesToAndFroWithinItsRange()
    {
        Play(4);
        BoardTranslate board = Find("robotBoard").GetComponent<BoardTranslate>();
        board.isMoving = true;
        // Both extremes start at 0 and only widen over 300 waits of 0.02 s, which is six seconds
        // of sliding.
        float low = 0, high = 0;
        for (int i = 0; i < 300; i++)
        {
            Run("wait 0.02");
            low = System.Math.Min(low, board.transform.localPosition.x);
            high = System.Math.Max(high, board.transform.localPosition.x);
        }
        Assert.InRange(high, 150, 153);
        Assert.InRange(low, -153, -150);
    }

    [Fact]
    public void TheBossMovesOnlyWhileLevel54IsPlayed()
    {
        Play(54);
        Assert.True(UI.boss.GetComponent<Animator>().enabled);
        Assert.Equal("boss", UI.boss.GetComponent<Animator>().state);
        Run("touch qiang");
        Assert.False(UI.boss.GetComponent<Animator>().enabled);
    }
}
