public enum EndLevelType
{
	/// <summary>
	/// Pass is 0, so an unset field reads as Pass.
	/// </summary>
	Pass,//胜利
	Restart,//重玩
	Quit,//放弃
}
