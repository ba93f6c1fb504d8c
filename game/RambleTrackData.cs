/*
 * Reports tracking values by reading them live from the level, view, item and Facebook managers
 * each time a property is read.
 */
using SelbeRix.Common;
using UnityEngine;
using SelbeRix.Facebook;

public class RambleTrackData : IGameTrackData
{

    public int CurLevel
    {
        get
        {
            return LevelDataMgr.Instance.CurrentLevelID;
        }
    }
    public int MaxLevel
    {
        get
        {
            return LevelDataMgr.Instance.TopLevelID;
        }
    }
    public string FacebookId
    {
        get
        {
            return FacebookService.GetUserId();
        }
    }

    public string CurrentScreen
    {
        get { return GameViewMgr.Instance.CurrentScreenName; }
    }
    public string PreviousScreen
    {
        get { return GameViewMgr.Instance.PreviousScreenName; }
    }

    public string ViewFrom
    {
        // Throws if CurrentActiveView returns null.
        get { return GameViewMgr.Instance.CurrentActiveView().name; }
    }
    public string ItemInfo
    {
        get
        {
            // Produces text such as "coin,120;hint,3;clue,0;shuffle,2".
            return string.Format("coin,{0};hint,{1};clue,{2};shuffle,{3}", ItemDataMgr.Instance.Coin, ItemDataMgr.Instance.Hint, ItemDataMgr.Instance.Clue, ItemDataMgr.Instance.Shuffle);
        }
    }

    public string TokenCoinInfo
    {
        get
        {
            return string.Format("coin:{0}", ItemDataMgr.Instance.Coin);
        }
    }
}
