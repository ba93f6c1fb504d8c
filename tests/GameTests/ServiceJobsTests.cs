/*
 * Tests interstitial ads, resuming from the background, analytics events and reminder
 * notifications. They observe static state: the RambleAdsManager timers, GTAService.Events and
 * LocalNotifyServices.Notifications, plus the log text that GameSession.Logged collects for a run
 * of commands. StartWithAdParams writes the remote config's ad parameters into a fresh save folder
 * before the game starts. SetAdParam changes one parameter in the same category while a session
 * runs. Shows asks for an interstitial and reports whether its callback ran.
 */
using System;
using System.IO;
using System.Linq;
using SelbeRix.Analytics.GTA;
using SelbeRix.App;
using SelbeRix.Common;
using SelbeRix.Notification;
using SelbeRix.Utils;
using Xunit;

/// <summary>
/// Jobs 16 to 18 (interstitials, back from the background, analytics) through the player's
/// commands, then the interstitial rules and the notification schedule they rest on.
/// </summary>
[Collection("engine")]
public class ServiceJobsTests
{
    /// <summary>The remote config's ad parameters as its last answer left them in the save folder.</summary>
    private static GameSession StartWithAdParams(string adParams)
    {
        // A GUID in the folder name gives each call its own save folder, so one test's saves never
        // reach another's.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The file is named after the config category, so the game loads these parameters as the
        // config's last answer.
        File.WriteAllText(Path.Combine(dir, AppService.CATEG_APPPARAMS + ".json"), adParams);
        // DateTime.MinValue puts the last interstitial far in the past, so a cool-down left over
        // from an earlier test cannot block the first ad.
        RambleAdsManager.lastShowIntersTime = DateTime.MinValue;
        return GameSession.Start(dir);
    }

    private static bool Shows(string adTag)
    {
        bool shown = false;
        // Any status sets shown, so false means the callback did not run before ShowInterstitial
        // returned.
        RambleAdsManager.ShowInterstitial(adTag, status => shown = true);
        return shown;
    }

    private static void SetAdParam(string key, int value)
    {
        // Stored as its decimal string, the same form the JSON in StartWithAdParams uses.
        DataStorage.SetString(AppService.CATEG_APPPARAMS, key, value.ToString(), true);
    }

    [Fact]
    public void PassingALevelAndComingBackShowInterstitialsPastTheFirstLevelAndTheCoolDown()
    {
        // All three interstitial triggers are on, ads start past level 1, and the cool-down is 600
        // seconds.
        GameSession game = StartWithAdParams("{\"focusPop\":\"1\",\"passLvPop\":\"1\",\"restartPop\":\"1\",\"firstPopAdLv\":\"1\",\"adCDInSec\":\"600\"}");
        game.Run("wait 5");
        // On the first level no interstitial shows when the app comes back to the foreground.
        Assert.DoesNotContain("ShowInterstitial", game.Logged("pause", "resume"));

        // These swipes solve level 1, the same moves as TeachJobsTests' Level1; Ok and Next Level
        // then pass the level.
        string passed = game.Logged("swipe 1,2 2,2 3,2 4,2", "wait 3", "swipe 1,5 1,4 1,3 1,2 1,1", "wait 3",
            "swipe 6,1 5,1 4,1 3,1 2,1", "wait 5", "click ButtonOk", "wait 1", "click ButtonNextLevel", "wait 3");
        Assert.Contains("ShowInterstitial onPassLv: closed", passed);
        // The pass ad has just started the 600-second cool-down, so the focus ad is refused.
        Assert.DoesNotContain("ShowInterstitial", game.Logged("pause", "resume"));

        RambleAdsManager.ClearAdCDNow();
        // Once ClearAdCDNow lifts the cool-down, the same pause and resume shows the focus ad.
        Assert.Contains("ShowInterstitial onAppFocus: closed", game.Logged("pause", "resume"));

        // A stuck board (as GameController or the debug panel reports it), restarted.
        RambleAdsManager.ClearAdCDNow();
        // The stuck message opens the no-solution dialog, and restarting from it shows the restart
        // ad.
        NotificationMgr.Instance.SendNotification("msg_game_got_stuck");
        Assert.Contains("ShowInterstitial onRestartLv: closed", game.Logged("wait 2", "click ButtonOk", "wait 1", "click ButtonRestart", "wait 2"));
    }

    [Fact]
    public void ResumingSoonKeepsTheBoardAndALongAbsenceRestartsAtLaunch()
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5", "swipe 1,2 2,2 3,2 4,2", "wait 3");

        string soon = game.Run("pause", "wait 1", "resume", "wait 1", "show");
        Assert.Contains("screen PlayGroundScreen", soon);
        // One second away keeps the board as it was: the found word's letter at (4,2) stays
        // cleared.
        Assert.DoesNotContain("(4,2) R", soon);

