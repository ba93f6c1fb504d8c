using System;
using System.Collections.Generic;
using UnityEngine;
using SelbeRix.Utils;

/// <summary>
/// Serialized as a whole to JSON under "item_extra_word"/"data".
/// </summary>
[Serializable]
public class RecordExtraWordData
{
    //找到wordList时的关卡
    public int levelId;
    //该关卡已找到的额外单词
    public List<string> wordList = new List<string>();
    //累计找到的额外单词数
    public int collectCountTotal;
    //本轮奖励已收集的单词数
    public int rewardWordCount;
}

/// <summary>
/// Bonus words: each counts once on the level where it is found, and every
/// "extraWordCountForReward" of them fill the bar for an "extraWordRewardCoin" coin reward.
/// </summary>
public class ExtraWordMgr : Singleton<ExtraWordMgr>
{
    private RecordExtraWordData _extraWordData = new RecordExtraWordData();

    /// <summary>
    /// Set by LevelDataMgr on every level load: true on level 1 and on replayed levels.
    /// </summary>
    public bool IsExtraWordBlock { get; set; }

    public int CollectCountTotal
    {
        get { return _extraWordData.collectCountTotal; }
    }

    public void InitData()
    {
        string strJson = DataStorage.GetString(RecordKey.RecordFile_ExtraWord, RecordKey.RecordKey_Object, GameConst.EmptyJsonContent);
        if (!strJson.Equals(GameConst.EmptyJsonContent))
        {
            _extraWordData = Utility.JsonToClass<RecordExtraWordData>(strJson);
        }
        else
        {
            _extraWordData = new RecordExtraWordData();
            _saveDataToRecord();
        }
    }

    private void _saveDataToRecord()
    {
        string strJson = Utility.classToJson<RecordExtraWordData>(_extraWordData);
        DataStorage.SetString(RecordKey.RecordFile_ExtraWord, RecordKey.RecordKey_Object, strJson, true);
    }

    /// <summary>
    /// True when the word was not yet found on the current level.
    /// </summary>
    public bool CheckNewExtraWord(string word)
    {
        return _extraWordData.levelId != Singleton<LevelDataMgr>.Instance.CurrentLevelID
            || !_extraWordData.wordList.Contains(word);
    }

    /// <summary>
    /// False when bonus words are blocked or the word is already known. The first bonus word ever
    /// also sends the tip message.
    /// </summary>
    public bool AddNewExtraWord(string word)
    {
        if (IsExtraWordBlock || !CheckNewExtraWord(word))
        {
            return false;
        }

        int levelId = Singleton<LevelDataMgr>.Instance.CurrentLevelID;
        if (_extraWordData.levelId != levelId)
        {
            _extraWordData.levelId = levelId;
            _extraWordData.wordList.Clear();
        }
        _extraWordData.wordList.Add(word);
        _extraWordData.collectCountTotal++;
        _extraWordData.rewardWordCount++;
        _saveDataToRecord();
        Singleton<GTADataMgr>.Instance.ExtraWordCount++;

        if (_extraWordData.collectCountTotal == 1)
        {
            NotificationMgr.Instance.SendNotification(GameEventType.Msg_Teach_FirstExtraWord, word);
        }
        NotificationMgr.Instance.SendNotification(GameEventType.Msg_OnCollectExtraWord, word);
        return true;
    }

    /// <summary>
    /// Progress of the current round, from 0 to 1.
    /// </summary>
    public float getRewardProgressPercentage()
    {
        return Mathf.Clamp01(1f * _extraWordData.rewardWordCount / DictGameConstMgr.GetValueByKey<int>("extraWordCountForReward"));
    }

    /// <summary>
    /// True when the bar is full and the reward can be collected.
    /// </summary>
    public bool CheckWordRewardFull()
    {
        return _extraWordData.rewardWordCount >= DictGameConstMgr.GetValueByKey<int>("extraWordCountForReward");
    }

    public int GetCoinRewardCount()
    {
        return DictGameConstMgr.GetValueByKey<int>("extraWordRewardCoin");
    }

    /// <summary>
    /// Pays the coins and starts the next round; words found past a full bar count toward it.
    /// </summary>
    public void CollectExtraWordReward()
    {
        if (!CheckWordRewardFull())
        {
            return;
        }

        _extraWordData.rewardWordCount -= DictGameConstMgr.GetValueByKey<int>("extraWordCountForReward");
        _saveDataToRecord();
        Singleton<ItemDataMgr>.Instance.AddItem(ItemType.coin, GetCoinRewardCount(), ItemSourceType.FromExtraWordReward);
        NotificationMgr.Instance.SendNotification(GameEventType.Msg_OnGetExtraWordReward);
    }
}
