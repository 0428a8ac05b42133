/*
 * Shows a bonus banner made of scrolling marquee text, an optional mm:ss countdown and two action
 * buttons. BonusEffectSet, CountTimeValueSet and BonusRouletteSet each call initialize first,
 * which stops the countdown and hides the timer and both buttons. TimerValueSet parses the time
 * string and records the start reading of VariableSpeedTime.HomeTownTimer. Update subtracts the
 * time elapsed since then, and at zero it hides the object and calls BonusTimeOutSet. A button
 * click posts a Scout cue chosen by the clicked button's GameObject name.
 */
using System;

using UnityEngine;

namespace Zentenix
{
	public class BonusCountValues : MonoBehaviourExtends {

		[System.Serializable]
		public class ItemCollection
		{
			public UILabel Time;
			public GameObject TimeObj;
			public UIButton RarityUpButton;
			public UIButton HighCostButton;
		}

		public ItemCollection collection;

		public UIMarqueeController marquee;

		/// <summary>
		/// Holds the most recent marquee text; it is reused when a bonus type matches no case in
		/// BonusEffectSet.
		/// </summary>
		string str = string.Empty;

		/// <summary>
		/// Duration parsed from the bonus time string.
		/// </summary>
		TimeSpan completePlanTime;
		/// <summary>
		/// Timer reading, in whole seconds, taken when the countdown started.
		/// </summary>
		TimeSpan timeSpanFirst;
		bool timerSet = false;

		Scout.BonusValuesType type;

		GameObject go;

		/// <summary>
		/// Replaced on every BonusEffectSet call and set to null when no callback is passed.
		/// </summary>
		public System.Action<Scout.ScoutBonusId, GameObject> resultAction;

		/// <summary>
		/// Gates the ended-sale redisplay in BonusTimeOutSet.
		/// </summary>
		public bool prefabCheck = false;

		void Start()
		{
			EventDelegate.Add(collection.RarityUpButton.onClick, OnClickButton);
			EventDelegate.Add(collection.HighCostButton.onClick, OnClickButton);
		}

		void Update()
		{
			int value = (int)VariableSpeedTime.HomeTownTimer();
			TimeSpan elapsedTime = TimeSpan.FromSeconds(value);

			if (timerSet)
			{
				// For example, a 05:00 duration started at a timer reading of 100 s shows 04:00
				// when the reading reaches 160 s.
				TimeSpan sub = completePlanTime + timeSpanFirst - elapsedTime;
				var label = collection.Time;
				// Only the minutes and seconds components are shown, each padded to two digits.
				label.text = sub.Minutes.ToString("D2") + ":" + sub.Seconds.ToString("D2");

				// Clearing timerSet stops further countdown updates, even if BonusTimeOutSet makes
				// the object active again.
				if (sub <= TimeSpan.Zero)
				{
					gameObject.SetActive(false);
					timerSet = false;
					BonusTimeOutSet();
				}
			}
		}

		public void HighCostButtonSet(bool b)
		{
			collection.HighCostButton.gameObject.SetActive(b);
		}

		public void RarityUpButtonSet(bool b)
		{
			collection.RarityUpButton.gameObject.SetActive(b);
		}

		public void CountTimeValueSet(int challengeCount, string bonusTime)
		{
			initialize();

			// 値のセット.
			type = Scout.BonusValuesType.Reach;

			TimerValueSet(bonusTime);
		}



		void TimerValueSet(string bonusTime)
		{
			// An empty string leaves the timer hidden and the countdown off, as initialize left
			// them.
			if (bonusTime == string.Empty)
			{
				return;
			}
			collection.TimeObj.SetActive(true);
			collection.Time.text = bonusTime;

			// Expects at least three colon-separated parts and ignores the first, so "00:04:30"
			// gives 4 minutes 30 seconds. Fewer parts throw IndexOutOfRangeException, and
			// non-numeric parts throw FormatException.
			string[] aaaa = bonusTime.Split(':');
			completePlanTime = new TimeSpan(0, 0, int.Parse(aaaa[1]), int.Parse(aaaa[2]));

			// The start reading uses the same clock and truncation as Update, so the two readings
			// subtract cleanly.
			int value = (int)VariableSpeedTime.HomeTownTimer();
			timeSpanFirst = TimeSpan.FromSeconds(value);
			timerSet = true;
		}

		public void BonusRouletteSet()
		{
			initialize();
			str = GetText(TextId.SCOUT_ROULETTE_ARISE);
			marquee.MarqueeStart(str);
		}

		void initialize()
		{
			timerSet = false;

			collection.TimeObj.SetActive(false);
			collection.HighCostButton.gameObject.SetActive(false);
			collection.RarityUpButton.gameObject.SetActive(false);
		}

		void BonusTimeOutSet()
		{
			// Only a ScoutDiscount bonus with prefabCheck set comes back into view; every other
			// type stays hidden after timing out.
			if (prefabCheck && type == Scout.BonusValuesType.ScoutDiscount)
			{
				//表示した上で、00:00に戻す
				gameObject.SetActive(true);
				collection.Time.text = "00:00";
				str = GetText(TextId.SCOUT_TIME_SALE_ENDED);
				marquee.MarqueeStart(str);
			}

		}

		public void BonusEffectSet(int bonusId, string time, System.Action<Scout.ScoutBonusId, GameObject> act = null)
		{
			initialize();
			gameObject.SetActive(true);
			// The id is cast straight to the enum; a value with no case below keeps the previous
			// marquee text.
			type = (Scout.BonusValuesType)bonusId;

			TimerValueSet(time);

			resultAction = act;

			switch (type)
			{
				case Scout.BonusValuesType.ScoutDiscount:
					str = GetText(TextId.SCOUT_TIME_SALE);
					break;

				case Scout.BonusValuesType.HighCost:
					str = GetText(TextId.SCOUT_HIGH_COST_ENABLE);
					break;

				case Scout.BonusValuesType.RarityUp:
					str = GetText(TextId.SCOUT_RARITY_ENABLE);
					break;
			}
			marquee.MarqueeStart(str);
		}

		public void OnClickButton()
		{
			SeHandler.Instance.Play(0);
			// Matching is on the exact GameObject names; any other name only plays the sound.
			switch (UIButton.current.name)
			{
				case ("Button_Rarity_Up"):
				PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.RarityUpBonusStart));
				break;

				case ("Button_High_Cost"):
				// The clicked button goes with the cue so the receiver can disable it while its
				// panel is open.
				PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.HighCostReturnPanelOpen).With(UIButton.current));
				break;
			}
		}
	}
}
