using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SelbeRix.Utils;
using UnityEngine;
using Xunit;

/// <summary>
/// The tables over the shipped data and the player-state managers, started the way GameApp.InitData
/// starts them. Each test plays in its own save folder (GAME_DATA_DIR).
/// </summary>
[Collection("engine")]
public class TablesTests : IDisposable
{
    private readonly string _dataDirBefore = Environment.GetEnvironmentVariable("GAME_DATA_DIR");

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDirBefore);
    }

    private static readonly Type[] Managers = { typeof(LevelDataMgr), typeof(ItemDataMgr), typeof(ExtraWordMgr), typeof(EventDataMgr), typeof(GTADataMgr) };

    /// <summary>
    /// A game start: no live objects, fresh manager instances, a GameApp whose InitData loads the
    /// tables and the saves in dataDir.
    /// </summary>
    private static void StartGame(string dataDir)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        EngineLoop.Reset();
        foreach (Type manager in Managers)
        {
            typeof(Singleton<>).MakeGenericType(manager)
                .GetField("s_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        new GameObject("GameApp").AddComponent<GameApp>().InitData();
    }

    private static string NewDataDir()
    {
        return Path.Combine(Path.GetTempPath(), "tables-tests-" + Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// A restart reads the saved files from disk: they are copied to a new folder, which the save
    /// store has not read yet.
    /// </summary>
    private static void RestartGame(string dataDir)
    {
        string copy = NewDataDir();
        Directory.CreateDirectory(copy);
        foreach (string file in Directory.GetFiles(dataDir))
        {
            File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
        }
        StartGame(copy);
    }

    private class MessageLog : INotificationObserver
    {
        public readonly List<Notification> Received = new List<Notification>();

        public void handleNotification(Notification notification)
        {
            Received.Add(notification);
        }

        public IList<string> ListNotificationInterests()
        {
            return new List<string> { "msg_teach_first_extra_word", "msg_on_collect_extra_word", "msg_on_get_extra_word_reward" };
        }
    }

    [Fact]
    public void FreshStartCreatesLevelOneAndCoinsThatSurviveARestart()
    {
        string dataDir = NewDataDir();
        StartGame(dataDir);
        LevelDataMgr levels = Singleton<LevelDataMgr>.Instance;
        ItemDataMgr items = Singleton<ItemDataMgr>.Instance;
        // A debug build starts every new player with a million coins instead.
        int initCoins = BuildSettings.IsDebug ? 100 * 10000 : DictGameConstMgr.GetValueByKey<int>("initCoinNum");

        Assert.Equal(1, levels.TopLevelID);
        Assert.Equal(1, levels.CurrentLevelID);
        Assert.Equal(initCoins, items.Coin);
        Assert.True(Singleton<EventDataMgr>.Instance.IsSfxOn);

        items.AddItem(ItemType.coin, 50, ItemSourceType.FromGame);
        levels.PassCurrentLevel();
        Singleton<EventDataMgr>.Instance.IsBgmOn = false;
        EventDataMgr.TriggerEvent("pack2_played");

        RestartGame(dataDir);
        Assert.Equal(initCoins + 50, Singleton<ItemDataMgr>.Instance.Coin);
        Assert.Equal(2, Singleton<LevelDataMgr>.Instance.TopLevelID);
        Assert.Equal(2, Singleton<LevelDataMgr>.Instance.CurrentLevelID);
        Assert.False(Singleton<EventDataMgr>.Instance.IsBgmOn);
        Assert.True(EventDataMgr.IsEventTriggered("pack2_played"));
        Assert.False(EventDataMgr.IsEventTriggered("pack3_played"));
    }

    [Fact]
    public void PassingALevelRaisesTheTopLevelOnlyForward()
    {
        StartGame(NewDataDir());
        LevelDataMgr levels = Singleton<LevelDataMgr>.Instance;

        levels.PassCurrentLevel();
        levels.CurrentLevelID = 2;
        levels.PassCurrentLevel();
        Assert.Equal(3, levels.TopLevelID);

        levels.CurrentLevelID = 1;
        Assert.True(levels.CheckLevelPassedBefore());
        levels.PassCurrentLevel();
        Assert.Equal(3, levels.TopLevelID);

        levels.CurrentLevelID = 16;
        levels.PassCurrentLevel();
        Assert.True(levels.CheckPassWholeGame());
    }

    [Fact]
    public void LevelsFindTheirPacksAndBoards()
    {
        StartGame(NewDataDir());

        Assert.Equal(new[] { 1, 2 }, DictLevelMgr.GetDictBoardList().Select(b => b.id));
        Assert.Equal(2, DictLevelMgr.GetDictPackByLevelID(5).id);
        Assert.Equal(1, DictLevelMgr.GetDictBoardByLevelID(8).id);
        Assert.Equal(2, DictLevelMgr.GetDictBoardByLevelID(9).id);
        Assert.Equal(new[] { 9, 10, 11, 12 }, DictLevelMgr.GetDictLevelListByPackID(3).Select(l => l.id));
        Assert.Equal(Enumerable.Range(9, 8), DictLevelMgr.GetDictLevelListByBoardID(2).Select(l => l.id));
        Assert.Equal(0, DictLevelMgr.GetLevelIndexInPack(13));
        Assert.Equal(3, DictLevelMgr.GetLevelIndexInPack(8));
        Assert.Null(DictLevelMgr.GetDictLeveByID(17));
        Assert.Equal(16, DictGameConstMgr.GetTotalLevelCount());

        LevelDataMgr levels = Singleton<LevelDataMgr>.Instance;
        levels.CurrentLevelID = 4;
        Assert.True(levels.CheckLastLevelOfPack());
        levels.CurrentLevelID = 5;
        Assert.False(levels.CheckLastLevelOfPack());
        Assert.Equal(ColorThemeType.BgPurple, levels.CurrentColorTheme);
    }

    [Fact]
    public void ADiscountCardLowersTheCostUntilItExpires()
    {
        StartGame(NewDataDir());
        ItemDataMgr items = Singleton<ItemDataMgr>.Instance;
        int hintCost = DictGameConstMgr.GetHintCost();
        int shuffleCost = DictGameConstMgr.GetShuffleCost();

        // Item 12: a hint card, 70% of the price still paid, for discountDuration seconds.
        items.AddItemByID(12, ItemSourceType.FromDailyReward);
        Assert.True(items.IsDiscountAvailableForHint());
        Assert.False(items.IsDiscountAvailableForShuffle());
        Assert.Equal(hintCost * 70 / 100, items.HintCostAfterDiscount());
        Assert.Equal(shuffleCost, items.ShuffleCostAfterDiscount());
        double secondsLeft = (DateTime.FromFileTime(items.ItemData.disCountPeriodTimeForHint) - DateTime.Now).TotalSeconds;
        Assert.InRange(secondsLeft, 3590, 3600);

        int coins = items.Coin;
        items.UseItem(ItemType.coin, items.HintCostAfterDiscount());
        Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.hint, 1, ItemSourceType.FromSpendingCoin);
        Assert.Equal(coins - hintCost * 70 / 100, items.Coin);
        Assert.Equal(1, Singleton<EventDataMgr>.Instance.UseItemTimesWhenDiscount);

        items.ItemData.disCountPeriodTimeForHint = DateTime.Now.AddSeconds(-1).ToFileTime();
        Assert.False(items.IsDiscountAvailableForHint());
        Assert.Equal(hintCost, items.HintCostAfterDiscount());

        // Item 11: a common card covers all three.
        items.AddItemByID(11, ItemSourceType.FromDailyReward);
        Assert.Equal(shuffleCost * 80 / 100, items.ShuffleCostAfterDiscount());
        Assert.Equal(DictGameConstMgr.GetClueCost() * 80 / 100, items.ClueCostAfterDiscount());
    }

    [Fact]
    public void ABonusWordCountsOnceAndNotOnLevelOne()
    {
        StartGame(NewDataDir());
        LevelDataMgr levels = Singleton<LevelDataMgr>.Instance;
        ExtraWordMgr extraWords = Singleton<ExtraWordMgr>.Instance;
        MessageLog log = new MessageLog();
        NotificationMgr.Instance.RegisterObserver(log);
        try
        {
            levels.LoadLevel(1);
            Assert.False(extraWords.AddNewExtraWord("ten"));
            Assert.Equal(0, extraWords.CollectCountTotal);

            levels.PassCurrentLevel();
            levels.CurrentLevelID = 2;
            levels.LoadLevel(2);
            Assert.True(extraWords.CheckNewExtraWord("ten"));
            Assert.True(extraWords.AddNewExtraWord("ten"));
            Assert.False(extraWords.CheckNewExtraWord("ten"));
            Assert.False(extraWords.AddNewExtraWord("ten"));
            Assert.True(extraWords.AddNewExtraWord("net"));
            Assert.Equal(2, extraWords.CollectCountTotal);
            Assert.Equal(new[] { "msg_teach_first_extra_word", "msg_on_collect_extra_word", "msg_on_collect_extra_word" },
                log.Received.Select(n => n.Name));
            Assert.Equal("ten", log.Received[0].Body);

            // Replaying an earlier level blocks bonus words.
            levels.CurrentLevelID = 1;
            levels.LoadLevel(1);
            Assert.False(extraWords.AddNewExtraWord("den"));
            Assert.Equal(2, extraWords.CollectCountTotal);
        }
        finally
        {
            NotificationMgr.Instance.RemoveObserver(log);
        }
    }

    [Fact]
    public void AFullBonusBarPaysItsCoinsAndStartsOver()
    {
        StartGame(NewDataDir());
        LevelDataMgr levels = Singleton<LevelDataMgr>.Instance;
        ExtraWordMgr extraWords = Singleton<ExtraWordMgr>.Instance;
        ItemDataMgr items = Singleton<ItemDataMgr>.Instance;
        int wordsForReward = DictGameConstMgr.GetValueByKey<int>("extraWordCountForReward");
        levels.PassCurrentLevel();
        levels.CurrentLevelID = 2;
        levels.LoadLevel(2);
        MessageLog log = new MessageLog();
        NotificationMgr.Instance.RegisterObserver(log);
        try
        {
            for (int i = 0; i < wordsForReward - 1; i++)
            {
                extraWords.AddNewExtraWord("word" + i);
            }
            Assert.False(extraWords.CheckNoWordRewardFull());
            Assert.Equal(1f * (wordsForReward - 1) / wordsForReward, extraWords.getRewardProgressPercentage(), 3);
            int coins = items.Coin;
            extraWords.CollectExtrWordReward();
            Assert.Equal(coins, items.Coin);

            extraWords.AddNewExtraWord("last");
            extraWords.AddNewExtraWord("more");
            Assert.True(extraWords.CheckNoWordRewardFull());
            Assert.Equal(1f, extraWords.getRewardProgressPercentage());
            extraWords.CollectExtrWordReward();
            Assert.Equal(coins + extraWords.GetCoinRewardCount(), items.Coin);
            Assert.False(extraWords.CheckNoWordRewardFull());
            Assert.Equal(1f / wordsForReward, extraWords.getRewardProgressPercentage(), 3);
            Assert.Contains(log.Received, n => n.Name == "msg_on_get_extra_word_reward");
        }
        finally
        {
            NotificationMgr.Instance.RemoveObserver(log);
        }
    }
}
