
namespace Zentenix.Define.Original {
	/// <summary>
	/// 打撃フォーム
	/// </summary>
	public enum BattingFromId {
		/// <summary>
		/// 四角
		/// </summary>
		SquareStance = 1,

		/// <summary>
		/// オープン
		/// </summary>
		OpenStance = 2,

		/// <summary>
		/// クローズド
		/// </summary>
		ClosedStance = 3,

		/// <summary>
		/// 真ん中
		/// </summary>
		StandardStance = 4,
	}

	public enum PitchingFormId {
		/// <summary>
		/// オーバースロー
		/// </summary>
		OverThrow = 1,

		/// <summary>
		/// スリークォーター
		/// </summary>
		ThreeQuarterThrow = 2,

		/// <summary>
		/// サイドスロー
		/// </summary>
		SideslowThrow = 3,

		/// <summary>
		/// アンダースロー
		/// </summary>
		UnderSlowThrow = 4,
	}

	/// <summary>
	/// 補強ポジション
	/// </summary>
	public enum RecruitmentPosition {
		/// <summary>
		/// なし
		/// </summary>
		None = -1,

		/// <summary>
		/// 先発投手
		/// </summary>
		Starting,

		/// <summary>
		/// 中継ぎ投手
		/// </summary>
		Reliever,

		/// <summary>
		/// 捕手
		/// </summary>
		Catcher = 4,

		/// <summary>
		/// 一塁手
		/// </summary>
		First,

		/// <summary>
		/// 二塁手
		/// </summary>
		Second,

		/// <summary>
		/// 三塁手
		/// </summary>
		Third,

		/// <summary>
		/// 遊撃手
		/// </summary>
		Short,

		/// <summary>
		/// 外野手
		/// </summary>
		Outfield,
	}
}
