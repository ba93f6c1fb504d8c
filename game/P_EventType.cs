using UnityEngine;

/// <summary>
/// Values follow declaration order, OnClick 0 through CustomEventB 6; add new entries at the end to
/// keep existing numbers.
/// </summary>
public enum P_EventType
{
    /// <summary>
    /// 主动触发事件:电脑下该类事件用鼠标左键点击(单机，相当于手机端的轻触)
    /// </summary>
    OnClick,
    /// <summary>
    /// 主动触发事件:电脑下该类事件用鼠标左键点下(点击即获取鼠标焦点)
    /// </summary>
    OnDown,
    /// <summary>
    /// 主动触发事件:电脑下该类事件用鼠标左键释放
    /// </summary>
    OnUp,
    /// <summary>
    /// 被动触发事件
    /// </summary>
    OnEnter,
    /// <summary>
    /// 被动触发事件
    /// </summary>
    OnExit,
    /// <summary>
    /// 自定义事件A，当前游戏还没有使用
    /// </summary>
    CustomEventA,
    /// <summary>
    /// 自定义事件B，当前游戏还没有使用
    /// </summary>
    CustomEventB
}
