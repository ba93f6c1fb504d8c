/// <summary>
/// 答案验证结果
/// </summary>
public enum AnswerResult
{
    /// <summary>
    /// Correct is 0 and the default; the other values follow declaration order.
    /// </summary>
    Correct,          // 成功
    EmptyString,      // 空字符串
    OneLetter,        // 只有一个字符
    TwoLetter,        // 只有两个字符
    ExtraWord,        // 额外词库
    ExtraWordRepeat,  // 额外词库重复
    NotAWord,         // 非有效词库
}
