/*
 * Opens the shop by messages and checks upgrade prices and steps, the level cap, paging through
 * owned balls, strengthening costs and the screen the shop closes to.
 */
using Xunit;

// The shop's rules: upgrade steps and caps, paging the upgrades, strengthening costs, and where
// the shop closes to.
public class ShopRuleTests : GameTest
{
    [Fact]
    public void LaterUpgradesTakeTwoHalfStepsOfExperienceForOneMoreLifeUpToTheCap()
    {
        // From level 1 an upgrade costs 3500 and the first gives only half a step of experience.
        // The second lifts life to 4 and level to 2, resets experience, spends all 7000 and raises
        // the price to 5000.
        Data.ballLevel[0] = 1;
        Data.ballLife[0] = 3;
        Data.gold = 7000;
        Run("send GameUIManager OnShop", "send ShopUIManager onShengjiClick");
        Assert.Equal("3500", Shop.shengjiJinbi.text);
        Run("send ShopUIManager onButtonLevelUp", "wait 1.3");
        Assert.Equal(0.5f, Data.ballExperience[0]);
        Assert.Equal(3, Data.ballLife[0]);
        Assert.Equal(3500, Data.gold);
        Run("send ShopUIManager onButtonLevelUp", "wait 1.3");
        Assert.Equal(4, Data.ballLife[0]);
        Assert.Equal(2, Data.ballLevel[0]);
        Assert.Equal(0, Data.ballExperience[0]);
        Assert.Equal(0, Data.gold);
        Assert.Equal("5000", Shop.shengjiJinbi.text);

        // At level 3 the upgrade button hides and noshengji shows.
        Data.ballLevel[0] = 3;
        Run("send ShopUIManager onShengjiClick");
        Assert.False(Shop.button_shengji.activeSelf);
        Assert.True(Shop.noshengji.activeSelf);
    }

    [Fact]
    public void TheUpgradeTabPagesThroughTheOwnedBallsOnly()
    {
        // With ballLevel at 0, -1, -1, 2, paging skips both -1 balls, goes from 0 to 3, does not
        // wrap past 3, and returns to 0 at a price of 2000.
        Data.ballLevel[3] = 2;
        Data.ballLife[3] = 4;
        Run("send GameUIManager OnShop", "send ShopUIManager onShengjiClick", "send ShopUIManager NextPage");
        Assert.Equal(3, Shop.currentItemIndex);
        Assert.Equal("5000", Shop.shengjiJinbi.text);
        Assert.True(Shop.item4Level[2].activeSelf);
        Run("send ShopUIManager NextPage");
        Assert.Equal(3, Shop.currentItemIndex);
        Run("send ShopUIManager PreviousPage");
        Assert.Equal(0, Shop.currentItemIndex);
        Assert.Equal("2000", Shop.shengjiJinbi.text);
    }

    [Fact]
    public void StrengtheningCostsComeFromShopLevelUpGoldUpToTheFifthLevel()
    {
        Data.gold = 50000;
        // Props[2] at 4 prices the next step at 16000. Buying it leaves 50000 − 16000 = 34000, and
        // the 6000 double-gold step then leaves 28000.
        Data.Props[2] = 4;
        Run("send GameUIManager OnShop", "send ShopUIManager OnJiaQiangClick");
        Assert.Equal("2000", Shop.goldLabel[1].text);
        Assert.Equal("16000", Shop.goldLabel[2].text);
        Assert.Equal("6000", Shop.goldLabel[3].text);
        Run("send ShopUIManager onShieldClick");
        Assert.Equal(34000, Data.gold);
        Assert.Equal(5, Data.Props[2]);
        Run("send ShopUIManager onDoublegoldClick");
        Assert.Equal(28000, Data.gold);
        Assert.Equal("3", Shop.propsTime[3].text);
    }

    [Fact]
    public void TheShopOpenedForAnUpgradeFromALevelClosesBackToItsChapter()
    {
        // Opened by gotoShop from level 3, the shop shows the upgrade panel. Closing it returns to
        // the chapter map, from which level 5 can be started.
        Play(3);
        Run("send GameUIManager gotoShop");
        Assert.True(UI.Shop.activeSelf);
        Assert.False(UI.Game.activeSelf);
        Assert.Equal("shengji", UI.shopString);
        Assert.True(Shop.Panel_Shengji.activeSelf);
        Run("send ShopUIManager onClose");
        Assert.False(UI.Shop.activeSelf);
        Assert.True(UI.normalMap.activeSelf);
        Assert.True(UI.mode1.activeSelf);
        Run("send 5 onButtonClick");
        Assert.Null(Find("Level 3"));
        Assert.NotNull(Find("Level 5"));
    }
}
