using UnityEngine;

/// <summary>
/// Normal is 0, so an unset GameMode field reads as Normal.
/// </summary>
public enum GameMode
{
    /// <summary>
    /// 正常流程，即将作弊数据排除外，之后的流程.
    /// 同时，也是日常关卡以及特定Level恢复之后的选择
    /// </summary>
    Normal,
    /// <summary>
    /// 来自Mapbox，于是进入每日文本关卡
    /// </summary>
    Daily,
    /// <summary>
    /// 给指定的关卡序号进行加载
    /// </summary>
    Fetched
}
