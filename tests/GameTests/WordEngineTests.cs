/*
 * Tests the word engine: level 1 from WordDB is played with straight swipes built by Swipe, and a
 * bare WordJourneyService board is filled with AddKey under each insert or cut policy and read
 * back by Row and Column. Level text is saved, reloaded and undone, and a level built from theme
 * and builder rows is written to CSV and JSON, loaded back through WordDB from a temporary
 * resources root and analysed. Words and letters are compared sorted, so key and cell order do not
 * matter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SelbeRix.Word;
using SelbeRix.Word.DB;
using SelbeRix.Word.WordJourney;
using SelbeRix.WordEditor;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class WordEngineTests
{
    /// <summary>The cells from one end to the other of a straight swipe, as GameController reads them.</summary>
    private static TileInfo[] Swipe(int fromX, int fromY, int toX, int toY)
    {
        // Length counts the longer axis inclusively and Math.Sign steps each axis by -1, 0 or 1;
        // Swipe(6, 1, 2, 1) gives x = 6, 5, 4, 3, 2 on row 1, five cells.
        int length = Math.Max(Math.Abs(toX - fromX), Math.Abs(toY - fromY)) + 1;
        return Enumerable.Range(0, length)
            .Select(i => new TileInfo() { X = fromX + Math.Sign(toX - fromX) * i, Y = fromY + Math.Sign(toY - fromY) * i })
            .ToArray();
    }

    private static List<string> Words(List<int[]> keys)
    {
        // Sorted so the expected lists can be written alphabetically whatever the key order.
        return keys.Select(WordHelper.GetStringByContentArray).OrderBy(word => word).ToList();
    }

    private static string Letters(LevelInfo level)
    {
        return string.Concat(level.Maps.Select(cell => WordHelper.GetCharByUnitId(cell.UnitId)).OrderBy(c => c));
    }

    /// <summary>An empty 5 x 5 board with its service, for the rules.</summary>
    private static WordJourneyService NewService()
    {
        return new WordJourneyService(new MapInfo(5, 5, null, null, null, null, false));
    }

    private static string Column(WordJourneyService service, int x)
    {
        // Cells are ordered by rising Y, so a column reads from the bottom up.
        return string.Concat(service.CurrentMapInfo.CurrentMapContentList.Where(cell => cell.X == x).OrderBy(cell => cell.Y).Select(cell => WordHelper.GetCharByUnitId(cell.UnitId)));
    }

    private static string Row(WordJourneyService service, int y)
    {
        // Cells are ordered by rising X, so a row reads left to right.
        return string.Concat(service.CurrentMapInfo.CurrentMapContentList.Where(cell => cell.Y == y).OrderBy(cell => cell.X).Select(cell => WordHelper.GetCharByUnitId(cell.UnitId)));
    }

    [Fact]
    public void Board_IsStuckWhenTilesRemainAndNoUnusedKeyCanBeFormed()
    {
        LevelInfo level = WordDB.GetLevelInfo(1);
        Assert.Equal("BEAR", WordHelper.GetStringByContentArray(WordJourneyTools.GetUnitIdArray(level.SuperHint()[0])));

        // HORSE first lets BEAR's letters fall apart from the B in column 1.
        Assert.True(level.UseKey(Swipe(6, 1, 2, 1)));

        // Stuck here means tiles remain while both hints come back empty, with BEAR and TIGER
        // still unused.
        Assert.Empty(level.Hint());
        Assert.Empty(level.SuperHint());
        Assert.NotEmpty(level.Maps);
        Assert.Equal(new List<string> { "BEAR", "TIGER" }, Words(level.UnusedKeys));
    }

    [Fact]
    public void Shuffle_RebuildsTheUnusedWordsIntoASolvableBoard()
    {
        LevelInfo level = WordDB.GetLevelInfo(1);
        level.UseKey(Swipe(6, 1, 2, 1));

        level.Shuffle(0, 0.2f, 10);

        // The shuffle must keep the same unused words, the same letters and distinct cell ids, and
        // leave at least one path that clears the board.
        Assert.Equal(new List<string> { "BEAR", "TIGER" }, Words(level.UnusedKeys));
        Assert.Equal(string.Concat("BEARTIGER".OrderBy(c => c)), Letters(level));
        Assert.Equal(level.Maps.Count, level.Maps.Select(cell => cell.id).Distinct().Count());
        Assert.NotEmpty(level.GetAllClearancePath());
        // Following the super hint clears the board.
        while (level.UnusedKeys.Count > 0)
        {
            // Each use must succeed; a failure fails the assert instead of looping forever, since
            // the count would not drop.
            Assert.True(level.UseKey(level.SuperHint()[0]));
        }
        Assert.Empty(level.Maps);
    }

    [Fact]
    public void LevelBuilding_BuilderRowsToLevelList_LoadsBackThroughWordDB()
    {
        List<ThemeInfo> themes = new List<ThemeInfo> { new ThemeInfo(new[] { "90", "Farm", "COW", "PIG", "GOAT", "SHEEP", "BARN", "HEN" }) };
        List<LevelBuilderInfo> builders = new List<LevelBuilderInfo>
        {
            new LevelBuilderInfo(new[] { "90", "Farm", "5", "5", "0", "20", "3", "4", "3", "5", "2", "HEN", "" }),
        };
        ExcelHelp.SetLevelBuilderInfo(themes, ref builders);
        // Three words are chosen and the HEN given in the row comes first.
        Assert.Equal(3, builders[0].LevelAllWords.Split('|').Length);
        Assert.StartsWith("HEN|", builders[0].LevelAllWords);
        Assert.Contains("90,Farm,5,5,0,20,3,4,3,5,2,HEN," + builders[0].LevelAllWords, ExcelHelp.LevelBuilderConvertToCSV(builders));
        // Random order (0) draws from every candidate, not only the first ones.
        LevelBuilderInfo oneRandom = new LevelBuilderInfo(new[] { "90", "Farm", "5", "5", "0", "20", "1", "2", "3", "5", "0", "", "" });
        // Twenty draws of the first word must not all agree.
        Assert.True(Enumerable.Range(0, 20).Select(_ => ExcelHelp.SelectWords(themes[0], oneRandom)[0]).Distinct().Count() > 1);
        // Frequencies are read with a dot on a comma-decimal device too.
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // de-DE writes decimals with a comma; the culture is restored in finally so later
            // tests parse as before.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(2.5f, new LexiconInfo(new[] { "FIG", "3", "0", "2.5" }).cocaInAll);
            Assert.Equal(2.5f, new LexiconItemInfo(new[] { "FIG", "3", "0", "2.5" }).cocaInAll);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }

        List<LevelInfoJson> levels = new List<LevelInfoJson> { ExcelHelp.CreateLevel(builders[0]) };
        string csv = ExcelHelp.LevelDBConvertToCsv(levels);
        // The CSV writes the key ids with '-' for ',', so splitting the row on ',' keeps that
        // field whole and replacing back restores the original.
        Assert.Equal(levels[0].LevelKeyContentIds, new LevelInfoJson(csv.Split(',')).LevelKeyContentIds.Replace('-', ','));

        string root = EngineLoop.ResourcesRoot;
        string dir = Path.Combine(Path.GetTempPath(), "word-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Data"));
        File.WriteAllText(Path.Combine(dir, "Data", "LevelList.json"), ExcelHelp.LevelDBConvertToJson(levels));
        try
        {
            // Reset after switching the root makes WordDB load the temporary LevelList.json, which
            // holds only level 90, so level 1 reads as null.
            EngineLoop.ResourcesRoot = dir;
            EngineLoop.Reset();
            LevelInfo level = WordDB.GetLevelInfo(90);

            Assert.Null(WordDB.GetLevelInfo(1));
            Assert.Equal(builders[0].LevelAllWords.Split('|').OrderBy(word => word), Words(level.UnusedKeys));
            Assert.Equal(string.Concat(builders[0].LevelAllWords.Replace("|", "").OrderBy(c => c)), Letters(level));
            MapAnalyticsData data = level.GetMapAnalytics();
            Assert.True(data.DeathRate <= 0.2f);
            // The built level must have more paths that clear it than dead ends.
            Assert.True(data.NoPathCount < data.PathCount);

            LevelAnalytics analytics = new LevelAnalytics(level.GetDataString());
            analytics.Count();
            Assert.True(analytics.NoCanUseKeyPath.Count < analytics.UseKeyPath.Count);
            // Each path is a whole order of moves from the start: a dead end, or every word once.
            foreach (List<ContentInfo[]> path in analytics.UseKeyPath)
            {
                List<string> words = path.Select(key => WordHelper.GetStringByContentArray(WordJourneyTools.GetUnitIdArray(key))).ToList();
                Assert.Equal(words.Count, words.Distinct().Count());
                Assert.True(analytics.NoCanUseKeyPath.Contains(path) || words.Count == level.AllKeys.Count);
            }
        }
        finally
        {
            // The root and the engine are restored before the folder is deleted, so later tests
            // load from the original root.
            EngineLoop.ResourcesRoot = root;
            EngineLoop.Reset();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void InsertHorizontal_PushesTheCellsAtAndAboveItsRowUp()
    {
        WordJourneyService service = NewService();
        service.AddKey(new TileInfo() { X = 1, Y = 1 }, WordHelper.GetUnitIdArray("CAT"), new InsertHorizontalPolicy(), false);
        service.AddKey(new TileInfo() { X = 2, Y = 1 }, WordHelper.GetUnitIdArray("OX"), new InsertHorizontalPolicy(), false);
        service.AddKey(new TileInfo() { X = 1, Y = 2 }, WordHelper.GetUnitIdArray("DOG"), new InsertHorizontalPolicy(), true);

        // OX at (2, 1) replaces A and T in row 1 and pushes them up to row 2; DOG then goes into
        // row 2 and pushes them to row 3, laid right to left as GOD because of its final true.
        Assert.Equal("COX", Row(service, 1));
        Assert.Equal("GOD", Row(service, 2));
        Assert.Equal("AT", Row(service, 3));
        // Column 2 reads O from COX, O from GOD and A from AT.
        Assert.Equal("OOA", Column(service, 2));
    }

    [Fact]
    public void InsertVertical_PushesTheColumnUpAndReadsDownward()
    {
        WordJourneyService service = NewService();
        service.AddKey(new TileInfo() { X = 2, Y = 1 }, WordHelper.GetUnitIdArray("CAT"), new InsertVerticalPolicy(), false);
        service.AddKey(new TileInfo() { X = 2, Y = 2 }, WordHelper.GetUnitIdArray("OX"), new InsertVerticalPolicy(), false);
        service.AddKey(new TileInfo() { X = 3, Y = 1 }, WordHelper.GetUnitIdArray("DOG"), new InsertVerticalPolicy(), true);

        // Read from the bottom: T, then OX standing on it (X under O), then CA pushed up.
        Assert.Equal("TXOAC", Column(service, 2));
        // With final false CAT lies top-down (C on row 3, T on row 1) and OX at row 2 pushes A and
        // C up by its length, two rows; with true, DOG lies bottom-up.
        Assert.Equal("DOG", Column(service, 3));
    }

    [Fact]
    public void CutVertical_MovesTheCellsOnItsSideOfTheCenterAway()
    {
        WordJourneyService service = NewService();
        service.AddKey(new TileInfo() { X = 2, Y = 1 }, WordHelper.GetUnitIdArray("CAT"), new InsertHorizontalPolicy(), false);
        service.AddKey(new TileInfo() { X = 2, Y = 1 }, WordHelper.GetUnitIdArray("OX"), new CutVerticalPolicy(), false);
        service.AddKey(new TileInfo() { X = 4, Y = 1 }, WordHelper.GetUnitIdArray("EH"), new CutVerticalPolicy(), false);

        // Column 2 is left of the center (3), so C moved left; column 4 is right of it, so T
        // moved right.
        Assert.Equal("CXAHT", Row(service, 1));
        // Each cut word lies top-down in its column, so from the bottom column 2 reads XO and
        // column 4 HE.
        Assert.Equal("XO", Column(service, 2));
        Assert.Equal("HE", Column(service, 4));
    }

    [Fact]
    public void Trim_LetsCellsFallAndClosesAnInnerEmptyColumnTowardTheCenter()
    {
        WordJourneyService service = NewService();
        service.AddKey(new TileInfo() { X = 1, Y = 1 }, WordHelper.GetUnitIdArray("ABCDE"), new InsertHorizontalPolicy(), false);
        service.AddKey(new TileInfo() { X = 2, Y = 2 }, WordHelper.GetUnitIdArray("FG"), new InsertVerticalPolicy(), false);
        service.AddKey(new TileInfo() { X = 4, Y = 2 }, WordHelper.GetUnitIdArray("HI"), new InsertVerticalPolicy(), false);

        Assert.True(service.UseKey(WordHelper.GetUnitIdArray("ABCDE")));
        // Columns 1, 3 and 5 emptied. Column 3 is inner and at the center, so column 2 moved
        // right into it; the edge columns stay empty.
        Assert.Equal("", Column(service, 2));
        Assert.Equal("GF", Column(service, 3));
        Assert.Equal("IH", Column(service, 4));
    }

    [Fact]
    public void ReverseWord_IsUsedOnlyWhenSwipedBackward()
    {
        LevelInfo level = new LevelInfo();
        level.Init(5, 5, 1, 1, "Test", null, null, null);
        level.AddKey(new TileInfo() { X = 1, Y = 1 }, WordHelper.GetUnitIdArray("CAT"), new InsertHorizontalPolicy(), true);
        level.AddKey(new TileInfo() { X = 4, Y = 1 }, WordHelper.GetUnitIdArray("DOG"), new InsertVerticalPolicy(), true);

        Assert.False(level.TryUseKey(Swipe(1, 1, 3, 1)));
        // Added with true, CAT lies right to left and matches only a swipe from x 3 to x 1; DOG
        // lies bottom-up and matches only an upward swipe.
        Assert.True(level.TryUseKey(Swipe(3, 1, 1, 1)));
        Assert.False(level.UseKey(Swipe(4, 3, 4, 1)));
        Assert.True(level.UseKey(Swipe(4, 1, 4, 3)));
        // TryUseKey only checks, so CAT stays unused while UseKey consumed DOG.
        Assert.Equal(new List<string> { "CAT" }, Words(level.UnusedKeys));
    }

    [Fact]
    public void GoBack_UndoesTheLastStep()
    {
        LevelInfo level = WordDB.GetLevelInfo(1);
        string designed = level.GetDataString();
        // A fresh level has nothing to undo.
        Assert.False(level.GoBack());

        level.UseKey(Swipe(1, 2, 4, 2));
        level.UseKey(Swipe(1, 5, 1, 1));
        Assert.True(level.GoBack());
        // The first GoBack restores only the second word; BEAR, used by the first swipe, stays
        // used.
        Assert.Equal(new List<string> { "HORSE", "TIGER" }, Words(level.UnusedKeys));
        Assert.True(level.GoBack());

        // The second GoBack restores the designed level text exactly.
        Assert.Equal(designed, level.GetDataString());
        Assert.Empty(level.UsedKeys);
    }

    [Fact]
    public void LevelText_RoundTrips()
    {
        LevelInfo level = WordDB.GetLevelInfo(1);
        level.UseKey(Swipe(1, 2, 4, 2));
        string saved = level.GetDataString();

        LevelInfo resumed = new LevelInfo();
        resumed.Init(saved);

        Assert.Equal(saved, resumed.GetDataString());
        Assert.Equal(saved, ((LevelInfo)level.Clone()).GetDataString());
        LevelInfo unknown = new LevelInfo();
        // The text before the first '#' is swapped for 99, and the level read from it gets Id 0.
        unknown.Init("99" + saved.Substring(saved.IndexOf('#')));
        Assert.Equal(0, unknown.Id);
        Assert.Equal(new List<string> { "BEAR" }, Words(resumed.UsedKeys));
        Assert.Equal(1, WordHelper.GetLeveIDByContent(saved));
        Assert.False(WordHelper.CheckLevelContentEmpty(saved));
        Assert.True(WordHelper.CheckLevelContentEmpty("{}"));
        Assert.Equal(-1, WordHelper.GetLeveIDByContent("{}"));
        // '#' marks a field boundary in the saved text, as the 99 case relies on, so the map and
        // key strings must not contain it.
        Assert.DoesNotContain('#', WordJourneyTools.ConvertLevelContentToString(level.Maps) + WordJourneyTools.ConvertLevelKeyToString(level.UnusedKeys));
        // The level CSV writes '-' for ','; the readers take both.
        string keys = WordJourneyTools.ConvertLevelKeyToString(level.UnusedKeys);
        Assert.Equal(keys, WordJourneyTools.ConvertLevelKeyToString(WordJourneyTools.GetUnusedKeys(keys.Replace(',', '-'))));
        string map = WordJourneyTools.ConvertLevelContentToString(level.Maps);
        Assert.Equal(map, WordJourneyTools.ConvertLevelContentToString(WordJourneyTools.GetMaps(map.Replace(',', '-'))));
    }
}
