namespace Zentenix.Define.Original
{
	/// <summary>
	/// OriginalPlayerMiscParameterSpec.Type の値 (ApplicationModel.GetOriginalPlayerMiscParameterSpec の引数).
	/// 1-34 は Define.OriginalPlayerMiscParameter.Paramtype と同じ; それ以降はこのクライアントが読む追加の行.
	/// </summary>
	public enum OriginalPlayerMisc
	{
		/// <summary>トレーニング回数回復に使うチケット枚数の基準値</summary>
		RECOVER_TRAINING_TICKET_USE_NUM = 39,
	}

	/// <summary>
	/// デビュー時の能力・適性の換算係数 (OriginalPlayerMiscParameterSpec.Type).
	/// </summary>
	public static class OriginalMiscParameter
	{
		/// <summary>獲得できる能力値の係数</summary>
		public const int GAINABLE_STATUS_COEF = 35;
		/// <summary>野手の獲得できる適性値の係数</summary>
		public const int GAINABLE_APTITUDE_COEF = 36;
		/// <summary>育成値から適性値への換算係数</summary>
		public const int AUGMENT_DEV_TO_APT_TRAN_COEF = 37;
		/// <summary>投手の獲得できる適性値の係数</summary>
		public const int GAINABLE_PITCHER_APTITUDE_COEF = 38;
	}

	/// <summary>
	/// 育成セット選択で読む OriginalPlayerMiscParameterSpec.Type.
	/// </summary>
	public enum MiscParameterSpec
	{
		/// <summary>奇跡時間の継続時間 (Paramtype.Chancetimeduration)</summary>
		CHANCE_TIME_MAX = (int)OriginalPlayerMiscParameter.Paramtype.Chancetimeduration,
	}
}
