using UnityEngine;

namespace AnimationOrTween
{
	// Kind of direction to play the tween in
	public enum Direction
	{
		/// <summary>
		/// Reverse and Forward are signed opposites, with Toggle at zero.
		/// </summary>
		Reverse	 = -1,
		Toggle	= 0,
		Forward	= 1,
	}

	// Animation-tweens can have an associated condition that will disable the game object
	public enum DisableCondition
	{
		/// <summary>
		/// These reuse the Direction numbers: -1 pairs with Reverse, 1 with Forward.
		/// </summary>
		DisableAfterReverse	 = -1,
		DoNotDisable		= 0,
		DisableAfterForward	 = 1,
	}

	// Animation-tweens can force an enable that will enable the object before playing it
	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, the default when nothing is set.
		/// </summary>
		DoNothing	  = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2
	}
};
