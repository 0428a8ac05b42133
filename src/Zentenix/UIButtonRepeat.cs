/*
 * While pressed, fires onPress and onRepeat at once, then onRepeat after FirstIntervalTime and
 * every IntervalTime after that; once LinearIntervalTime has passed since the press, each repeat
 * shortens the gap by LinearSpeed.
 */
using System;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// 押下状態で連打可能なUIButton
	/// </summary>
	public class UIButtonRepeat : UIButtonCustom
	{
		public float FirstIntervalTime = 0.3f;
		public float IntervalTime = 0.1f;
		public float LinearIntervalTime = 1.0f;
		public float LinearSpeed = 0.01f;
		public float LinearSpeedMax = 0.05f;
		public List<EventDelegate> onRepeat = new List<EventDelegate>();
		public List<EventDelegate> onPress = new List<EventDelegate>();
		private float nextTime;
		private float linearStartTime;
		private float linearTime;

		public bool pressed { get; private set; }

		void Update()
		{
			if (pressed && nextTime < ApplicationCore.SinceStartup)
			{
				if (linearStartTime < ApplicationCore.SinceStartup) {
					linearTime -= LinearSpeed;	
					// With the defaults the gap goes 0.09, 0.08, 0.07 and so on, and Math.Max
					// keeps it from dropping below 0.05.
					nextTime = ApplicationCore.SinceStartup + Math.Max(linearTime, LinearSpeedMax);
				}
				else{
					nextTime = ApplicationCore.SinceStartup + IntervalTime;
				}
				OnRepeat();
			}
		}

		private void OnPress(bool enable)
		{
			pressed = enable;
			// Every press or release resets the timers, so each new press starts again at the slow
			// rate.
			nextTime = ApplicationCore.SinceStartup + FirstIntervalTime;
			linearStartTime = ApplicationCore.SinceStartup + LinearIntervalTime;
			linearTime = IntervalTime;
			if (pressed) {
				EventDelegate.Execute(onPress);
				OnRepeat();
			}
		}

		protected virtual void OnRepeat()
		{
			// Sets UIButton.current while the delegates run, so handlers can see the sender;
			// skipped if another button is already current or this one is disabled.
			if (UIButton.current == null && this.isEnabled) {
				UIButton.current = this;
				EventDelegate.Execute(onRepeat);
				UIButton.current = null;
			}
		}
	}
}
