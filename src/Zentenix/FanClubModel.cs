/*
 * Holds the fan club server responses, each replaced whole through its setter, and derives display
 * flags from fanClubFigureInfo.fanClubResult. The flag properties read fanClubFigureInfo directly,
 * so SetFanClubFigureInfo must run before any of them is read.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// 後援会関係のモデル値を保持するクラス.
	/// </summary>
	public class FanClubModel
	{
		/// <summary>
		/// Stored by SetTeamInfo; LeagueType reads the application-wide team info instead of this
		/// field.
		/// </summary>
		private TeamInfo teamInfo;

		public Zentenix.ProtocolService.GetFanClubFigureInfo.Response fanClubFigureInfo { get; private set; }
		public Zentenix.ProtocolService.GetPreparationTeamfacility.Response facilityInfo { get; private set; }
		public Zentenix.ProtocolService.GetFanClubPennantSchedule.Response scheduleInfo { get; private set; }


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FanClubModel()
		{
			// fanClubFigureInfo also stays at its default of null until SetFanClubFigureInfo runs.
			this.scheduleInfo = null;
			this.facilityInfo = null;

		}

		public void SetFanClubFacilityInfo(Zentenix.ProtocolService.GetPreparationTeamfacility.Response info)
		{
			this.facilityInfo = info;
		}

		public void SetFanClubFigureInfo(Zentenix.ProtocolService.GetFanClubFigureInfo.Response info)
		{
			fanClubFigureInfo = info;
		}

		public void SetFanClubPennantSchedule(Zentenix.ProtocolService.GetFanClubPennantSchedule.Response info = null)
		{
			this.scheduleInfo = info;
		}

		public void SetTeamInfo(Zentenix.ProtocolService.Param.TeamInfo info)
		{
			this.teamInfo = info;
		}

		/// <summary>
		/// 祭り開催中かを返す
		/// </summary>
		public bool FanFesta			// 祭り中フラグ
		{
			get
			{
				// A value of 2 or more counts as a festival. A value of exactly 2 also sets
				// FanFestaEvent and excludes FanPlanResult, which needs 1.
				return fanClubFigureInfo.fanClubResult >= 2;
			}
		}
		/// <summary>
		/// 祭り初回表示用
		/// </summary>
		public bool FanFestaEvent
		{
			get
			{
				return fanClubFigureInfo.fanClubResult == 2;
			}
		}

		/// <summary>
		/// 再起動後の結果があるか
		/// </summary>
		public bool FanPlanResult
		{
			get
			{
				return fanClubFigureInfo.fanClubResult == 1;
			}
		}

		public int LeagueType
		{
			get
			{
				// Returns 1 only when pennantDay is 3 and it is not the beginner season; otherwise
				// returns 0.
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantDay == 3 &&
					!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason())
				{
					return 1;
				}
				return 0;
			}
		}
	}
}
