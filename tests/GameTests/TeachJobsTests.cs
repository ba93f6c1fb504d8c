/*
 * Tests the hint, clue and tutorial jobs on live scene objects. AtLevel3 gives a returning player
 * on level 3 with its teach dialog closed. Cell finds the active letter button at a board
 * coordinate, so a test can read that cell's state. The Level1, Level2 and Level3 command lists
 * solve those levels in turn for the tutorial test. Coin checks trace the prices: a hint takes 30
 * and a clue 40.
 */
using System;
using SelbeRix.App;
using SelbeRix.Utils;
using UnityEngine;
using Xunit;

/// <summary>Jobs 5, 6 and 9 (hint, clue, tutorials) through the player's commands.</summary>
[Collection("engine")]
public class TeachJobsTests
{
    /// <summary>A returning player at top level 3 presses Play: level 3 on its first play, its hint
    /// and shuffle teach dialog closed.</summary>
    static GameSession AtLevel3()
    {
        GameSession game = GameSession.Returning(3);
        // ButtonOk closes the hint and shuffle teach dialog that a first play of level 3 opens.
        game.Run("wait 5", "click btn_Play", "wait 5", "click ButtonOk", "wait 3");
        return game;
    }

    static CharButton Cell(int x, int y)
    {
        // Inactive buttons are skipped, so a hidden button with the same coordinate never matches;
        // null means no active button is there.
        foreach (CharButton button in UnityEngine.Object.FindObjectsOfType<CharButton>())
            if (button.gameObject.activeInHierarchy && button.real_coordinate.x == x && button.real_coordinate.y == y)
                return button;
        return null;
    }

    [Fact]
    public void Job5_HintRevealsTheNextLettersOfAWordPaidByItemElseCoinsElseTheShopOpens()
    {
        GameSession game = AtLevel3();
        ItemDataMgr items = Singleton<ItemDataMgr>.Instance;
        items.AddItem(ItemType.hint, 1, ItemSourceType.FromNone);
        // Spending all but 30 coins leaves exactly the price of one paid hint.
        items.UseItem(ItemType.coin, items.Coin - 30);

        // The hint item is used before any coins: the item count drops to 0 and the 30 coins stay.
        game.Run("click btn_Hint", "wait 1");
        Assert.Equal(0, items.Hint);
        Assert.Equal(30, items.Coin);
        Assert.DoesNotContain("dialog ShopDialog", game.Run("click btn_Hint", "wait 1", "show"));
        // The second hint takes the 30 coins, leaving 0; the third has neither item nor coins, so
        // the shop opens.
        Assert.Equal(0, items.Coin);
        Assert.Contains("dialog ShopDialog", game.Run("click btn_Hint", "wait 1", "show"));

        // Level 3's first word is WHITE, (3,5) down to (3,1): the two paid hints show its first two letters.
        Assert.Equal(CharButton.State.Hinted, Cell(3, 5).state);
        Assert.Equal(CharButton.State.Hinted, Cell(3, 4).state);
        // The third hint paid nothing, so the third letter stays unhinted.
        Assert.NotEqual(CharButton.State.Hinted, Cell(3, 3).state);
    }

