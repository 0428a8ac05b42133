/*
 * Holds level-up data for one facility: the preparation conditions taken from a server response,
 * and a LevelUpParam filled from a building spec.
 */
using System;
using System.Collections.Generic;

using Zentenix.ProtocolService;

namespace Zentenix
{
	/// <summary>
	/// バックアップデータを取得
	/// </summary>
	public class LevelUpInfo
	{
		private const int MaxLevel = 10;
		public List<ProtocolService.Param.PreparationCondition> conditions;
		public LevelUpParam param = new LevelUpParam();

		public void SetPreparationTeamfacilityInfo( GetPreparationTeamfacility.Response response )
		{
			conditions = response.conditions;
			param.level = response.level;
		}

		public void SetBallClubBuildingSpec( BaseballBuildingSpec s )
		{
			param.facilityId = s.BuildingId;
			param.type = s.Type;
			param.level = s.Level;
			param.time = 0;
			// The time needed is the BuildTime of the next level's spec. At MaxLevel (10) or above
			// there is no next level, so time stays 0. For example, level 3 reads the level-4
			// spec.
			if( param.level < MaxLevel )
			{
				BaseballBuildingSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec( param.type, param.level + 1 );
				param.time = spec.BuildTime;

			}
		}

		/// <summary>
		/// レベルアップ のパラメーター
		/// </summary>
		public class LevelUpParam
		{
			/// <summary>施設ID = FacilityId </summary>
			public int facilityId;

			/// <summary>売店分類 = FacilityType</summary>
			public int type;

			/// <summary>レベル = Level</summary>
			public int level;

			/// <summary>レベルに必要な時間 = Time</summary>
			public int time;
		}
	}
}
