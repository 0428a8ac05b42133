/*
 * Formats and parses times for display. Colon strings parse into TimeSpan, spans render as clock
 * text with an optional localized day prefix from TextManager, and dates render with slash
 * separators.
 */
using System;
using UnityEngine;

namespace Zentenix
{
	public class TimeUtility
	{
		public enum DateToStrFormat
		{
			yyyyMMdd,
			yyyyMMddHHmm,
			yyyyMMddHHmmss
		}

		public static TimeSpan StrToTimeSpan(string str)
		{
			string[] parts = str.Split(':');
			int hours = 0;
			int minutes = 0;
			int seconds = 0;
			// Two parts are read as minutes and seconds ("05:30" gives 5 min 30 s), and three as
			// hours, minutes and seconds. Any other count is logged and gives a zero span, and a
			// non-numeric part makes int.Parse throw.
			if (parts.Length == 2)
			{
				minutes = int.Parse(parts[0]);
				seconds = int.Parse(parts[1]);
			}
			else if (parts.Length == 3)
			{
				hours = int.Parse(parts[0]);
				minutes = int.Parse(parts[1]);
				seconds = int.Parse(parts[2]);
			}
			else
			{
				Debug.Log("StrToTimeSpan() 異常な文字列=" + str);
			}
			return new TimeSpan(hours, minutes, seconds);
		}

		public static string TimeSpanToStr(TimeSpan span, bool forceHour = false, bool useDayFromat = false, bool noUseSeconds = false)
		{
			string timeText = string.Empty;
			if (span.Days > 0)
			{
				if (useDayFromat)
				{
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.DAY, span.Days.ToString());
					timeText = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_DIALOG_DAY_WC) + " ";
					if (span.Hours > 0)
					{
						timeText += string.Format("{0:00}:{1:00}", span.Hours, span.Minutes);
					}
					else if (forceHour)
					{
						timeText += string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
					}
					else
					{
						timeText += string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
					}
				}
				else
				{
					// Without the day format, days fold into the hour field: 1 day 2 h 3 min 4 s
					// gives "26:03:04".
					timeText = string.Format("{0:00}:{1:00}:{2:00}", span.Days * 24 + span.Hours, span.Minutes, span.Seconds);
				}
			}
			else if (span.Hours > 0 || forceHour)
			{
				timeText = string.Format("{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds);
			}
			else
			{
				timeText = string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
			}
			// noUseSeconds replaces all the text built above with span.Hours and span.Minutes, so
			// any day part is dropped: 1 day 2 h 3 min gives "02:03". When hours and minutes are
			// both zero, 45 s gives "00:45".
			if (noUseSeconds)
			{
				if (span.Hours > 0 || span.Minutes > 0)
				{
					timeText = string.Format("{0:00}:{1:00}", span.Hours, span.Minutes);
				}
				else if (span.TotalSeconds > 0.0)
				{
					timeText = string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
				}
			}
			return timeText;
		}

		public static string SecondToString(int second)
		{
			// For example, 3725 s is 1 h 2 min 5 s and gives "01:02:05", while 90000 s passes one
			// day and gives "25:00:00".
			TimeSpan span = new TimeSpan(0, 0, 0, second);
			return TimeSpanToStr(span);
		}

		public static string DateToStr(DateTime dt)
		{
			return dt.ToString("yyyy/MM/dd");
		}

		public static string DateToStr(DateToStrFormat format, DateTime dt)
		{
			string result = string.Empty;
			switch (format)
			{
			case DateToStrFormat.yyyyMMdd:
				result = dt.ToString("yyyy/MM/dd");
				break;
			case DateToStrFormat.yyyyMMddHHmm:
				result = dt.ToString("yyyy/MM/dd HH:mm");
				break;
			case DateToStrFormat.yyyyMMddHHmmss:
			default:
				result = dt.ToString("yyyy/MM/dd HH:mm:ss");
				break;
			}
			return result;
		}
	}
}
