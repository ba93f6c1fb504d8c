using UnityEngine;

/// <summary>
/// 天气类型枚举
/// </summary>
public enum WeatherType
{
    /// <summary>
    /// 无特殊天气
    /// </summary>
    None,
    /// <summary>
    /// 晴天
    /// </summary>
    SunShine,
    /// <summary>
    /// 雨天
    /// </summary>
    Rainy,
    /// <summary>
    /// 雪天
    /// </summary>
    Snowy,
}