    [Fact]
    public void Job6_ClueShowsTheThemePaidByItemElseCostDialog()
    {
        GameSession game = AtLevel3();
        Assert.Contains("TextClueContent \"Colors\"", game.Show());

        // The shipped GameConst.AlwaysClue shows the theme for free and keeps btn_Clue hidden, so
        // the button is made clickable here to reach its payment.
        GameUI ui = UnityEngine.Object.FindObjectOfType<GameUI>();
        // Each use hides or disables the button again, so this runs before every click.
        Action clueButtonBack = () => { ui.btnShowClue.gameObject.SetActive(true); ui.btnShowClue.interactable = true; };
        ItemDataMgr items = Singleton<ItemDataMgr>.Instance;
        items.AddItem(ItemType.clue, 1, ItemSourceType.FromNone);
        clueButtonBack();
        // A clue item pays for the clue without the cost dialog, and the item count drops to 0.
        Assert.DoesNotContain("GoldCoinOrAdCostDialog", game.Run("click btn_Clue", "wait 2", "show"));
        Assert.Equal(0, items.Clue);

        clueButtonBack();
        string dialog = game.Run("click btn_Clue", "wait 1", "show");
        Assert.Contains("dialog GoldCoinOrAdCostDialog", dialog);
        Assert.Contains("TextTitle \"Show the clue\"", dialog);
        Assert.Contains("TextCost \"40\"", dialog);
        string byVideo = game.Run("click ButtonAds", "wait 2", "show");
        Assert.DoesNotContain("GoldCoinOrAdCostDialog", byVideo);
        Assert.Contains("btn_Clue sprite=btn_clue (disabled)", byVideo);
        // Watching the video closes the dialog, disables the button and leaves the coins at
        // 1000060.
        Assert.Equal(1000060, items.Coin);

        clueButtonBack();
        game.Run("click btn_Clue", "wait 1", "click ButtonCoin", "wait 2");
        // Paying by coins takes the 40 that TextCost shows: 1000060 - 40 = 1000020.
        Assert.Equal(1000020, items.Coin);
    }

    static readonly string[] Level1 =
    {
        "swipe 1,2 2,2 3,2 4,2", "wait 3", "show", "swipe 1,5 1,4 1,3 1,2 1,1", "wait 3", "show",
        "swipe 6,1 5,1 4,1 3,1 2,1", "wait 3", "show",
    };

    /// <summary>
    /// Solves level 2 and goes on, ending with a dump that holds level 3's first-play tutorial.
    /// </summary>
    static readonly string[] Level2 =
    {
        "swipe 3,5 3,4 3,3 3,2 3,1", "wait 2", "swipe 4,5 4,4 4,3 4,2 4,1", "wait 2", "swipe 3,4 3,3 3,2 3,1", "wait 5",
        "click ButtonNextLevel", "wait 5", "show",
    };

    /// <summary>
    /// Solves level 3 and goes on, ending with a dump that holds level 4's tutorial.
    /// </summary>
    static readonly string[] Level3 =
    {
        "swipe 3,5 3,4 3,3 3,2 3,1", "wait 2", "swipe 4,5 4,4 4,3 4,2 4,1", "wait 2", "swipe 5,3 5,2 5,1", "wait 5",
        "click ButtonNextLevel", "wait 5", "show",
    };

    [Fact]
    public void Job9_TutorialsOnTheFirstPlayOfLevels1To4()
    {
        GameSession game = GameSession.Start();
        // Remote config kept locally: an interstitial after a passed level.
        DataStorage.SetString(AppService.CATEG_APPPARAMS, "passLvPop", "1", true);
        string start = game.Run("wait 5", "show");
        Assert.Contains("TeachHand", start);
        Assert.Contains("\"Swipe the letters to make a word\"", start);
        // HORSE lies under the tutorial's mask while it offers BEAR: the swipe doesn't reach it.
        Assert.Contains("(6,1) H", game.Run("swipe 6,1 5,1 4,1 3,1 2,1", "wait 1", "show"));
        string level1 = game.Run(Level1);
        Assert.Contains("\"Words can go down too\"", level1);
        Assert.Contains("\"Find the last word to clear the board\"", level1);
        Assert.Contains("dialog TitleAndContentDialog", level1);
        Assert.Contains("TextContent \"Well done! Enjoy the game\"", level1);

        // The first interstitial (on Next) brings the no-ads tip; the clue tip lifts the theme.
        string level2 = game.Run("click ButtonOk", "wait 2", "click ButtonNextLevel", "wait 5", "show");
        Assert.Contains("dialog NoAdsTeachDialog", level2);
        // Carriage returns are removed so the multi-line expected text matches with either line
        // ending.
        Assert.Contains("dialog ClueTipTeachDialog\n  BtnParentLayer\n    ClueTipContent\n      ClueContentMask\n        TextClueContent \"Fruit\"", level2.Replace("\r", ""));

        // Two Ok clicks close the two teach dialogs before level 2 is played.
        game.Run("click ButtonOk", "wait 1", "click ButtonOk", "wait 1");
        string level3 = game.Run(Level2);
        Assert.Contains("dialog HintAndShuffleTeachDialog\n  BtnParentLayer\n    btn_Hint", level3.Replace("\r", ""));
        string items = game.Run("click ButtonOk", "wait 3", "show");
        // After the hint and shuffle tip, one shuffle is available and the coins read 1000060.
        Assert.Contains("btn_Shuffle sprite=btn_circle_bg\n        ImageIcon\n        CountLayer\n          TextCount \"1\"", items.Replace("\r", ""));
        Assert.Contains("CoinText \"1000060\"", items);

        string level4 = game.Run(Level3);
        // Its reward cells (drawn at random) are lifted above the board.
        Assert.Contains("dialog LevelGridRewardTeachDialog\n  BtnParentLayer\n    (", level4.Replace("\r", ""));
    }

