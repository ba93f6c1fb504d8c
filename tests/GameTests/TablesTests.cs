using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
}
