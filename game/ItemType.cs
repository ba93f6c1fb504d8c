/// <summary>
/// 道具类型枚举
/// </summary>
public enum ItemType
{
    /// <summary>
    /// 未知
    /// </summary>
    unknown,
    /// <summary>
    /// 金币
    /// </summary>
    coin,
    /// <summary>
    ///  提示
    /// </summary>
    hint,
    /// <summary>
    /// 打乱
    /// </summary>
    shuffle,
    /// <summary>
    /// 线索
    /// </summary>
    clue,
    /// <summary>
    /// 汉堡优惠卡，通用的，即直接打折
    /// </summary>
    discountCardCommon=10,
    /// <summary>
    /// 汉堡优惠卡，具体到提示上
    /// </summary>
    discountCardHint,
    /// <summary>
    /// 汉堡优惠卡，具体到打乱上
    /// </summary>
    discountCardShuffle,
    /// <summary>
    /// 汉堡优惠卡，具体到线索上
    /// </summary>
    discountCardClue
}
