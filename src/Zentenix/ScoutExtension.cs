using System.Collections.Generic;
using System.Reflection;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>Conversions of scout (and revival) results to the common player data.</summary>
	public static class ScoutExtension
	{
		/// <summary>
		/// A scouted card as PlayerInfo: ids, state, the parameter lists as base values
		/// (pitcher_param1.., fielder_param1..), the aptitudes and the reaction levels
		/// (pitcher, catcher, first, second, third, short, outfield).
		/// </summary>
		public static PlayerInfo ToPlayerInfo(this ScoutPlayerInfo scout)
		{
			var info = new PlayerInfo();
			if (scout == null)
			{
				return info;
			}
			info.playerId = scout.playerId;
			info.cardId = scout.cardId;
			info.type = scout.type;
			info.originalConditions = new List<int>() { scout.currentCondition };
			info.currentConditions = new List<int>() { scout.currentCondition };
			info.remaining = scout.remaining;
			info.contractFlag = scout.contractFlag;
			info.rare = scout.rare;
			info.fatigue = scout.fatigue;
			info.orverlapCount = scout.orverlapCount;
			info.powerupCount = scout.powerupCount;
			info.isLeader = scout.isLeader;
			info.resultList = new List<double>();
			info.latestResultList = new List<double>();
			info.personalResultList = new List<int>();
			info.studyInfoList = new List<StudyInfo>();

			SetParams(info, "pitcher_param", scout.pitcher_param, 16);
			SetParams(info, "fielder_param", scout.fielder_param, 12);
			if (scout.pitcherAptitude != null)
			{
				info.pitcherAptitude = MiniCardInfo.GetPitcherAptitude(scout.pitcherAptitude);
			}
			if (scout.battingOrderAptitude != null)
			{
				info.battingOrderAptitude = MiniCardInfo.GetBattingOrderAptitude(scout.battingOrderAptitude);
			}
			if (scout.reactionLevel != null && scout.reactionLevel.Count >= 7)
			{
				var r = scout.reactionLevel;
				info.reactionLevel = new ReactionLevel() {
					pitcher = new PlayerParam() { paramBase = r[0] },
					catcher = new PlayerParam() { paramBase = r[1] },
					firstBase = new PlayerParam() { paramBase = r[2] },
					secondBase = new PlayerParam() { paramBase = r[3] },
					thirdBase = new PlayerParam() { paramBase = r[4] },
					shortBase = new PlayerParam() { paramBase = r[5] },
					outfield = new PlayerParam() { paramBase = r[6] },
				};
			}
			var spec = PlayerInfoExtends.GetPlayerSpec(info);
			if (spec != null)
			{
				info.team = (int)spec.TeamNumber;
			}
			return info;
		}

		/// <summary>
		/// Scout hits as the common hit data: each card converted with ToPlayerInfo, the status
		/// kept, and a new face (status 0) marked new.
		/// </summary>
		public static List<HitPlayerInfo> ToHitPlayerInfos(this List<HitScoutPlayerInfo> hits)
		{
			var list = new List<HitPlayerInfo>();
			if (hits == null)
			{
				return list;
			}
			foreach (var hit in hits)
			{
				list.Add(new HitPlayerInfo() {
					compStatus = hit.compStatus,
					isNew = hit.compStatus == (int)Scout.ScoutResultType.NewFace,
					player = hit.player.ToPlayerInfo(),
					evolutionPlayer = hit.evolutionPlayer.ToPlayerInfo(),
					hitPlayer = hit.hitPlayer.ToPlayerInfo(),
				});
			}
			return list;
		}

		static void SetParams(PlayerInfo info, string prefix, List<int> values, int max)
		{
			if (values == null) return;
			for (int i = 0; i < values.Count && i < max; i++)
			{
				FieldInfo field = typeof(PlayerInfo).GetField(prefix + (i + 1));
				if (field != null)
				{
					field.SetValue(info, new PlayerParam() { paramBase = values[i] });
				}
			}
		}
	}
}
