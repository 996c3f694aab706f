namespace AnimationOrTween
{
	/// <summary>
	/// Direction that the animation will play
	/// </summary>
	
	public enum Direction
	{
		/// <summary>
		/// Signed so the value can be multiplied as a direction; Toggle (0) flips the current
		/// direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	/// <summary>
	/// What triggers an on-click event's notification to activate
	/// </summary>
	
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		/// <summary>
		/// The True/False variants fire only on that state, while the plain ones fire on both.
		/// </summary>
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
