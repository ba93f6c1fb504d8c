using UnityEngine;

/// <summary>
/// Values follow declaration order from FromNone = 0 with no explicit numbers, so FromTeach is 14;
/// inserting an entry shifts every later value and changes the meaning of any integers already
/// stored.
/// </summary>
public enum ItemSourceType
{
    
    /// <summary>
    /// 没有来源的道具
    /// </summary>
    FromNone,
    /// <summary>
    /// 来自购买道具包
    /// </summary>
    FromIap,
    /// <summary>
    /// 来自Restore
    /// </summary>
    FromRestore,
    /// <summary>
    /// 来自游戏：拿到某关的道具 ，目前
    /// 1.过关奖励
    /// 2.招待所看广告发放6颗钻石，不限次数
    /// 3.无牌关卡看广告发放钻石
    /// </summary>
    FromGame,
    /// <summary>
    /// 来自初始化的道具记录
    /// </summary>
    FromInitRecord,
    /// <summary>
    /// 来自每日的转盘数据
    /// </summary>
    FromDailyReward,
    /// <summary>
    /// 来自单元格的转盘数据
    /// </summary>
    FromCellReward,
    /// <summary>
    /// 来自额外单词所获取的奖励
    /// </summary>
    FromExtraWordReward,
    /// <summary>
    /// 来自Pack1完结后的奖励
    /// </summary>
    FromPackReward,
    /// <summary>
    /// 消耗相应的金币而获取道具
    /// </summary>
    FromSpendingCoin,
    /// <summary>
    /// 来自观看激励视频
    /// </summary>
    FromRewardVideo,
    /// <summary>
    /// 来自连接FB的奖励
    /// </summary>
    FromConnectFB,
    /// <summary>
    /// 来自后门
    /// </summary>
    FromBackDoor,
    /// <summary>
    /// 来自发送Fedback的奖励
    /// </summary>
    FromFeedback,
    /// <summary>
    /// 来自教学的奖励
    /// </summary>
    FromTeach
}
