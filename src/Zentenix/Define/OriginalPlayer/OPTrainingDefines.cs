using System;

namespace Zentenix.Define.OriginalPlayer
{
	/// <summary>
	/// オンリーワン選手育成のスタミナ定義: スタミナは1時間に1ずつ回復し、MAX_STAMINA で満タン.
	/// </summary>
	public static class OPTrainingDefines
	{
		/// <summary>スタミナ最大値</summary>
		public const int MAX_STAMINA = 5;
		/// <summary>チケット1枚あたりのスタミナ回復量</summary>
		public const int STAMINA_PER_TICKET = 1;

		/// <summary>
		/// 満タンまでの残り時間から現在のスタミナを返す (端数の時間はまだ回復していない分).
		/// </summary>
		public static int GetStaminaFromRemainingTimeSpan(TimeSpan remaining)
		{
			int hours = (int)Math.Ceiling(remaining.TotalHours);
			return Math.Max(0, Math.Min(MAX_STAMINA, MAX_STAMINA - hours));
		}

		/// <summary>
		/// スタミナから満タンまでの残り時間 "hh:mm:ss" を返す.
		/// </summary>
		public static string GetTimeStringFromStamina(int stamina)
		{
			return TimeSpan.FromHours(Math.Max(0, MAX_STAMINA - stamina)).ToString();
		}
	}
}
