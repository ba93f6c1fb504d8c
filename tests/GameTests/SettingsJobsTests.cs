/*
 * Tests the settings switches, the feedback and cheat dialogs, Facebook connect and the top-level
 * sync, checking singleton managers, audio sources, the log and files in the save folder.
 * WriteCloudTopLevel writes fb_cloud.json with the given top level as a string under
 * FacebookService.LocalUserId. The connect test writes it before its session starts, so connecting
 * reads it. The sync theory writes it into a running session's DataDir, then logs in and calls the
 * sync directly. Coins reads the live coin balance for before-and-after checks.
 */
using System;
using System.IO;
using System.Linq;
using SelbeRix.Facebook;
using SelbeRix.Notification;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 13 to 15 (settings and the cheat dialog, Facebook connect, local notifications) through the
/// player's commands, then the direction of the progress sync they rest on.
/// </summary>
[Collection("engine")]
public class SettingsJobsTests
{
    private static void WriteCloudTopLevel(string dataDir, int topLevel)
    {
        // The folder is created here because the connect test writes the file before any session
        // has made its save folder.
        Directory.CreateDirectory(dataDir);
        // For a top level of 9 the user's entry holds "topLevel":"9" as a string, the same form
        // the sync theory looks for when it reads the file back.
        File.WriteAllText(Path.Combine(dataDir, "fb_cloud.json"),
            "{\"response\":{\"" + FacebookService.LocalUserId + "\":{\"topLevel\":\"" + topLevel + "\"}}}");
    }

    private static int Coins
    {
        get { return Singleton<ItemDataMgr>.Instance.Coin; }
    }

    [Fact]
    public void SoundMusicAndNotificationSwitchesAreKeptAcrossARestartAndApplied()
    {
        GameSession first = GameSession.Start();
        // Each click turns one switch off, and turning notifications off empties the scheduled
        // list at once.
        first.Run("wait 5", "click btn_Setting", "wait 1", "click toggleSound", "click toggleMusic", "click toggleNotify");
        Assert.Empty(LocalNotifyServices.Notifications);

        // A new session over the same DataDir must load all three switches as off, mute every
        // AudioSource and schedule no reminders.
        GameSession again = GameSession.Start(first.DataDir);
        again.Run("wait 5");
        AudioSource[] sources = UnityEngine.Object.FindObjectsOfType<AudioSource>();
        Assert.NotEmpty(sources);
        Assert.All(sources, source => Assert.True(source.mute));
        Assert.Empty(LocalNotifyServices.Notifications);
        string settings = again.Run("click btn_Setting", "wait 1", "show");
        Assert.Contains("toggleSound [off]", settings);
        Assert.Contains("toggleMusic [off]", settings);
        Assert.Contains("toggleNotify [off]", settings);
    }

    [Fact]
    public void FeedbackPaysItsRewardOnceThenRateUsSupportAndHomeAnswer()
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5");
        int coins = Coins;

        string end = game.Run("click btn_Setting", "wait 1", "click btnFeedBack", "wait 1", "click btnStart", "wait 0.5",
            "click Option1", "wait 1", "click Option2", "wait 1", "click Option3", "wait 3", "show");
        Assert.Contains("Reward \"+50\"", end);
        // Finishing the three questions pays 50 coins at once.
        Assert.Equal(coins + 50, Coins);
        // The answers are logged as the feedback event's first parameter.
        Assert.Contains("[gta] feedback {event_string_1=1,2,3, event_string_2=0}", game.Logged("click btnLaterEnd", "wait 1"));

        string settings = game.Run("click btn_Setting", "wait 1", "show");
        Assert.Contains("btnRateUs", settings);
        // Once the feedback is done, settings offer Rate Us in place of feedback.
        Assert.DoesNotContain("btnFeedBack", settings);
        Assert.Contains("[support] ShowSupport", game.Logged("click btnSupport"));
        Assert.Contains("[rate] RateApp", game.Logged("click btnRateUs", "wait 1"));
        // Support and Rate Us pay nothing more, so the balance stays at the feedback reward.
        Assert.Equal(coins + 50, Coins);

