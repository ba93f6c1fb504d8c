namespace AnimationOrTween
{
	/// <summary>
	/// What to do after the animation completes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The values mirror Direction: -1 for reverse, 1 for forward, and 0 never disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable        =  0,
		DisableAfterForward =  1,
	}
}
