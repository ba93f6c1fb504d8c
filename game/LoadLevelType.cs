/// <summary>
/// 载入关卡的类型
/// </summary>
public enum LoadLevelType
{
    /// <summary>
    /// 通常的载入
    /// </summary>
    Normal = 0,
    /// <summary>
    /// 通过点击再来一次按钮重新开始的
    /// </summary>
    Restart = 1
}
