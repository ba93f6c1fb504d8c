/*
 * Names the input events that can start an animation: click, hover, press, activate, double-click
 * and select.
 */
namespace AnimationOrTween
{
	/// <summary>
	/// What triggers the animation(s).
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
