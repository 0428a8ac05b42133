using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Game clock that runs at an adjustable multiple of real time while staying continuous when
	/// the rate changes.
	/// </summary>
	public class VariableSpeedTime
	{
		//scale *, reset by level
		private static float currentMagnification = 1.0f;

		//set before change to 0 level
		private static float lastRealTime;

		//this time at new to 0 level
		private static float lastTime;

		public static float HomeTownTimer()
		{
			// For example, lastTime 100 with 5 real seconds at a magnification of 2 gives 110.
			float duration = ApplicationCore.SinceStartup - lastRealTime;
			return duration * currentMagnification + lastTime;
		}

		/// <summary>
		/// Current速度倍率を変える
		/// </summary>
		public static void ChangeHomeTownTimer(float magnification)
		{
			// The elapsed time must be folded in at the old rate before the rate is swapped; doing
			// it the other way round would make the clock jump.
			lastTime = HomeTownTimer();
			currentMagnification = magnification;
			lastRealTime = ApplicationCore.SinceStartup;
		}
	}
}
