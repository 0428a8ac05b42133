using System;

namespace Zentenix
{
	/// <summary>
	/// Marks the animator whose animation ends a skippable sequence (the scout level-up). The
	/// clip's animation event calls OnAnimationFinish at its end point, which raises
	/// finishHandler so the waiting code stops without waiting for the other animators.
	/// </summary>
	public class ShortCutAnimationFinish : MonoBehaviourExtends
	{
		public event Action finishHandler;

		/// <summary>
		/// Called by the animation event.
		/// </summary>
		public void OnAnimationFinish()
		{
			if (finishHandler != null)
			{
				finishHandler();
			}
		}
	}
}
