using System;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Runs an action once when a remaining time (seconds from now) has run out, e.g. to hide an
	/// event button at the event's end even when no further update arrives. Reset cancels it.
	/// </summary>
	public class TimeAction : MonoBehaviour
	{
		private float fireAt;
		private Action action;

		public void Set(long remainingSeconds, Action onTime)
		{
			fireAt = ApplicationCore.SinceStartup + Mathf.Max(0f, remainingSeconds);
			action = onTime;
		}

		public void Reset()
		{
			action = null;
		}

		void Update()
		{
			if (action != null && ApplicationCore.SinceStartup >= fireAt)
			{
				var run = action;
				action = null;
				run();
			}
		}
	}
}
