/// <summary>
/// 在屏幕上的坐标位置
/// </summary>
public enum Position2D : int
{
    /// <summary>
    /// 左下
    /// </summary>
    DownLeft = 0,
    /// <summary>
    /// 正下
    /// </summary>
    DownMiddle = 1,
    /// <summary>
    /// 右下
    /// </summary>
    DownRight = 2,
    /// <summary>
    /// 左边
    /// </summary>
    MiddleLeft = 3,
    /// <summary>
    /// 中间
    /// </summary>
    Middle = 4,
    /// <summary>
    /// 右边
    /// </summary>
    MiddleRight = 5,
    /// <summary>
    /// 左上
    /// </summary>
    UpLeft = 6,
    /// <summary>
    /// 正上
    /// </summary>
    UpMiddle = 7,
    /// <summary>
    /// 右上
    /// </summary>
    UpRight = 8,
}
