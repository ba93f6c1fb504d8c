/// <summary>
/// 
/// 颜色类型
/// 
/// </summary>
public enum ColorThemeType
{
    /// <summary> 
    /// 0
    /// 没有设置
    /// </summary>
    None,
    /// <summary> 
    /// 1
    /// 蓝色
    /// </summary>
    BgBlue,
    /// <summary> 
    /// 2
    /// 紫色
    /// </summary>
    BgPurple,
    /// <summary> 
    /// 3
    /// 灰色
    /// </summary>
    BgGray,
    /// <summary> 
    /// 4
    /// 深色
    /// </summary>
    BgDark,
}
