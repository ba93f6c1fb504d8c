/*
 * Keeps one RecordEventData in memory and mirrors it in storage: InitData loads it, or on a first
 * run writes a fresh one, and then applies the sound and music mute flags. Each property setter,
 * TriggerEvent, OnRecommendGift and ResetEventData serializes the whole record back at once, so a
 * change is stored even if the game stops right after. Members read the in-memory record, so
 * InitData should run before anything relies on saved values.
 */
using System;
using System.Collections.Generic;
using SelbeRix.Utils;

/// <summary>
/// Serialized as a whole to JSON under "event_data"/"data"; renaming fields breaks saves already
/// stored on a device.
/// </summary>
[Serializable]
public class RecordEventData
{
    public bool isNoAds;
    public bool isSfxOn = true;
    public bool isBgmOn = true;
    public bool isNotifyOn = true;
    public bool isFBConnect;
    public bool isFeedBackFinished;
    public bool isTopLevelNeedSynced;
    //是否弹过插页广告
    public bool isTriggerAds;
    public bool isTeachTriggerNoAds;
    public bool isTeachTriggeredForceClue;
    public bool isTeachTriggeredHintAndShuffle;
    public bool isTeachTriggeredLevelGridReward;
    /// <summary>
    /// Held as an int so it serializes; the Language property casts it to and from LanguageType.
    /// </summary>
    public int language;
    public int dailyRewardTimes;
    public int iapTryTimes;
    public int iapSuccessTimes;
    public int coinSpendCount;
    public int coinCountFromIap;
    public int useItemTimesWhenDiscount;
    //上次推荐礼包的日期 yyyy-MM-dd
    public string recommendGiftDay = "";
    //已触发的一次性事件
    public List<string> triggeredEvents = new List<string>();
}

/// <summary>
/// Settings, tutorial flags, counters and one-off events. Every setter writes the whole record to
/// storage right away.
/// </summary>
public class EventDataMgr : Singleton<EventDataMgr>
{
    /// <summary>
    /// Starts as a fresh record, so getters give defaults before InitData; nothing is stored until
    /// InitData or a setter runs.
    /// </summary>
    private RecordEventData _eventData = new RecordEventData();

    public void InitData()
    {
        // With EmptyJsonContent as the fallback, a missing save reads back equal to it and takes
        // the reset branch below.
        string strJson = DataStorage.GetString(RecordKey.RecordFile_Event, RecordKey.RecordKey_Object, GameConst.EmptyJsonContent);
        if (!strJson.Equals(GameConst.EmptyJsonContent))
        {
            _eventData = Utility.JsonToClass<RecordEventData>(strJson);
        }
        else
        {
            // First run: stores a default record so later loads find one.
            ResetEventData();
        }
        // Mute is the inverse of the on flags and is applied only here; setting IsSfxOn or IsBgmOn
        // later just saves the flag and does not change the audio.
        AudioUtils.SetSoundMute(!IsSfxOn, "game");
        AudioUtils.SetMusicMute(!IsBgmOn, "game");
    }

    public void ResetEventData()
    {
        // Wipes every field, including triggered events, counters and the no-ads flag, then saves.
        _eventData = new RecordEventData();
        _saveDataToRecord();
    }

    private void _saveDataToRecord()
    {
        string strJson = Utility.classToJson<RecordEventData>(_eventData);
        DataStorage.SetString(RecordKey.RecordFile_Event, RecordKey.RecordKey_Object, strJson, true);
    }

    #region 一次性事件
    public static bool IsEventTriggered(string key)
    {
        // A linear Contains over the list; keys are compared as exact strings.
        return Instance._eventData.triggeredEvents.Contains(key);
    }

    public static void TriggerEvent(string key)
    {
        // The check keeps the list free of duplicates and skips a needless save for a key already
        // recorded.
        if (!IsEventTriggered(key))
        {
            Instance._eventData.triggeredEvents.Add(key);
            Instance._saveDataToRecord();
        }
    }
    #endregion

    /// <summary>
    /// The package offer shows at most once a day, and only once the top level is past
    /// "firstRecommendGiftLevel".
    /// </summary>
    public bool CheckShouldRecommendGift()
    {
        // Strictly greater: with firstRecommendGiftLevel 10, top level 11 qualifies and 10 does
        // not. The day test stays true until OnRecommendGift stamps today, so it answers the same
        // all day.
        return Singleton<LevelDataMgr>.Instance.TopLevelID > DictGameConstMgr.GetValueByKey<int>("firstRecommendGiftLevel")
            && _eventData.recommendGiftDay != DateTime.Now.ToString("yyyy-MM-dd");
    }

