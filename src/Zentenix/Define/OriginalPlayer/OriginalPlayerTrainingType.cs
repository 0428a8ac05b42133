namespace Zentenix.Define.OriginalPlayer
{
	/// <summary>
	/// トレーニングカードの上昇パラメータ種別 (TrainingCardSpec.ParameterType).
	/// 1-12 は PlayerInfoExtends.PlayerCapability.Type の個々の能力と同じ並び.
	/// </summary>
	public static class OriginalPlayerTrainingParameterType
	{
		/// <summary>変化球 全球種 (アイコンは選んだセットのカード種別で決まる)</summary>
		public const int PitcherVarietyAll = 13;
	}

	/// <summary>
	/// トレーニングカード種別 (TrainingCardSetSpec.Card1Type / Card2Type).
	/// </summary>
	public static class OriginalPlayerTrainingCardType
	{
		/// <summary>縦変化球 (スクリュー系)</summary>
		public const int VerticalBreakingBall = 1;
		/// <summary>横変化球 (スライダー系)</summary>
		public const int HorizontalBreakingBall = 2;
	}
}
