/*
 * Keeps a server-supplied time and the startup clock reading at which it arrived;
 * GetCurrentRealTime adds the seconds elapsed since then. SetRealServerTime must be called first.
 */
namespace Zentenix
{
	using System;

	public class RealServerTime
	{
		/** エージェント管理での1日の開始時間 */
		public const int DateChangeHour = 22;
		
		private static DateTime currentRealTime;
		private static float lastRealTime;
		public static void SetRealServerTime(string date)
		{
			currentRealTime = DateTime.Parse(date);
			lastRealTime = ApplicationCore.SinceStartup;
		}

		/// <summary>
		/// 通信で取得した時間+時間起動してからの差分を返す
		/// </summary>
		public static DateTime GetCurrentRealTime()
		{
			float diffSec = ApplicationCore.SinceStartup - lastRealTime;
			return currentRealTime.AddSeconds(diffSec);
		}
	}
}
