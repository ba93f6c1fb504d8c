/*
 * Drives the game only through GameSession's command host: a returning player is started at a
 * chosen top level, then cells given as column,row are swiped, objects are clicked by name, game
 * time is advanced with wait, and `show` output is read back. Each test asserts on that printed
 * text or on manager singletons such as LevelDataMgr and ExtraWordMgr. Board and Letters turn the
 * printout into comparable strings, and AfterShuffle polls until a rebuilt board appears. Every
 * test builds its own sessions, and a restart over the same DataDir checks what was saved.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>Jobs 3, 4, 7 and 8 through the player's commands, then the rules they rest on.</summary>
[Collection("engine")]
public class PlayJobsTests
{
    /// <summary>A returning player whose top level is `level`, on its board (home screen, Play).</summary>
    static GameSession AtLevel(int level)
    {
        // Returning sets TopLevelID in a first session and starts a second one over its saves, so
        // the home screen opens with that level as the top level.
        GameSession game = GameSession.Returning(level);
        game.Run("wait 3", "click btn_Play", "wait 4");
        return game;
    }

    /// <summary>The letters `show` printed, one "(x,y) L" a line (marks left off), sorted.</summary>
    static string Board(string shown)
    {
        // Multiline makes ^ match at each line, and \b rejects a capital that runs on into more
        // letters. The ordinal sort makes two printouts equal whenever they hold the same cells,
        // in any order: "  (2,1) I\n  (1,1) P" gives "(1,1) P\n(2,1) I".
        return string.Join("\n", Regex.Matches(shown, @"^\s*(\(\d+,\d+\) [A-Z])\b", RegexOptions.Multiline)
            .Select(m => m.Groups[1].Value).OrderBy(s => s, StringComparer.Ordinal));
    }

    static string Letters(string board)
    {
        // Only capitals survive, so cell coordinates drop out and a board compares by its multiset
        // of letters: "(1,1) P\n(2,1) I" gives "IP".
        return string.Concat(board.Where(char.IsUpper).OrderBy(c => c));
    }

    /// <summary>Past the letters' fade-out, runs frames until the board shows letters again: a shuffle
    /// rebuilds it on a worker thread.</summary>
    static string AfterShuffle(GameSession game)
    {
        string shown = game.Run("wait 0.7", "show");
        // This tries at most 200 times, each with 20 ms of real sleep for the worker thread and
        // 0.1 s of game time. If letters never show, the last empty printout is returned and the
        // caller's assertions fail.
        for (int i = 0; i < 200 && Board(shown).Length == 0; i++)
        {
            Thread.Sleep(20);
            shown = game.Run("wait 0.1", "show");
        }
        return shown;
    }

    [Fact]
    public void Job3_WordsAreCheckedRemovedPaidShownAndTheBoardResumes()
    {
        GameSession game = AtLevel(9);
        Assert.Contains("\"Words need at least 3 letters\"", game.Run("swipe 1,1 2,1", "wait 0.2", "show"));
        string start = Board(game.Show());
        Assert.Equal(start, Board(game.Run("swipe 3,1 4,1 5,1", "wait 1", "show")));   // EEP: not a word

        string sheep = game.Run("swipe 1,1 2,1 3,1 4,1 5,1", "wait 2", "show");
        Assert.Contains("(1,1) P", sheep);                 // PIG fell a row
        Assert.Contains("(4,1) N", sheep);                 // column 6 closed up to 4
        Assert.Contains("TextContent \"SHEEP\"", sheep);
        Assert.Contains("    Great", game.Run("swipe 1,1 2,1 3,1", "wait 1", "show"));   // PIG, second in a row
        string board = Board(game.Run("wait 2", "show"));

        // This restarts over the same save folder, so the board and the found words must come back
        // from disk.
        GameSession again = GameSession.Start(game.DataDir);
        string resumed = again.Run("wait 3", "click btn_Play", "wait 3", "show");
        Assert.Equal(board, Board(resumed));
        Assert.Contains("TextContent \"PIG\"", resumed);

        string won = again.Run("swipe 2,3 2,2 2,1", "wait 2", "swipe 3,4 3,3 3,2 3,1", "wait 2", "swipe 4,4 4,3 4,2 4,1", "wait 4", "show");
        Assert.Contains("dialog LevelSummaryDialog", won);
        // All expected coin counts in these tests start from 1000000, the balance these sessions
        // begin with.
        Assert.Contains("CoinText \"" + (1000000 + 3 * 5) + "\"", won);   // level 9's three reward cells, 5 coins each
    }

    [Fact]
    public void Job4_BonusWordsAreKeptCountedAndPaid()
    {
        GameSession game = AtLevel(6);
        string first = game.Run("swipe 5,1 4,1 3,1", "wait 2.5", "show");   // PET
        Assert.Contains("dialog ExtraWordCollectionDialog", first);
        Assert.Contains("\"PET is a bonus word! Collect bonus words to earn coins\"", first);
        Assert.Contains("(5,1) P", first);
        // This counts PET once; the repeat swipe below is refused with a message and must not
        // raise the count.
        Assert.Equal(1, Singleton<ExtraWordMgr>.Instance.CollectCountTotal);

        Assert.Contains("\"PET is already found\"", game.Run("click ButtonOk", "wait 1", "swipe 5,1 4,1 3,1", "wait 0.3", "show"));
        game.Run("swipe 5,3 4,3 3,3", "wait 1", "swipe 4,3 4,2 4,1", "wait 1", "swipe 3,1 3,2 3,3", "wait 1", "swipe 2,2 2,3 2,4", "wait 1");
        // The four swipes above add four more bonus words to PET.
        Assert.Equal(5, Singleton<ExtraWordMgr>.Instance.CollectCountTotal);
        string full = game.Run("click btn_ExtraCollection", "wait 1", "show");
        Assert.Contains("    ButtonReward", full);
        // The reward pays 25 coins over the starting 1000000.
        Assert.Contains("CoinText \"1000025\"", game.Run("click ButtonReward", "wait 4", "show"));

        game.Run("click btn_More", "wait 3", "click Level5", "wait 4", "swipe 3,4 3,3 3,2");   // WIN on a replay
        // The total is still 5 after the reward was claimed and after the word on the level 5
        // replay.
        Assert.Equal(5, Singleton<ExtraWordMgr>.Instance.CollectCountTotal);
    }

    [Fact]
    public void Job7_ShuffleAndTheStuckBoard()
    {
        GameSession game = AtLevel(6);
        // This grants the one shuffle item that btn_Shuffle spends, which is checked back at 0
        // below.
        Singleton<ItemDataMgr>.Instance.AddItem(ItemType.shuffle, 1, ItemSourceType.FromTeach);
        string before = Board(game.Show());
        game.Run("click btn_Shuffle");
        string after = Board(AfterShuffle(game));
        Assert.Equal(0, Singleton<ItemDataMgr>.Instance.Shuffle);   // the item paid; the new board may by chance repeat the old
        Assert.Equal(Letters(before), Letters(after));
        Assert.Equal(4, Singleton<LevelDataMgr>.Instance.CurLevelInfo.UnusedKeys.Count);
        game.Run("wait 1");
        // One second after the shuffle, the current screen must hold no focus block.
        Assert.Equal(0, GameViewMgr.Instance.CurrentScreen.FocusBlockCount);

        // Level 1 replayed with HORSE first leaves TIGER and BEAR unplayable.
        string stuck = game.Run("click btn_More", "wait 3", "click Level1", "wait 4", "swipe 6,1 5,1 4,1 3,1 2,1", "wait 3", "show");
        Assert.Contains("dialog NoSolutionDialog", stuck);
        Assert.Contains("TextShuffleCost \"20\"", stuck);
        Assert.DoesNotContain("Words need at least 3 letters", game.Run("swipe 1,1 2,1", "wait 0.5", "show"));   // the dialog covers the board
        game.Run("click ButtonSpendCoin");
        string reshuffled = AfterShuffle(game);
        // This is 1000000 less the 20-coin shuffle cost shown in the dialog.
        Assert.Contains("CoinText \"999980\"", reshuffled);
        Assert.Equal("ABEEGIRRT", Letters(Board(reshuffled)));   // TIGER and BEAR
        // The reshuffled board must still offer a hint, so it is playable.
        Assert.NotEmpty(Singleton<LevelDataMgr>.Instance.CurLevelInfo.Hint());

        // This reaches the same stuck state again, but leaves it by Restart instead of a paid
        // shuffle.
        game.Run("wait 1", "click btn_More", "wait 3", "click Level1", "wait 4", "swipe 6,1 5,1 4,1 3,1 2,1", "wait 3");
        string restarted = game.Run("click ButtonRestart", "wait 4", "show");
        Assert.DoesNotContain("dialog NoSolutionDialog", restarted);
        // After a restart the level's first layout is back, HORSE's H at (6,1) included.
        Assert.Contains("(6,1) H", restarted);
        Assert.Contains("(1,2) B", restarted);
    }

    [Fact]
    public void Job8_WinAndBackToTheLevelSelect()
    {
        GameSession game = AtLevel(6);
        string won = game.Run("swipe 2,5 2,4 2,3 2,2 2,1", "wait 2", "swipe 4,5 4,4 4,3 4,2 4,1", "wait 2",
            "swipe 4,3 4,2 4,1", "wait 2", "swipe 3,3 3,2 3,1", "wait 6", "show");
        // The two spaces inside the title are part of the expected text.
        Assert.Contains("TextTitle \"Level 6  Complete\"", won);
        Assert.Contains("    ButtonNextLevel", won);
        Assert.Equal(7, Singleton<LevelDataMgr>.Instance.TopLevelID);

        // Next is taken in the tutorials' test; here, back to the level select.
        string back = game.Run("click ButtonBackToLevelSelect", "wait 4", "show");
        Assert.Contains("screen LevelSelectScreen2", back);
        // Since . stops at a newline, exactly one line lies between Level7 and the line marked
        // Current.
        Assert.Matches(@"Level7\n.*\n\s*Current", back);
    }

    [Fact]
    public void Job8_TheLastLevelPaysItsPackAndFinishesTheGame()
    {
        // Level 16 is the last level; winning it should pay its pack and move the top level to 17.
        GameSession game = AtLevel(16);
        string won = game.Run("swipe 2,6 2,5 2,4 2,3 2,2", "wait 2", "swipe 4,5 4,4 4,3", "wait 2",
            "swipe 1,1 2,1 3,1 4,1", "wait 2", "swipe 3,1 4,1 5,1", "wait 6", "show");
        Assert.Contains("TextRewardCoinCount \"40\"", won);
        string finished = game.Run("click ButtonReward", "wait 8", "show");
        Assert.Contains("dialog FinishGameDialog", finished);
        Assert.Contains("screen LevelSelectScreen2", finished);
        // This is the starting 1000000 plus the 40 coins shown by TextRewardCoinCount.
        Assert.Contains("CoinText \"1000040\"", finished);
        Assert.Equal(17, Singleton<LevelDataMgr>.Instance.TopLevelID);
    }

    [Fact]
    public void ADragSnapsOntoTheStartCellsRowOrColumn()
    {
        GameSession game = AtLevel(9);
        Assert.Contains("TextContent \"COW\"", game.Run("swipe 2,5 3,3", "wait 2", "show"));   // (3,3) snaps to (2,3)
        Assert.Contains("TextContent \"PIG\"", game.Run("swipe 1,2 3,3", "wait 2", "show"));   // (3,3) snaps to (3,2)
    }

    [Fact]
    public void AWordThroughAnEmptyCellIsRefused()
    {
        GameSession game = AtLevel(9);
        string shown = game.Run("swipe 1,2 2,2 3,2 6,2", "wait 2", "show");   // (4,2) and (5,2) are empty
        Assert.Contains("TextContent \"PIG\"", shown);
        Assert.Contains("(6,2) R", shown);
    }

    [Fact]
    public void AWrongWordBreaksTheComboATooShortOneDoesNot()
    {
        GameSession game = AtLevel(9);
        game.Run("swipe 1,1 2,1 3,1 4,1 5,1", "wait 2", "swipe 2,1 3,1 4,1", "wait 1");   // SHEEP, IGN
        // IGN was a wrong word, so PIG right after it gets no Great.
        Assert.DoesNotContain("    Great", game.Run("swipe 1,1 2,1 3,1", "wait 1", "show"));   // PIG
        // CO is too short and is refused without breaking the combo, so COW counts as second in a
        // row after PIG.
        Assert.Contains("    Great", game.Run("wait 2", "swipe 2,3 2,2", "wait 1", "swipe 2,3 2,2 2,1", "wait 1", "show"));   // CO, COW
    }
}
