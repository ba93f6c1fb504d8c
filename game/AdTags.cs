public enum AdTags
{
	/// <summary>
	/// none is 0 and the default; the tags after it count up from 1.
	/// </summary>
	none = 0,
	onRestartLv,		// 重新开始本关
	onPassLv,			// 通过某一关
	onAppFocus,			// 从后台恢复
	rewardForClue,		// 获得线索宝石奖励
	rewardForShuffle,	// 获得洗牌宝石奖励
	rewardForGameStuck,	// 无牌可走出宝石奖励
}