    public void OnRecommendGift()
    {
        // Same local-date format as the check above, so the offer returns once the local calendar
        // day changes.
        _eventData.recommendGiftDay = DateTime.Now.ToString("yyyy-MM-dd");
        _saveDataToRecord();
    }

    #region 设置
    public bool IsNoAds
    {
        get { return _eventData.isNoAds; }
        // Saves on every set, even when the value is unchanged.
        set { _eventData.isNoAds = value; _saveDataToRecord(); }
    }

    public bool IsSfxOn
    {
        get { return _eventData.isSfxOn; }
        set { _eventData.isSfxOn = value; _saveDataToRecord(); }
    }

    public bool IsBgmOn
    {
        get { return _eventData.isBgmOn; }
        set { _eventData.isBgmOn = value; _saveDataToRecord(); }
    }

    public bool IsNotifyOn
    {
        get { return _eventData.isNotifyOn; }
        set { _eventData.isNotifyOn = value; _saveDataToRecord(); }
    }

    public bool IsFBConnect
    {
        get { return _eventData.isFBConnect; }
        set { _eventData.isFBConnect = value; _saveDataToRecord(); }
    }

    public bool IsFeedBackFinished
    {
        get { return _eventData.isFeedBackFinished; }
        set { _eventData.isFeedBackFinished = value; _saveDataToRecord(); }
    }

    public bool IsTopLevelNeedSynced
    {
        get { return _eventData.isTopLevelNeedSynced; }
        set { _eventData.isTopLevelNeedSynced = value; _saveDataToRecord(); }
    }

    public LanguageType Language
    {
        get { return (LanguageType)_eventData.language; }
        set { _eventData.language = (int)value; _saveDataToRecord(); }
    }
    #endregion

    #region 教学
    public bool IsTriggerAds
    {
        get { return _eventData.isTriggerAds; }
        set { _eventData.isTriggerAds = value; _saveDataToRecord(); }
    }

    public bool IsTeachTriggerNoAds
    {
        get { return _eventData.isTeachTriggerNoAds; }
        set { _eventData.isTeachTriggerNoAds = value; _saveDataToRecord(); }
    }

    public bool IsTeachTriggeredForceClue
    {
        get { return _eventData.isTeachTriggeredForceClue; }
        set { _eventData.isTeachTriggeredForceClue = value; _saveDataToRecord(); }
    }

    public bool IsTeachTriggeredHintAndShuffle
    {
        get { return _eventData.isTeachTriggeredHintAndShuffle; }
        set { _eventData.isTeachTriggeredHintAndShuffle = value; _saveDataToRecord(); }
    }

    public bool IsTeachTriggeredLevelGridReward
    {
        get { return _eventData.isTeachTriggeredLevelGridReward; }
        set { _eventData.isTeachTriggeredLevelGridReward = value; _saveDataToRecord(); }
    }
    #endregion

    #region 计数
    public int DailyRewardTimes
    {
        get { return _eventData.dailyRewardTimes; }
        // An increment such as DailyRewardTimes++ reads, adds one and does a single save of the
        // whole record.
        set { _eventData.dailyRewardTimes = value; _saveDataToRecord(); }
    }

    public int IapTryTimes
    {
        get { return _eventData.iapTryTimes; }
        set { _eventData.iapTryTimes = value; _saveDataToRecord(); }
    }

    public int IapSuccessTimes
    {
        get { return _eventData.iapSuccessTimes; }
        set { _eventData.iapSuccessTimes = value; _saveDataToRecord(); }
    }

    public int CoinSpendCount
    {
        get { return _eventData.coinSpendCount; }
        set { _eventData.coinSpendCount = value; _saveDataToRecord(); }
    }

    public int CoinCountFromIap
    {
        get { return _eventData.coinCountFromIap; }
        set { _eventData.coinCountFromIap = value; _saveDataToRecord(); }
    }

    /// <summary>
    /// Counts the same way as the counters above; nothing here resets it apart from ResetEventData.
    /// </summary>
    public int UseItemTimesWhenDiscount
    {
        get { return _eventData.useItemTimesWhenDiscount; }
        set { _eventData.useItemTimesWhenDiscount = value; _saveDataToRecord(); }
    }
    #endregion
}
