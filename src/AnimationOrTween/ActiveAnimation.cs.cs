using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What to do when an animation's enabled
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	/// <summary>
	/// What to do when an animation's disabled
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// Values match Direction signs, so play direction can be compared with the disable
		/// condition.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