        // Four seconds away restarts through the launch screen, and five more seconds bring the
        // board back.
        Assert.Contains("GameLaunch", game.Run("pause", "wait 4", "resume", "wait 1", "show"));
        Assert.Contains("screen PlayGroundScreen", game.Run("wait 5", "show"));
    }

    [Fact]
    public void PlayingLevelOneSendsItsEventsWithTheirParameters()
    {
        // The event list is static and keeps events from earlier sessions, so it is cleared for
        // First and Where to find only this test's events.
        GTAService.Events.Clear();
        GameSession game = GameSession.Start();
        game.Run("wait 5", "swipe 1,2 2,2 3,2 4,2", "wait 3", "swipe 1,5 1,4 1,3 1,2 1,1", "wait 3",
            "swipe 6,1 5,1 4,1 3,1 2,1", "wait 5");

        TrackedEvent begin = GTAService.Events.First(e => e.Name == "level_begin");
        Assert.Equal("1", begin.Values[ParamKey.param1]);      // Designed
        Assert.Equal("0", begin.Values[ParamKey.param8]);      // the top level
        Assert.Equal("1", GTAService.Events.First(e => e.Name == "guide_finish").Values[ParamKey.param1]);
        Assert.Equal(new[] { "2", "3", "4", "5" }, GTAService.Events.Where(e => e.Name == "newbie_progress")
            .Select(e => e.Values[ParamKey.param1]).Take(4));  // enterLevel_1, then its three words
        TrackedEvent end = GTAService.Events.First(e => e.Name == "level_end");
        Assert.Equal("0", end.Values[ParamKey.param1]);        // Pass
        // Each item's use count is zero because level 1 was solved without hints, clues or
        // shuffles.
        Assert.Equal("hint,0;clueByCoin,0;clueByAds,0;shuffleByCoin,0;shuffleByAds,0;", end.Values[ParamKey.param4]);
        // param3 must parse as a float above 5.
        Assert.True(float.Parse(end.Values[ParamKey.param3]) > 5f);
        Assert.Contains(GTAService.Events, e => e.Name == "toplevel_totaltime");

        ItemDataMgr.Instance.AddItem(ItemType.hint, 2, ItemSourceType.FromGame);
        // AddItem adds item_got as the newest event, with the item type's number in param3 and the
        // amount in param4.
        TrackedEvent got = GTAService.Events.Last();
        Assert.Equal("item_got", got.Name);
        Assert.Equal(((int)ItemType.hint).ToString(), got.Values[ParamKey.param3]);
        Assert.Equal("2", got.Values[ParamKey.param4]);
    }

    [Fact]
    public void InterstitialNeedsItsRemoteFlagALevelPastFirstPopAdLvAndAdsOn()
    {
        GameSession.Start().Run("wait 5");
        RambleAdsManager.lastShowIntersTime = DateTime.MinValue;
        SetAdParam("passLvPop", 1);
        // Ads start only past level 2, so top level 2 is refused and top level 3 is allowed.
        SetAdParam("firstPopAdLv", 2);

        LevelDataMgr.Instance.TopLevelID = 2;
        Assert.False(Shows(AdTags.onPassLv.ToString()));
        LevelDataMgr.Instance.TopLevelID = 3;
        Assert.False(Shows(AdTags.onRestartLv.ToString()));   // restartPop unset
        Assert.False(Shows(AdTags.rewardForClue.ToString())); // not an interstitial tag

        // Even with the flag and the level allowing it, IsNoAds blocks the ad; clearing it lets
        // the same tag show.
        EventDataMgr.Instance.IsNoAds = true;
        Assert.False(Shows(AdTags.onPassLv.ToString()));
        EventDataMgr.Instance.IsNoAds = false;
        Assert.True(Shows(AdTags.onPassLv.ToString()));
    }

    [Fact]
    public void InterstitialWaitsOutTheCoolDownThatARewardedVideoAlsoStarts()
    {
        GameSession.Start().Run("wait 5");
        RambleAdsManager.lastShowIntersTime = DateTime.MinValue;
        SetAdParam("passLvPop", 1);
        // A 30-second cool-down, started by each shown ad.
        SetAdParam("adCDInSec", 30);

        Assert.True(Shows(AdTags.onPassLv.ToString()));
        Assert.False(Shows(AdTags.onPassLv.ToString()));
        // Right after a shown ad, about 29 to 30 seconds remain before the next one.
        Assert.InRange(RambleAdsManager.GetLeftNextAdTime(), 29f, 30f);

        RambleAdsManager.ClearAdCDNow();
        Assert.True(Shows(AdTags.onPassLv.ToString()));

        RambleAdsManager.ClearAdCDNow();
        // A rewarded video also starts the cool-down, so an interstitial right after it is
        // refused.
        RambleAdsManager.ShowRewardVideo(AdTags.rewardForClue.ToString(), null);
        Assert.False(Shows(AdTags.onPassLv.ToString()));
    }

    [Fact]
    public void TheFiveRemindersAreScheduledAt19OnDays1To17AndTheSettingsSwitchRestoresThem()
    {
        GameSession game = GameSession.Start();
        game.Run("wait 5");

        // Five reminders with ids 1 to 5 on days 1, 3, 6, 10 and 17; the first four repeat daily
        // and the last weekly.
        Assert.Equal(new[] { "1:1:EveryDay", "2:3:EveryDay", "3:6:EveryDay", "4:10:EveryDay", "5:17:Weekly" },
            LocalNotifyServices.Notifications.Select(n => n.Id + ":" + n.Days + ":" + n.RepeatMode));
        // Minute is padded to two digits, so a minute of 0 reads "00".
        Assert.All(LocalNotifyServices.Notifications, n => Assert.Equal("19:00", n.Hour + ":" + n.Minute.ToString("00")));
        Assert.All(LocalNotifyServices.Notifications, n => Assert.Equal("Your next puzzle is waiting", n.Description));

        game.Run("click btn_Setting", "wait 1", "click toggleNotify", "click toggleNotify");
        // Turning the switch off and on again schedules all five reminders again, in order.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, LocalNotifyServices.Notifications.Select(n => n.Id));
    }
}
