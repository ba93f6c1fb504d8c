// Stand-in for the ads SDK (SelbeRix.Ads over Heyzap mediation): every ad tag is available, an
// interstitial closes at once and a rewarded video completes at once. Each call is logged.
using System;
using SelbeRix.Utils;

namespace SelbeRix.Ads
{
    public enum InterstitialStatus
    {
        Closed,
    }

    public enum RewardVideoStatus
    {
        Success,
        Skipped,
    }

    public interface IAdDelegate
    {
        string[] InterstitialTags { get; }
        string[] RewardVideoTags { get; }
    }

    public class AdClientHeyzap
    {
    }

    public static class AdsService
    {
        public static void Init(AdClientHeyzap client, IAdDelegate adDelegate)
        {
            Debugger.LogD("ads", "Init: " + string.Join(",", adDelegate.InterstitialTags) + " / " + string.Join(",", adDelegate.RewardVideoTags));
        }

        public static bool IsInterstitialAvailable(string adTag)
        {
            Debugger.LogD("ads", "IsInterstitialAvailable " + adTag);
            return true;
        }

        public static void ShowInterstitial(string adTag, Action<InterstitialStatus> callback)
        {
            Debugger.LogD("ads", "ShowInterstitial " + adTag + ": closed");
            if (callback != null)
            {
                callback(InterstitialStatus.Closed);
            }
        }

        public static bool IsRewardVideoAwailable(string adTag)
        {
            Debugger.LogD("ads", "IsRewardVideoAwailable " + adTag);
            return true;
        }

        public static void ShowRewardVideo(string adTag, Action<RewardVideoStatus> callback)
        {
            Debugger.LogD("ads", "ShowRewardVideo " + adTag + ": completed");
            if (callback != null)
            {
                callback(RewardVideoStatus.Success);
            }
        }
    }
}

namespace Heyzap
{
    public static class HeyzapAds
    {
        /// <summary>
        /// Only logs in this stub, whereas the Heyzap SDK opens its mediation test suite screen.
        /// </summary>
        public static void ShowMediationTestSuite()
        {
            Debugger.LogD("ads", "HeyzapAds.ShowMediationTestSuite");
        }
    }
}
