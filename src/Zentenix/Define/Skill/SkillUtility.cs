namespace Zentenix.Define.Skill
{
	/// <summary>
	/// The order here differs from the shortstop and third-base order in FielderPositionPattern,
	/// because Position_SS (3) comes before Position_3B (4). Convert by name, not by value.
	/// </summary>
	public enum BatterAbilityRankIndex
	{
		Position_C,                 // 捕手
		Position_1B,				// 一塁手
		Position_2B,				// 二塁手
		Position_SS,				// 遊撃手
		Position_3B,				// 三塁手
		Position_OF,				// 外野手

		/// <summary>
		/// The batting-order aptitudes continue from 6 after the six positions.
		/// </summary>
		FirstOrder,
		CreanupOrder,
		LateOrder,
	}

	/// <summary>
	/// The ten pitch types take 0 to 9 and the pitcher-role orders continue from 10.
	/// </summary>
	public enum PitcherAbilityRankIndex
	{
		Pitch_HighShoot,			    // ハイシュート
		Pitch_TwoSeam,					// ツーシーム
		Pitch_Sinker,					// シンカー

		Pitch_Screw,					// スクリュー
		Pitch_Slider,					// スライダー
		Pitch_HighSlider,				// 高速スライダー
		Pitch_Curve,					// カーブ
		Pitch_KnuckleCurve,				// ナックルカーブ
		Pitch_Fork,						// フォーク
		Pitch_Changeup,					// チェンジアップ

		StarterOrder,
		MiddleOrder,
		SetupOrder,
		CloseOrder,
	}

	/// <summary>
	/// スキルの分類
	/// </summary>
	public enum SkillKind
	{
		/// <summary>
		/// 打撃
		/// </summary>
		Batter = 1,

		/// <summary>
		/// 投球
		/// </summary>
		Pitcher = 2,

		/// <summary>
		/// サポート
		/// </summary>
		Support = 3
	}
}
