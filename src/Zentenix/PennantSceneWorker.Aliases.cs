using Zentenix.Pennant;

namespace Zentenix
{
	public partial class PennantSceneWorker : SceneWorker, ICueReceiverBase, ICueReceiver<GameResultCue>, ICueReceiver<PennantCue>
	{
		/// <summary>
		/// The date-drumroll id of the interleague series (PennantDateRequestIDType.InterLeague, 3):
		/// the ranking, match-result and record pages keep the league header grayed for it, and
		/// selecting it switches gameSeriesId to the interleague series.
		/// </summary>
		private const int gameSeriesInterleague = (int)PennantDateRequestIDType.InterLeague;

		/// <summary>
		/// How many ranked players are fetched for one title of the excellent-player ranking: as
		/// many as the big ranking window has rows.
		/// </summary>
		private const int showMvpPlayerRankingGetCount = ExcellentScore.BigCount;

		/// <summary>
		/// The excellent-score tab that lists fielders (title types 1..6); the other tab lists
		/// pitchers (7..12).
		/// </summary>
		private const PlayerScoreType FieldersType = PlayerScoreType.Fielder;

		/// <summary>
		/// The club (team) chosen in the header; the same value as selectedTeamId.
		/// </summary>
		private long selectedClubId { get { return selectedTeamId; } }

		/// <summary>
		/// The pennant season chosen in the drumroll; the same value as selectedSeason.
		/// </summary>
		private int selectedPennant { get { return selectedSeason; } }
	}
}
