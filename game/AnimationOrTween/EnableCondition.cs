namespace AnimationOrTween
{
	/// <summary>
	/// What to do with a disabled game object.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, the default for an unset field.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
