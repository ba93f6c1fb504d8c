/// <summary>
/// Numbers the tutorial steps from Init 0 to RateUS 7.
/// </summary>
public enum TeachStepID 
{
	Init = 0,
	ForceSlideLetters = 1,//滑动师范必须连成单词，已集成
	ForceUseClue = 2,//用clue强制说明
	HintAndShuffle = 3,
	ExtraWord = 4,
	LevelCellReward = 5,
	RemoveAds = 6,
	RateUS = 7,
}
