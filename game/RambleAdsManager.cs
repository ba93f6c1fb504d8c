/*
 * Wraps AdsService with the app's ad rules. Interstitials show only for three tags, each enabled
 * by a stored app parameter, and only past a minimum unlocked level and outside a shared cooldown.
 * The cooldown is measured from lastShowIntersTime, which both interstitials and reward videos
 * reset. Close events are rebroadcast through NotificationMgr.
 */
using SelbeRix.Ads;
using SelbeRix.App;
using System;
using UnityEngine;
using Debugger = SelbeRix.Utils.Debugger;
public static class RambleAdsManager
{
    /// <summary>
    /// Starts at DateTime.MinValue, so the first cooldown check passes.
    /// </summary>
    public static DateTime lastShowIntersTime = DateTime.MinValue;
    public static bool IsInterstitialAvailable(string adTag)
    {
        return AdsService.IsInterstitialAvailable(adTag);
    }

    public static void ShowInterstitial(string adTag, Action<InterstitialStatus> callback = null)
    {
        if (Singleton<EventDataMgr>.Instance.IsNoAds)
        {
            return;
        }

        if (adTag != AdTags.onAppFocus.ToString() 
            && adTag != AdTags.onPassLv.ToString()
            && adTag != AdTags.onRestartLv.ToString())
        {
            return;
        }
        
        // Each tag needs its own stored value above zero; a missing parameter reads as 0 and
        // blocks that tag.
        if (adTag == AdTags.onAppFocus.ToString() && SelbeRix.Utils.DataStorage.GetInt(AppService.CATEG_APPPARAMS, "focusPop", 0) <= 0)
        {
            return;
        }

        if (adTag == AdTags.onPassLv.ToString() && SelbeRix.Utils.DataStorage.GetInt(AppService.CATEG_APPPARAMS, "passLvPop", 0) <= 0)
        {
            return;
        }

        if (adTag == AdTags.onRestartLv.ToString() && SelbeRix.Utils.DataStorage.GetInt(AppService.CATEG_APPPARAMS, "restartPop", 0) <= 0)
        {
            return;
        }

        // Ads start only once the top level exceeds firstPopAdLv: with a value of 5, top level 5
        // is blocked and 6 is allowed.
        if (SelbeRix.Utils.DataStorage.GetInt(AppService.CATEG_APPPARAMS, "firstPopAdLv", 0) >= Singleton<LevelDataMgr>.Instance.TopLevelID)
        {
            return;
        }
        
        int cdInSec = SelbeRix.Utils.DataStorage.GetInt(AppService.CATEG_APPPARAMS, "adCDInSec", 0);
        if ((DateTime.Now - lastShowIntersTime).TotalSeconds >= cdInSec && IsInterstitialAvailable(adTag))
        {
            // The time is set before the ad shows, so the cooldown counts from the show request,
            // not from closing.
            lastShowIntersTime = DateTime.Now;

            AdsService.ShowInterstitial(adTag, (InterstitialStatus status) =>
            {
                if (status == InterstitialStatus.Closed)
                {
                    NotificationMgr.Instance.SendNotification("msg_interstitial_ads_close", null, string.Empty);
                }

                if (callback != null)
                {
                    callback(status);
                }
            }
            );
        }
    }

    public static bool IsRewardVideoAvailable(string adTag)
    {
        return AdsService.IsRewardVideoAwailable(adTag);
    }

    public static void ShowRewardVideo(string adTag, Action<RewardVideoStatus> callback)
    {
        // Showing a reward video also restarts the interstitial cooldown.
        lastShowIntersTime = DateTime.Now;
        AdsService.ShowRewardVideo(adTag, (RewardVideoStatus obj) => 
        {
            if (callback != null)
            {
                if (obj == RewardVideoStatus.Skipped)
                {
                    NotificationMgr.Instance.SendNotification("msg_reward_ads_close", null, string.Empty);
                }
                callback(obj);
            }
        });

    }

    /// <summary>
    /// Seconds left in the cooldown; zero or less means an interstitial may show. A 30-second
    /// cooldown with 40 seconds passed gives -10.
    /// </summary>
    public static float GetLeftNextAdTime()
    {
        int cdInSec = SelbeRix.Utils.DataStorage.GetInt(AppService.CATEG_APPPARAMS, "adCDInSec", 0);
        return (float)(cdInSec - (DateTime.Now - lastShowIntersTime).TotalSeconds);
    }

    public static bool CanShowAdsNow()
    {
        return GetLeftNextAdTime() <= 0;
    }

    public static void ClearAdCDNow()
    {
        int cd = SelbeRix.Utils.DataStorage.GetInt(AppService.CATEG_APPPARAMS, "adCDInSec", 0);
        // Moves the last show time back by exactly the cooldown, so GetLeftNextAdTime is at most
        // zero straight away.
        lastShowIntersTime = DateTime.Now - TimeSpan.FromSeconds(cd);
    }
}
