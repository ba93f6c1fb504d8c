/*
 * Drives the level select screen, the daily reward dialog and the package offer, shop and restore
 * flow through GameSession's text commands, then checks the dumped scene text and the singleton
 * managers' state. Each test builds its own session. Returning sets the top level and the daily
 * reward count before any command advances the game. Coins reads the shared ItemDataMgr balance,
 * so a test can compare a snapshot taken before an action with the balance after it. All tests sit
 * in the "engine" collection, so xUnit runs them one at a time rather than in parallel.
 */
using System.Text.RegularExpressions;
using SelbeRix.IAP;
using Xunit;

/// <summary>Jobs 10 (level select), 11 (daily reward) and 12 (shop, package offer, restore) through
/// the player's commands, then the rules they rest on.</summary>
[Collection("engine")]
public class SelectShopJobsTests
{
    /// <summary>A returning player whose top level is set through LevelDataMgr.</summary>
    private static GameSession Returning(int topLevel, int dailyRewardTimes = 0)
    {
        GameSession game = GameSession.Returning(topLevel);
        // Set on the singleton straight after the session is built, so the daily reward rules read
        // this count when the first wait runs the game.
        Singleton<EventDataMgr>.Instance.DailyRewardTimes = dailyRewardTimes;
        return game;
    }

    private static int Coins
    {
        // Reads the live singleton on each access, so a value kept in a local is a snapshot that a
        // later read can be compared with.
        get { return Singleton<ItemDataMgr>.Instance.Coin; }
    }

    [Fact]
    public void LevelSelectUnlocksTheNewPackOnceLocatesTheTopBoardAndOpensAChosenLevel()
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5");
        // The tables checked in TablesTests put levels 9 to 12 in pack 3 and levels 9 to 16 on
        // board 2, so a top level of 9 is the first level of a pack that has not yet been shown.
        Singleton<LevelDataMgr>.Instance.TopLevelID = 9;

        string entered = game.Run("click btn_More", "wait 1.5", "show");
        Assert.Contains("screen LevelSelectScreen2", entered);
        // The unlock effect is asserted on the first entry only; the second entry below must not
        // show it.
        Assert.Contains("UnlockEffect", entered);
        game.Run("wait 2");
        Assert.True(EventDataMgr.IsEventTriggered("pack3_played"));
        Assert.NotNull(game.Host.Find("Level9"));
        // Only the board holding the top level is built, so board 1's Level1 is absent while board
        // 2's Level9 is present.
        Assert.Null(game.Host.Find("Level1"));

        game.Run("click Meadow", "wait 1");
        Assert.NotNull(game.Host.Find("Level1"));
        Assert.Null(game.Host.Find("Level9"));
        // btnLocate goes back to the top level's board. Level12 lies above top level 9, so
        // clicking it must leave the screen in place, and Level12 is still found.
        game.Run("click btnLocate", "wait 1", "click Level12", "wait 3");
        Assert.Null(game.Host.Find("Level1"));
        Assert.NotNull(game.Host.Find("Level12"));

