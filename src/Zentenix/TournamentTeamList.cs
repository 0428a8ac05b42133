using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Tournament team data copied from the protocol TournamentTeam.
	/// </summary>
	public class TournamentTeamList
	{
		/// <summary>
		/// チームID
		/// </summary>
		public long teamId;
		/// <summary>
		/// オーナーID
		/// </summary>
		public long ownerId;
		/// <summary>
		/// チームロゴID
		/// </summary>
		public int teamLogo;
		/// <summary>
		/// チーム名
		/// </summary>
		public string teamName;
		/// <summary>
		/// ランク
		/// </summary>
		public int teamRank;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TournamentTeamList(TournamentTeam tt)
		{
			this.teamId = tt.id;
			this.ownerId = tt.ownerId;
			this.teamLogo = tt.logo;
			this.teamName = tt.name;
			this.teamRank = tt.rank;
		}
	}
}
