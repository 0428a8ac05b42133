namespace Zentenix
{
	/// <summary>
	/// Event ids of the secretary lines (TextSecretaryTable.GetSerifSet) the tournament result panel shows:
	/// the Secretary_Tournament_result_* entries of the table. Empty is an id with no lines, for a panel
	/// that must show no event.
	/// </summary>
	public enum EventDataId
	{
		Empty = 0,					// セリフなし
		FirstVictoryTeam = 22111,	// 優勝 (result_victory)
		FirstVictoryTeam2 = 22112,	// 準優勝 (result_2nd)
		FirstVictoryTeam3 = 22113,	// 3位 (result_3rd)
		Best16Team = 22114,			// ベスト16 (result_best16)
		Best100Team = 22115,		// ベスト100 (result_best100)
		TeamParticipation = 22116,	// 参加 101位以下 (result_normal)
		Bes100TeamOther = 22110,	// ベスト100外: 優勝チームの表示 (result_end)
		DropOutOfGrace = 22118,		// 不参加 (result_not_joined)
		FirstMatch = 22119,			// 初戦で時間切れ (result_cutback)
	}
}
