
namespace Zentenix.Define.Support {
	/// <summary>
	/// 復活の選手可否ステータス
	/// </summary>
	public enum RevivalStatus {

		/// <summary>
		/// 可
		/// </summary>
		OK,

		/// <summary>
		/// 復活対象の選手を所持している
		/// </summary>
		HeldRevivalPlayer,

		/// <summary>
		/// 失敗選手の覚醒度が足りない
		/// </summary>
		LackRarity,

		/// <summary>
		/// 失敗選手を所持していない
		/// </summary>
		NotHold,

		/// <summary>
		/// 失敗選手が海外留学中
		/// </summary>
		Overseas,

		/// <summary>
		/// 費用が足りない
		/// </summary>
		CostOver,

		/// <summary>
		/// 一軍の選手である
		/// </summary>
		FirstTeam,

		/// <summary>
		/// キャプテンである
		/// </summary>
		Leader,

		/// <summary>
		/// The names the revival player list uses for the same states.
		/// </summary>
		REVIVAL_POSSIBLE = OK,
		REVIVAL_GOT = HeldRevivalPlayer,
		RARITY_INSUFFICIENCY = LackRarity,
		NOT_POSSESON = NotHold,
		OVERSEA_TRANSFER = Overseas,
		FIRST_TEAM = FirstTeam,
		LEADER = Leader,
	}
}
