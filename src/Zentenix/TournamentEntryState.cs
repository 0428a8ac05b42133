namespace Zentenix
{
	/// <summary>
	/// 大会のエントリー状態 (entryStatus of a tournament: 0 not entered, 1 entered)
	/// </summary>
	public enum TournamentEntryState
	{
		ENTRY = 1,
	}
}
