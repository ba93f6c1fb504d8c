/*
 * Collects per-level gameplay counters and sends analytics events through
 * GameApp.Instance.gtaService.LogEvent, each as an event ID plus a ParamKey-to-string dictionary.
 * OnLevelLoad zeroes the counters and starts timing. TimeTick then adds elapsed time while the
 * level is marked started. OnLevelEnd stops timing and reports the duration, the item-usage
 * counters and the word/combo counters. The other event methods keep no level state; they send a
 * snapshot that usually includes the current coin balance and the system language. Each LogEvent
 * call sits in a try/catch that logs the exception, so an analytics failure never reaches the
 * gameplay caller.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using SelbeRix.Analytics;
using SelbeRix.Common;
using SelbeRix.Utils;
using UnityEngine;

public class GTADataMgr : Singleton<GTADataMgr>
{
    /// <summary>
    /// These strings are the event names sent to LogEvent, so changing one changes the event name
    /// recorded by the analytics service.
    /// </summary>
    public const string EventID_LevelBegin = "level_begin";
    public const string EventID_LevelEnd = "level_end";
    public const string EventID_UseItem = "item_use";
    public const string EventID_GotItem = "item_got";
    public const string EventID_FinishTeach = "guide_finish";
    public const string EventID_TopLevelTotalTime = "toplevel_totaltime";
    public const string EventID_NewbieProgress = "newbie_progress";
    
    
    /// <summary>
    /// Seconds added by TimeTick since the last OnLevelLoad; OnLevelEnd reads it but does not clear
    /// it.
    /// </summary>
    private float _levelDurationTime;
    /// <summary>
    /// Gate for TimeTick: set by OnLevelLoad and cleared by OnLevelEnd, so time spent outside a
    /// level is not counted.
    /// </summary>
    private bool _isLevelStart;

    /// <summary>
    /// Item counters are raised only by OnUseItem and are reported as one string by
    /// _getUsedItemInfo.
    /// </summary>
    private int _hintCount;
    private int _clueCountByCoin;
    private int _clueCountByAds;
    private int _shuffleCountByCoin;
    private int _shuffleCountByAds;
    /// <summary>
    /// These counters have public setters, so gameplay code outside this class increments them;
    /// OnLevelEnd reports them.
    /// </summary>
    private int _gameStuckCount;
    private int _extraWordCount;
    private int _cellRewardCount;
    private int _comboCount;
    private int _comboMaxLength;

    public int GameStuckCount
    {
        get { return _gameStuckCount; }
        set { _gameStuckCount = value; }
    }

    public int ExtraWordCount
    {
        get { return _extraWordCount; }
        set { _extraWordCount = value; }
    }

    public int CellRewardCount
    {
        get { return _cellRewardCount; }
        set { _cellRewardCount = value; }
    }

    public int ComboCount
    {
        get { return _comboCount; }
        set { _comboCount = value; }
    }

    public int ComboMaxLength
    {
        get { return _comboMaxLength; }
        set { _comboMaxLength = value; }
    }

    /// <summary>
    /// 关卡加载完毕
    /// </summary>
    /// <param name="loadResultType"></param>
    public void OnLevelLoad(LoadLevelResultType loadResultType)
    {
        // The reset has to come before any counting in the new level, otherwise the previous
        // level's totals would be carried into the next level_end event.
        _levelDurationTime = 0;
        _isLevelStart = true;

        _hintCount = 0;
        _clueCountByCoin = 0;
        _clueCountByAds = 0;
        _shuffleCountByCoin = 0;
        _shuffleCountByAds = 0;
        _gameStuckCount = 0;
        _extraWordCount = 0;
        _cellRewardCount = 0;
        _comboCount = 0;
        _comboMaxLength = 0;

        // In the code, param8 is "0" when IsTopLevel() returns true and "1" otherwise.
        var paraDic = new Dictionary<ParamKey, string>();
        paraDic.Add(ParamKey.param1, ((int) loadResultType).ToString()); //关卡加载结果
        paraDic.Add(ParamKey.param2, ItemDataMgr.Instance.Coin.ToString()); //当前金币数
        paraDic.Add(ParamKey.param7, EventDataMgr.Instance.Language.ToString()); //系统语言
        paraDic.Add(ParamKey.param8, LevelDataMgr.Instance.IsTopLevel() ? "0" : "1"); //关卡分类 普通0 top关1

        try
        {
            GameApp.Instance.gtaService.LogEvent(EventID_LevelBegin, paraDic);
        }
        catch (Exception e)
        {
            Debugger.LogDError(e.ToString());
        }
    }

    /// <summary>
    /// 关卡结束
    /// </summary>
    /// <param name="endType"></param>
    public void OnLevelEnd(EndLevelType endType)
    {
        // Only timing stops here; the counters keep their values until the next OnLevelLoad, so
        // the public properties still show the finished level's numbers.
        _isLevelStart = false;

        var paraDic = new Dictionary<ParamKey, string>();
        paraDic.Add(ParamKey.param1, ((int) endType).ToString()); //结束关卡原因
        paraDic.Add(ParamKey.param2, ItemDataMgr.Instance.Coin.ToString()); //当前金币数
        paraDic.Add(ParamKey.param3, _levelDurationTime.ToString()); //关卡用时
        // Both helpers return "name,value;" pairs, e.g.
        // "hint,2;clueByCoin,1;clueByAds,0;shuffleByCoin,0;shuffleByAds,3;".
        paraDic.Add(ParamKey.param4, _getUsedItemInfo()); //使用道具情况
        paraDic.Add(ParamKey.param5, _gameStuckCount.ToString());   //卡盘次数
        paraDic.Add(ParamKey.param6, _getExtrWordAndCellRewardAndComboInfo());    //额外单词和星级奖励单词个数
        paraDic.Add(ParamKey.param7, EventDataMgr.Instance.Language.ToString()); //系统语言
        paraDic.Add(ParamKey.param8, LevelDataMgr.Instance.IsTopLevel() ? "0" : "1"); //关卡分类 普通0 top关1

        try
        {
            GameApp.Instance.gtaService.LogEvent(EventID_LevelEnd, paraDic);
        }
        catch (Exception e)
        {
            Debugger.LogDError(e.ToString());
        }
    }

    /// <summary>
    /// 使用道具情况
    /// </summary>
    /// <param name="itemType">道具类型</param>
    /// <param name="count">数量</param>
    /// <param name="sourceType">道具来源</param>
    /// <param name="isGameStuck">是否有卡盘引起的消耗 </param>
    public void OnUseItem(ItemType itemType, int count, ItemSourceType sourceType, bool isGameStuck = false)
    {
        // Becomes true if the matching discount card has not yet expired when the item is used; it
        // is sent as param6.
        bool isUsedWithDiscount = false;//是否打折消耗
        
        switch (itemType)
        {
            case ItemType.hint:
                // Hints are counted whatever their source. Shuffles and clues are split by source,
                // and a source other than reward video or coin spending adds to neither counter.
                _hintCount++;
                if (ItemDataMgr.Instance.IsDiscountAvailableForHint())
                {
                    // The global discount tally grows by count, while the per-level counters grow
                    // by one per call.
                    EventDataMgr.Instance.UseItemTimesWhenDiscount += count;
                    isUsedWithDiscount = true;
                }
                break;
            case ItemType.shuffle:
                if (sourceType == ItemSourceType.FromRewardVideo)
                {
                    _shuffleCountByAds++;
                }
                else if (sourceType == ItemSourceType.FromSpendingCoin)
                {
                    _shuffleCountByCoin++;
                }
                else
                {
                    Debug.Log("out of mind");
                }

                if (ItemDataMgr.Instance.IsDiscountAvailableForShuffle())
                {
                    EventDataMgr.Instance.UseItemTimesWhenDiscount += count;
                    isUsedWithDiscount = true;
                }
                break;
            case ItemType.clue:
                if (sourceType == ItemSourceType.FromRewardVideo)
                {
                    _clueCountByAds++;
                }
                else if (sourceType == ItemSourceType.FromSpendingCoin)
                {
                    _clueCountByCoin++;
                }
                else
                {
                }

                if (ItemDataMgr.Instance.IsDiscountAvailableForClue())
                {
                    EventDataMgr.Instance.UseItemTimesWhenDiscount += count;
                    isUsedWithDiscount = true;
                }
                break;
        }

        // This event carries no param4, so the amount used is not reported; only OnGotItem sends a
        // count.
        var paraDic = new Dictionary<ParamKey, string>();
        paraDic.Add(ParamKey.param1, ((int) sourceType).ToString()); //道具来源
        paraDic.Add(ParamKey.param2, ItemDataMgr.Instance.Coin.ToString()); //当前金币数
        paraDic.Add(ParamKey.param3, ((int) itemType).ToString()); //道具类型
        paraDic.Add(ParamKey.param5, isGameStuck ? "1" : "0");  //是否产生卡盘消耗
        paraDic.Add(ParamKey.param6, isUsedWithDiscount ? "1" : "0");  //是否当前消耗使用了折扣 
        paraDic.Add(ParamKey.param7, EventDataMgr.Instance.Language.ToString()); //系统语言
        paraDic.Add(ParamKey.param8, LevelDataMgr.Instance.IsTopLevel() ? "0" : "1"); //关卡分类 普通0 top关1

        try
        {
            GameApp.Instance.gtaService.LogEvent(EventID_UseItem, paraDic);
        }
        catch (Exception e)
        {
            Debugger.LogDError(e.ToString());
        }
    }

    /// <summary>
    /// 获得道具
    /// </summary>
    /// <param name="itemType"></param>
    /// <param name="count"></param>
    /// <param name="sourceType"></param>
    public void OnGotItem(ItemType itemType, int count, ItemSourceType sourceType)
    {
        var paraDic = new Dictionary<ParamKey, string>();
        paraDic.Add(ParamKey.param1, ((int)sourceType).ToString()); //道具来源
        paraDic.Add(ParamKey.param2, ItemDataMgr.Instance.Coin.ToString()); //当前金币数
        paraDic.Add(ParamKey.param3, ((int)itemType).ToString()); //道具类型
        paraDic.Add(ParamKey.param4, count.ToString());  //数量
        paraDic.Add(ParamKey.param7, EventDataMgr.Instance.Language.ToString()); //系统语言
        paraDic.Add(ParamKey.param8, LevelDataMgr.Instance.IsTopLevel() ? "0" : "1"); //关卡分类 普通0 top关1

        try
        {
            GameApp.Instance.gtaService.LogEvent(EventID_GotItem, paraDic);
        }
        catch (Exception e)
        {
            Debugger.LogDError(e.ToString());
        }
    }

    /// <summary>
    /// 结束Top关或重玩Top关
    /// </summary>
    /// <param name="endType"></param>
    /// <param name="durationTime">关卡用时</param>
    public void OnPassOrRestartTopLevel(EndLevelType endType, float durationTime)
    {
        // durationTime comes from the caller, not from _levelDurationTime, and the event has no
        // param8.
        Debug.Log("OnPassOrRestartTopLevel endType" + endType.ToString() + " time: " + durationTime);
        
        var paraDic = new Dictionary<ParamKey, string>();
        paraDic.Add(ParamKey.param1, ((int)endType).ToString()); //结束关卡原因
        paraDic.Add(ParamKey.param2, ItemDataMgr.Instance.Coin.ToString()); //当前金币数
        paraDic.Add(ParamKey.param3, durationTime.ToString()); //关卡用时
        paraDic.Add(ParamKey.param7, EventDataMgr.Instance.Language.ToString()); //系统语言
        
        try
        {
            GameApp.Instance.gtaService.LogEvent(EventID_TopLevelTotalTime, paraDic);
        }
        catch (Exception e)
        {
            Debugger.LogDError(e.ToString());
        }
    }
    
    /// <summary>
    /// 完成单个教学步骤
    /// </summary>
    /// <param name="step"></param>
    public void OnFinishedTeach(TeachStepID step)
    {
        // Teach steps send only the step number, with no coin balance or language.
        var paraDic = new Dictionary<ParamKey, string>();
        paraDic.Add(ParamKey.param1, ((int) step).ToString()); //Step编号

        try
        {
            GameApp.Instance.gtaService.LogEvent(EventID_FinishTeach, paraDic);
        }
        catch (Exception e)
        {
            Debugger.LogDError(e.ToString());
        }
    }

    public void OnNewbieProgress(NewbieStep newbieStep)
    {
        Debug.Log("OnNewbieProgress " + newbieStep.ToString());
        
        // Newbie progress sends the step number and the coin balance, but no language or level
        // type.
        var paraDic = new Dictionary<ParamKey, string>();
        paraDic.Add(ParamKey.param1, ((int) newbieStep).ToString()); //Step编号
        paraDic.Add(ParamKey.param2, ItemDataMgr.Instance.Coin.ToString()); //当前金币数

        try
        {
            GameApp.Instance.gtaService.LogEvent(EventID_NewbieProgress, paraDic);
        }
        catch (Exception e)
        {
            Debugger.LogDError(e.ToString());
        }
    }

    //每秒接受一次的函数
    public void TimeTick(float tickTime)
    {
        //限制不随意加速
        if (tickTime < 1 && _isLevelStart)
        {
            // Only ticks shorter than one second count. A tick of 0.5 adds 0.5, while a tick of
            // 1.0 or more is dropped completely rather than capped.
            _levelDurationTime += tickTime;
            
            //Top关时间累加
            if (LevelDataMgr.Instance.IsTopLevel())
            {
                // On top levels the same tick is also passed to LevelDataMgr, so the top-level
                // total grows along with the per-level duration.
                LevelDataMgr.Instance.AddToTopLevelDuration(tickTime);
            }
        }
    }

    private string _getUsedItemInfo()
    {
        var str = string.Empty;
        str += "hint," + _hintCount + ";";
        str += "clueByCoin," + _clueCountByCoin + ";";
        str += "clueByAds," + _clueCountByAds + ";";
        str += "shuffleByCoin," + _shuffleCountByCoin + ";";
        str += "shuffleByAds," + _shuffleCountByAds + ";";

        return str;
    }

    /// <summary>
    /// Example result: "extraWord,4;cellReward,1;combo,2;comboMaxLength,3;".
    /// </summary>
    private string _getExtrWordAndCellRewardAndComboInfo()
    {
        var str = string.Empty;
        str += "extraWord," + _extraWordCount + ";";
        str += "cellReward," + _cellRewardCount + ";";
        str += "combo," + _comboCount + ";";
        str += "comboMaxLength," + _comboMaxLength + ";";

        return str;
    }
}
