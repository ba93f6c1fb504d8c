using UnityEngine;


/// <summary>
/// 背景切换类型
/// </summary>
[System.Serializable]
public enum GameBgType
{
    /// <summary>
    /// 当前背景
    /// </summary>
    Current,

    /// <summary>
    /// 顶部背景
    /// </summary>
    Top,
}