    [Fact]
    public void Job9_ATeachDialogClosedAtOnceLeavesTheButtonsItLiftsInPlace()
    {
        GameSession game = GameSession.Returning(3);
        game.Run("wait 5", "click btn_Play");
        // Waits in 0.05-second steps, up to 200 of them (10 seconds), so the dialog is closed as
        // soon as it opens.
        for (int i = 0; i < 200 && game.Host.Find("HintAndShuffleTeachDialog") == null; i++)
            game.Run("wait 0.05");
        game.Run("click ButtonOk", "wait 2");
        GameUI ui = UnityEngine.Object.FindObjectOfType<GameUI>();
        // The hint button is back under BottomRight and the shuffle button is shown again.
        Assert.Equal("BottomRight", ui.btnHint.transform.parent.name);
        Assert.True(ui.btnShuffle.gameObject.activeInHierarchy);

        game.Run("swipe 3,5 3,4 3,3 3,2 3,1", "wait 2", "swipe 4,5 4,4 4,3 4,2 4,1", "wait 2", "swipe 5,3 5,2 5,1", "wait 5", "click ButtonNextLevel");
        for (int i = 0; i < 200 && game.Host.Find("LevelGridRewardTeachDialog") == null; i++)
            game.Run("wait 0.05");
        game.Run("click ButtonOk", "wait 2");
        // Every letter button in use is back under LowerLayer after the reward dialog closes.
        foreach (CharButton button in UnityEngine.Object.FindObjectOfType<GameController>().UsingCharButtonList)
            Assert.Equal("LowerLayer", button.transform.parent.name);
    }

    [Fact]
    public void Job9_IdleNudgeOnTheHintIconAndTheSlidingHand()
    {
        GameSession game = AtLevel3();
        Transform hintIcon = UnityEngine.Object.FindObjectOfType<GameUI>().btnHint.transform.Find("ImageIcon");
        float shake = 0f;
        for (int i = 0; i < 30 * 20; i++)
        {
            // 600 steps of 1/30 second run 20 seconds of idle play; any positive x on the icon
            // counts as the nudge.
            EngineLoop.Step(1f / 30f);
            shake = Math.Max(shake, hintIcon.localPosition.x);
        }
        Assert.True(shake > 0f);

        // The teach dialog stopped the hand for this round; five wrong words bring it back.
        Assert.DoesNotContain("SlideHand", game.Show());
        // Four wrong swipes do not bring the hand back; the fifth does.
        for (int i = 0; i < 4; i++)
            game.Run("swipe 4,1 4,2", "wait 1");
        Assert.DoesNotContain("SlideHand", game.Run("wait 1", "show"));
        Assert.Contains("SlideHand", game.Run("swipe 4,1 4,2", "wait 1", "show"));

        // After a right word, ten idle seconds bring it.
        game.Run("wait 3", "swipe 5,3 5,2 5,1");
        // Nine idle seconds after the right word show no hand; two more bring it.
        Assert.DoesNotContain("SlideHand", game.Run("wait 9", "show"));
        Assert.Contains("SlideHand", game.Run("wait 2", "show"));
    }
}
