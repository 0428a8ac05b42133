using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// The players back from study abroad, kept by player id with the state the server returned
	/// (ApplicationModel.AbroadFormationManager; the event player registers each arrival).
	/// </summary>
	public class AbroadFormationManager
	{
		private readonly Dictionary<long, PlayerInfo> acquiredPlayers = new Dictionary<long, PlayerInfo>();

		public void AcquireAbroadPlayer(ArrivalPlayerInfo arrival)
		{
			acquiredPlayers[arrival.afterPlayerInfo.playerId] = arrival.afterPlayerInfo;
		}
	}

	/// <summary>
	/// The skills a study-abroad return changed, for the return lines: GetSkillSpecs gives the skills
	/// the player has after the return and not before it, GetFilterdSkillSpecs those he lost. Each
	/// entry carries the skill's name from the skill master and its group (the main system), so a
	/// run of levels of one skill gives one line.
	/// </summary>
	public static class ArrivalPlayerSkillExtension
	{
		public class SkillEntry
		{
			public long groupId;
			public string name;
		}

		public static List<SkillEntry> GetSkillSpecs(this ArrivalPlayerInfo arrival)
		{
			return Difference(arrival.afterPlayerInfo, arrival.beforePlayerInfo);
		}

		public static List<SkillEntry> GetFilterdSkillSpecs(this ArrivalPlayerInfo arrival)
		{
			return Difference(arrival.beforePlayerInfo, arrival.afterPlayerInfo);
		}

		private static List<SkillEntry> Difference(PlayerInfo from, PlayerInfo other)
		{
			var entries = new List<SkillEntry>();
			if (from == null || from.skillList == null)
			{
				return entries;
			}
			foreach (int skillId in from.skillList)
			{
				if (other != null && other.skillList != null && other.skillList.Contains(skillId))
				{
					continue;
				}
				SkillInfoSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillInfoSpec(skillId);
				entries.Add(spec == null ? null : new SkillEntry { groupId = spec.MainSystem, name = spec.Name });
			}
			return entries;
		}
	}
}
