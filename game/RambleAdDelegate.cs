/*
 * Supplies the ad tag lists as the names of the AdTags and RewardVideoTags enums, building a new
 * array on each read.
 */
using System;
using SelbeRix.Analytics;
using SelbeRix.Analytics.GTA;
using SelbeRix.Ads;
using UnityEngine;

public class RambleAdDelegate:IAdDelegate
{
    public string[] InterstitialTags
    {
        get
        {
            return Enum.GetNames(typeof(AdTags));
        }
    }
    public string[] RewardVideoTags
    {
        get
        {
            return Enum.GetNames(typeof(RewardVideoTags));
        }
    }
}