        // Clicking an open level leaves the select screen and shows its title.
        Assert.Contains("\"LEVEL 9\"", game.Run("click Level9", "wait 6", "show"));
        string again = game.Run("click btn_More", "wait 1.5", "show");
        Assert.Contains("screen LevelSelectScreen2", again);
        // The pack3_played event recorded on the first entry stops the unlock effect from playing
        // again.
        Assert.DoesNotContain("UnlockEffect", again);
        Assert.Contains("dialog SettingDialog", game.Run("click btnMenue", "wait 1", "show"));
        Assert.Contains("screen HomeScreen", game.Run("click btnClose", "wait 1", "click btnBack", "wait 3", "show"));
    }

    [Fact]
    public void DailyRewardPaysWeightedCoinsAndClaimCloses()
    {
        // Top level 5 with one daily reward already counted.
        GameSession game = Returning(5, 1);
        game.Run("wait 4");
        EventDataMgr.Instance.OnRecommendGift();   // no package offer before it today
        int before = Coins;

        Assert.Contains("dialog DailyRewardDialog", game.Run("wait 2", "show"));
        string opened = game.Run("click Card1", "wait 2", "show");
        // Takes the digits after the plus sign in the GiftNum label, so GiftNum "+20" gives 20.
        int gift = int.Parse(Regex.Match(opened, "GiftNum \"\\+(\\d+)\"").Groups[1].Value);
        // The card pays one of these four amounts, and the same amount is added to the coin
        // balance at once.
        Assert.Contains(gift, new[] { 10, 20, 30, 50 });
        Assert.Equal(before + gift, Coins);

        string claimed = game.Run("click btnClaim", "wait 3", "show");
        Assert.DoesNotContain("DailyRewardDialog", claimed);
        Assert.Contains("CoinText \"" + (before + gift) + "\"", claimed);
        // A new session over the same DataDir reloads the saves, and eight seconds there bring up
        // no dialog of any kind.
        Assert.DoesNotContain("Dialog", GameSession.Start(game.DataDir).Run("wait 8", "show"));   // once a day
    }

    [Fact]
    public void PackageOfferPaysThroughTheDelegateThenTheShopListsTheRestAndRestoreAnswers()
    {
        GameSession game = Returning(4);
        string offer = game.Run("wait 6", "show");
        Assert.Contains("dialog PackageDialog", offer);
        Assert.Contains("CoinNum \"600\"", offer);
        Assert.DoesNotContain("DailyRewardDialog", offer);   // below the daily reward's level

        int before = Coins;
        // Until TestPaysNextPurchase is set, the purchase fails, a message reports it, and neither
        // the coins nor IsNoAds change.
        Assert.Contains("message Message\n  Text \"Purchase failed\"", game.Run("click btnBuy", "wait 0.5", "show"));   // the billing stand-in: unpaid
        Assert.Equal(before, Coins);
        Assert.False(EventDataMgr.Instance.IsNoAds);
        // With the flag on, the next purchase succeeds: the dialog closes, 600 coins are added and
        // ads are switched off.
        IAPService.TestPaysNextPurchase = true;
        Assert.DoesNotContain("PackageDialog", game.Run("click btnBuy", "wait 3", "show"));
        Assert.Equal(before + 600, Coins);
        Assert.True(EventDataMgr.Instance.IsNoAds);

        string shop = game.Run("click btn_Shop", "wait 1", "show");
        foreach (DictShopItem item in DictShopItemMgr.Items)
        {
            // After the package is bought, these two ids must be missing from the shop. Every
            // other item must show its coin amount on the line under its id.
            if (item.id == "pkg_once_2" || item.id == "pkg_noads")
                Assert.DoesNotContain(item.id, shop);
            else
                Assert.Contains(item.id + "\n      MainGoodsNum \"" + item.coin + "\"\n", shop);
        }

        // Closed with its exit animation switched off, the shop goes at once.
        UnityEngine.Object.FindObjectOfType<ShopDialog>().GetComponent<DialogAnim>().useExit = false;
        // The shop closes first, then the settings dialog opens and its restore button answers
        // with a message.
        string restored = game.Run("click btnClose", "wait 1", "click btn_Setting", "wait 1", "click btnRestore", "wait 0.5", "show");
        Assert.DoesNotContain("ShopDialog", restored);
        Assert.Contains("\"Purchases restored\"", restored);
    }

    [Fact]
    public void EveryThirdDailyRewardPastTheDiscountLevelIsADiscountCardWhoseCountdownTicks()
    {
        // Top level 5 with three daily rewards already counted is the case where the card drawn is
        // a discount card rather than coins.
        GameSession game = Returning(5, 3);
        game.Run("wait 4");
        EventDataMgr.Instance.OnRecommendGift();
        int before = Coins;

        string card = game.Run("wait 2", "click Card0", "wait 2", "show");
        Assert.Contains("sprite=discount_card", card);
        // The countdown starts just under an hour. It reads 0:59:5x right after opening, 0:59:4x
        // ten seconds later, and no coins are paid.
        Assert.Matches("CountDown \"0:59:5\\d\"", card);
        Assert.Contains("CountDown \"0:59:4", game.Run("wait 10", "show"));
        Assert.Equal(before, Coins);
    }
}
