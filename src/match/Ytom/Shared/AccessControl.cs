namespace match.Ytom.Shared
{
	/// <summary>
	/// 合宿のトレーナー利用方法 (TrainingCampTrainingEndWindow が受け取る useTrainerType).
	/// 値は TrainingCampSceneManager.UseTrainerType と同じ並び.
	/// </summary>
	public static class AccessControl
	{
		public enum TrainerType
		{
			Free = 0,							// 通常使用 (UseNormal)
			PlayBallChallengedayTicket = 1,		// 全て使用 (UseAll)
			TrainingCampShikinShopTicket = 2,	// 全てチケット (UseAllTicket)
			TrainingCampTicket = 3,				// チケットのみ使用 (UseTicket)
			SpecialTrainingCampTicket = 4,		// 全てSC使用 (UseAllSC)
			ShikinBukuroShopTicket = 5,			// SCのみ使用 (UseSC)
		}
	}
}
