/*
 * Checks the start-up paths through GameSession: a fresh save goes from the logo to level 1's
 * board, and a save with passed levels lands on the home screen, where Play opens the next level
 * to play.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs 1 and 2 through the player's scene set-up and commands.</summary>
[Collection("engine")]
public class StartJobsTests
{
    [Fact]
    public void FreshStartShowsTheLogoThenLevelOnesBoard()
    {
        GameSession game = GameSession.Start();
        Assert.Contains("Logo", game.Show());

        string board = game.Run("wait 5", "show");
        Assert.Contains("screen PlayGroundScreen", board);
        Assert.Contains("\"LEVEL 1\"", board);
        Assert.Contains("(1,2) B", board);
        Assert.Contains("(4,2) R", board);
    }

    [Fact]
    public void ReturningPlayerSeesHomeAndPlayOpensTheTopLevel()
    {
        GameSession first = GameSession.Start();
        first.Run("wait 5");
        LevelDataMgr levels = Singleton<LevelDataMgr>.Instance;
        // Passing level 1, then level 2, in the first session's saves makes Play in the next
        // session open level 3.
        levels.PassCurrentLevel();
        levels.CurrentLevelID = 2;
        levels.PassCurrentLevel();

        // Reusing DataDir makes the new session load the saves written by the first.
        GameSession again = GameSession.Start(first.DataDir);
        string home = again.Run("wait 5", "show");
        Assert.Contains("screen HomeScreen", home);

        string play = again.Run("click btn_Play", "wait 3", "show");
        Assert.Contains("screen PlayGroundScreen", play);
        Assert.Contains("\"LEVEL 3\"", play);
    }
}
