namespace Zentenix.Define.Manager {
	/// <summary>
	/// Values are implicit from 0 in declaration order, so reordering changes the stored action.
	/// </summary>
	public enum FacilityDetailAction {
		/// <summary>
		/// 状態変更なし
		/// </summary>
		Close,

		/// <summary>
		/// 回収画面に戻る
		/// </summary>
		LevelUp,

		/// <summary>
		/// 街画面に戻る
		/// </summary>
		HomeTown,

		/// <summary>
		/// 施設強化実行シーケンス
		/// </summary>
		ExecutionLevelUp,
	}

	/// <summary>
	/// This enum is internal, so it is usable only inside this assembly.
	/// </summary>
	enum helmsValue {
		Batting,
		StolenBase,
		Bunt,
		PinchHitter,
		StartingPitcher
	}
}