        Assert.Contains("screen HomeScreen", game.Run("click btn_Setting", "wait 1", "click btnHome", "wait 3", "show"));
    }

    [Fact]
    public void CheatDialogCommandsActAndCloseIt()
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5", "click btn_Setting", "wait 1");
        int coins = Coins;

        Assert.Contains("dialog CheatDialog", game.Run("click btnCheat", "wait 1.5", "show"));
        // addcoin adds the typed value to the coins and closes the dialog.
        string closed = game.Run("type InputCommand addcoin", "type InputValue 250", "click btnOk", "wait 0.5", "show");
        Assert.DoesNotContain("CheatDialog", closed);
        Assert.Equal(coins + 250, Coins);

        game.Run("click btnCheat", "wait 1.5", "type InputCommand quickstuck", "click btnOk", "wait 0.5");
        Assert.True(Singleton<LevelDataMgr>.Instance.CheatIsQuickStuck);

        game.Run("click btnCheat", "wait 1.5");
        Assert.Contains("HeyzapAds.ShowMediationTestSuite", game.Logged("type InputCommand hzadtest", "click btnOk", "wait 0.5"));

        game.Run("click btnCheat", "wait 1.5");
        // An unknown command is logged as unavailable and the dialog stays open.
        Assert.Contains("UnAvailable Command", game.Logged("type InputCommand nosuchcommand", "click btnOk"));
        Assert.Contains("dialog CheatDialog", game.Show());

        // The back key closes the cheat dialog and the settings, not the stuck dialog that the debug panel opens.
        string stuck = game.Run("key escape", "wait 0.5", "key escape", "wait 0.5", "click btnQuickStuck", "wait 1", "key escape", "wait 0.5", "show");
        Assert.DoesNotContain("CheatDialog", stuck);
        Assert.DoesNotContain("SettingDialog", stuck);
        Assert.Contains("dialog NoSolutionDialog\n", stuck);
        Assert.Contains("TextTips \"<color=red>HORSE </color><color=red>TIGER </color><color=red>BEAR </color>\"", stuck);
    }

    [Fact]
    public void FacebookConnectPaysTheGiftHidesTheButtonsAndInvitesAnswer()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        // Level 9 in the cloud file before the game starts lets the connect step bring it down.
        WriteCloudTopLevel(dir, 9);
        GameSession game = GameSession.Start(dir);
        game.Run("wait 5");
        int coins = Coins;

        string connected = game.Run("click btn_Setting", "wait 1", "click btnConnectFb", "wait 1", "show");
        Assert.Contains("dialog FaceBookConnectedDialog", connected);
        Assert.Contains("GiftNum \"100\"", connected);
        Assert.Contains("FaceBookConnected \"CONNECTED\"", connected);
        Assert.DoesNotContain("btnConnectFb", connected);
        // Connecting pays 100 coins, takes the cloud's top level and marks the player as
        // connected.
        Assert.Equal(coins + 100, Coins);
        Assert.Equal(9, Singleton<LevelDataMgr>.Instance.TopLevelID);
        Assert.True(Singleton<EventDataMgr>.Instance.IsFBConnect);

        Assert.DoesNotContain("FaceBookConnectedDialog", game.Run("click btnClaim", "wait 3", "show"));
        // The invite is logged as sent, with empty title and message.
        Assert.Contains("InviteFriends \"\" \"\" to : sent", game.Logged("click btnInviteFriends"));
        // Once connected, the home screen no longer offers the Facebook button.
        Assert.DoesNotContain("btn_FaceBook", game.Run("click btnHome", "wait 3", "show"));
    }

    [Theory]
    [InlineData(1, 9, 9)] // the cloud's higher top level comes down
    [InlineData(5, 3, 5)] // a higher local one goes up
    public void TheSyncKeepsTheHigherTopLevelOnBothSides(int local, int cloud, int both)
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5");
        Singleton<LevelDataMgr>.Instance.TopLevelID = local;
        WriteCloudTopLevel(game.DataDir, cloud);

        // The sync is called directly after logging in, with no settings dialog involved.
        FacebookService.LogIn(null);
        GameApp.Instance.syncDataMgr.CompareAndSyncData();

        Assert.Equal(both, Singleton<LevelDataMgr>.Instance.TopLevelID);
        // The cloud file is written back with the higher level, so both sides end equal.
        Assert.Contains("\"topLevel\":\"" + both + "\"", File.ReadAllText(Path.Combine(game.DataDir, "fb_cloud.json")));
    }
}
