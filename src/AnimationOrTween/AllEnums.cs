namespace AnimationOrTween
{
	/// <summary>
	/// Condition under which a tween can be disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The nonzero values match the signs of Direction.Forward and Direction.Reverse.
		/// </summary>
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}

	/// <summary>
	/// Which direction the tween should play if it happens to have no set value.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The signs match DisableCondition, so the two enums can be compared by value.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// Whether the tween should enable/disable objects if needed.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// How the tween is triggered.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		/// <summary>
		/// The True and False variants fire on only one state of the event.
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
