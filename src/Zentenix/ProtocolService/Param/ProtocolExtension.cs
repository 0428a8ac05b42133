/*
 * Extension helpers that read and fill in protocol data objects: player records, mini player
 * cards, present box entries, guild chat logs and two Gvg responses. Most are predicates or
 * lookups over fields. AdjustPlayerInfo instead mutates a PlayerInfo in place, filling defaults so
 * later readers such as CurrentCondition find populated lists. Several helpers read the
 * ApplicationModel and TextManager singletons, so those must exist before they are called. The
 * Normalize overloads copy Gvg responses into the regular response types so one consumer can
 * handle both.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix.ProtocolService.Param
{
	public static class ProtocolExtension
	{
		/// <summary>
		/// True when slot 0 or 1 of position is positive, or slot 3 when the list has more than
		/// three entries; slot 2 is never checked. For example, [0,0,5,0] gives false and [0,0,0,2]
		/// gives true.
		/// </summary>
		public static bool IsStartingMember(this PlayerInfo info)
		{
			if (info.position != null)
			{
				// Caps the loop so a list of one entry checks only slot 0.
				var max_length = (Math.Min(2, info.position.Count));
				for (int index = 0; index < max_length; index++)
				{
					if (info.position[index] > 0)
					{
						return true;
					}
				}

				if (info.position.Count > 3)
				{
					if (info.position[3] > 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True only when slot 3 is positive and neither slot 0 nor slot 1 is. For example,
		/// [0,0,0,1] gives true and [1,0,0,1] gives false.
		/// </summary>
		public static bool IsStartingMemberOnlyGvg(this PlayerInfo info)
		{
			if (info.position != null && info.position.Count > 3 && info.position[3] > 0)
			{
				var max_length = (Math.Min(2, info.position.Count));
				for (int index = 0; index < max_length; index++)
				{
					if (info.position[index] > 0)
					{
						return false;
					}
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Fills missing or zero fields with defaults and returns early for null or unassigned
		/// records (playerId 0). resultList and originalConditions are used without a null check,
		/// so they must already be non-null. Each call appends another 0.0 to resultList, so
		/// repeated calls grow it.
		/// </summary>
		public static void AdjustPlayerInfo(this PlayerInfo info)
		{
			if (info == null || info.playerId == 0)
			{
				return;
			}

			if (info.mainPositionId == 0)
			{
				info.mainPositionId = 1;
			}
			if (info.position.IsNullOrEmpty())
			{
				info.position = new List<int>{0,0,0};
			}
			if (info.battingOrder.IsNullOrEmpty())
			{
				info.battingOrder = new List<int>{0,0,0};
			}
			// The two batting blocks fill each other: a missing aptitude copies top, cleanup and
			// bottom from the level. The level check runs second, so a missing level copies from
			// the aptitude, which is never null by then. When both are missing, both become new
			// default objects.
			if (info.battingOrderAptitude == null)
			{
				info.battingOrderAptitude = new BattingOrderAptitude();
				if (info.battingOrderLevel != null)
				{
					info.battingOrderAptitude.top = info.battingOrderLevel.top;
					info.battingOrderAptitude.cleanup = info.battingOrderLevel.cleanup;
					info.battingOrderAptitude.bottom = info.battingOrderLevel.bottom;
				}
			}
			if (info.battingOrderLevel == null)
			{
				info.battingOrderLevel = new BattingOrderAptitude();
				if (info.battingOrderAptitude != null)
				{
					info.battingOrderLevel.top = info.battingOrderAptitude.top;
					info.battingOrderLevel.cleanup = info.battingOrderAptitude.cleanup;
					info.battingOrderLevel.bottom = info.battingOrderAptitude.bottom;
				}
			}
			if (info.pitcherAptitude == null)
			{
				info.pitcherAptitude = new PitcherAptitude();
			}
			if (info.rare == 0)
			{
				info.rare = 1;
			}
			// CurrentCondition reads slot 0, so an empty or missing list gets the default pair
			// [1,1].
			if (info.currentConditions == null || info.currentConditions.Count == 0)
			{
				info.currentConditions = new List<int>();
				info.currentConditions.Add(1);
				info.currentConditions.Add(1);
			}
			// Clamps only from above. For example, [6,2] becomes [4,2]; values below 1 are left as
			// they are.
			for (int i = 0; i < info.currentConditions.Count; ++i)
			{
				if (info.currentConditions[i] > 4)
				{
					info.currentConditions[i] = 4;
				}
			}

			info.resultList.Add(0.0);

			if (info.originalConditions.Count == 0)
			{
				info.originalConditions = new List<int>{1,1,1,1,1};
			}
		}

		/// <summary>
		/// Returns -2 when the list is missing or empty; otherwise returns the first entry.
		/// </summary>
		public static int CurrentCondition(this PlayerInfo info)
		{
			if (info.currentConditions.IsNullOrEmpty())
			{
				return -2;
			}

			return info.currentConditions[0];
		}

		public static bool IsOriginal(this PlayerInfo info)
		{
			return info.rare == (int)Define.CommonDefine.Rarity.Or;
		}

		public static bool IsLegend(this PlayerInfo info)
		{
			return info.legend == 1;
		}

		public static bool IsPitcher(this PlayerInfo info)
		{
			return info.type == 2;
		}

		/// <summary>
		/// The only PlayerInfo check here that accepts null, treating it like an id of zero or
		/// below.
		/// </summary>
		public static bool IsEmpty(this PlayerInfo info)
		{
			return info == null || info.playerId <= 0;
		}

		/// <summary>
		/// 先発してから6日以内かどうか
		/// </summary>
		public static bool IsStartingPitcherRecently(this PlayerInfo info)
		{
			// exchange of 1 to 5 gives true; 0, negative and 6 or more give false.
			if (info != null && 0 < info.exchange && info.exchange < 6)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns false for null; only a remaining value of exactly 0 counts.
		/// </summary>
		public static bool IsContractOut(this PlayerInfo info)
		{
			if (info != null && info.remaining == 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when any study entry has status 0.
		/// </summary>
		public static bool IsStuding(this PlayerInfo info)
		{
			if (info.studyInfoList == null)
			{
				return false;
			}
			return info.studyInfoList.Exists(a => a.status == 0);
		}

		/// <summary>
		/// Returns false when no team info is loaded, and when the record's teamId is 0 or below.
		/// </summary>
		public static bool IsOtherTeam(this PlayerInfo info)
		{
			if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo == null)
			{
				return false;
			}

			return info.teamId > 0 && info.teamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
		}

		public static bool IsLeader(this PlayerInfo info)
		{
			return info.isLeader == 1;
		}

		/// <summary>
		/// Without presentCommentId, presentComment is used directly as the text id. Otherwise
		/// presentReplaceValue must be non-null. It is split on commas, and each of the first four
		/// pieces is looked up as a text id and set into wildcard slots 0 to 3. Any further pieces
		/// are ignored: "a,b,c,d,e" drops "e".
		/// </summary>
		public static string GetPresentCommentText(this PresentBoxInfo present)
		{
			string text = string.Empty;
			if (present.presentCommentId == null)
			{
				text = MonoBehaviourSingleton<TextManager>.Instance.GetText(present.presentComment);
			}
			else
			{
				TextWildCard[] replaces =
				{
					TextWildCard.PRESENT_REPLACE_0,
					TextWildCard.PRESENT_REPLACE_1,
					TextWildCard.PRESENT_REPLACE_2,
					TextWildCard.PRESENT_REPLACE_3,
				};

				var replace_values = present.presentReplaceValue.Split(',');
				for (int i = 0; i < replace_values.Length; i++)
				{
					if (i < replaces.Length)
					{
						var id = replace_values[i];
						MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(replaces[i], MonoBehaviourSingleton<TextManager>.Instance.GetText(id));
					}
				}

				// The wildcards are set first so they are in place when the comment is looked up.
				// They stay set on the shared TextManager after this returns.
				text = MonoBehaviourSingleton<TextManager>.Instance.GetText(present.presentCommentId);
			}
			return text;
		}

		/// <summary>
		/// Only a stored value of exactly 1 counts. A value of 2 gives false.
		/// </summary>
		public static bool IsOccurrenceState(this MiniPlayerInfo info, MiniCardInfo.StateType type)
		{
			return info.IsOccurrenceStateValue(type) == 1;
		}

		public static int IsOccurrenceStateValue(this MiniPlayerInfo info, MiniCardInfo.StateType type)
		{
			// The enum value is the list index; an index beyond the list yields 0 instead of
			// throwing.
			if (info.state.Count <= (int)type)
			{
				return 0;
			}
			return info.state[(int)type];
		}

		public static int GetPower(this MiniPlayerInfo info, Zentenix.Define.Player.BatterParamType type)
		{
			if (info.state.Count <= (int)type)
			{
				return 0;
			}
			return info.capabilities[(int)type];
		}

		public static int GetPower(this MiniPlayerInfo info, Zentenix.Define.Player.PitcherParamType type)
		{
			if (info.state.Count <= (int)type)
			{
				return 0;
			}
			return info.capabilities[(int)type];
		}

		public static bool IsOriginal(this MiniPlayerInfo info)
		{
			return info.type == 2;
		}

		/// <summary>
		/// Pitchers sum speed, power, control, breaking ball and spirit. Physical is added only
		/// when the spec's main position is the plain Pitcher value, not the starting, relief or
		/// closing ones. Batters sum six batting values. The spec is fetched only for pitchers.
		/// </summary>
		public static int GetTotalPower(this MiniPlayerInfo info)
		{
			int val = 0;
			if (info.IsPitcher())
			{
				PlayerSpec spec = info.GetSpec();

				val += info.GetPower(Define.Player.PitcherParamType.BallSpeed);
				val += info.GetPower(Define.Player.PitcherParamType.BallPower);
				val += info.GetPower(Define.Player.PitcherParamType.BallControl);
				val += info.GetPower(Define.Player.PitcherParamType.BreakingBall);

				if (spec.MainPosition == Zentenix.Define.Player.MainPositionType.Pitcher)
				{
					val += info.GetPower(Define.Player.PitcherParamType.Physical);
				}

				val += info.GetPower(Define.Player.PitcherParamType.Spirit);
			}
			else
			{
				val += info.GetPower(Define.Player.BatterParamType.NiceHit);
				val += info.GetPower(Define.Player.BatterParamType.LongHit);
				val += info.GetPower(Define.Player.BatterParamType.Running);
				val += info.GetPower(Define.Player.BatterParamType.Bunt);
				val += info.GetPower(Define.Player.BatterParamType.Defense);
				val += info.GetPower(Define.Player.BatterParamType.Spirit);
			}
			return val;
		}

		/// <summary>
		/// Any of the four pitcher main position values counts; every other value is a fielder.
		/// </summary>
		public static bool IsPitcher(this MiniPlayerInfo info)
		{
			switch (info.mainPosition)
			{
				case (int)Define.Player.MainPositionType.PitcherStarting:
				case (int)Define.Player.MainPositionType.PitcherLifeLine:
				case (int)Define.Player.MainPositionType.PitcherClosing:
				case (int)Define.Player.MainPositionType.Pitcher:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Chooses the spec lookup by IsOriginal: original cards use only originalId, and others
		/// pass both cardId and originalId.
		/// </summary>
		public static PlayerSpec GetSpec(this MiniPlayerInfo info)
		{
			if (info.IsOriginal())
			{
				return MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerSpec(info.originalId);
			}
			else
			{
				return MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(info.cardId, info.originalId);
			}
		}

		/// <summary>
		/// Unlike the PlayerInfo overload, this needs teamInfo loaded and treats a teamId of 0 as
		/// another team.
		/// </summary>
		public static bool IsOtherTeam(this MiniPlayerInfo info)
		{
			return info.teamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
		}

		public static OriginalPlayerInfo ToOriginalPlayerInfo(this OriginalDetail detail)
		{
			var ret = new OriginalPlayerInfo();
			ret.originalPlayerId = detail.originalId;
			ret.familyName = detail.name;
			ret.cardImageId = detail.img;
			ret.hometown = detail.homeTown;

			// DateTime.Parse uses the current culture and throws on a null or unparseable
			// birthDay. Only year, month and day are kept.
			DateTime birthday = DateTime.Parse(detail.birthDay);

			ret.birthYear = birthday.Year;
			ret.birthMonth = birthday.Month;
			ret.birthDay = birthday.Day;
			return ret;
		}

		/// <summary>
		/// Field-by-field copy; managerCardId becomes managerId. Fields not listed keep their
		/// defaults in the new response.
		/// </summary>
		public static ProtocolService.GetManagerInfo.Response Normalize(this ProtocolService.GetGvgManagerInfo.Response response)
		{
			return new ProtocolService.GetManagerInfo.Response()
			{
				status = response.status,
				managerId = response.managerCardId,
				rarity = response.rarity,
				orverlapCount = response.orverlapCount,
				remaining = response.remaining,
				batting = response.batting,
				stolenBase = response.stolenBase,
				bunt = response.bunt,
				pinchHitter = response.pinchHitter,
				startingPitcher = response.startingPitcher,
				contractFlag = response.contractFlag,
				managerEventPower = response.managerEventPower,
				powerupCount = response.powerupCount,
				coach1Id = response.coach1Id,
				coach1Rarity = response.coach1Rarity,
				coach1OverlapCount = response.coach1OverlapCount,
				coach1PowerupCount = response.coach1PowerupCount,
				coach1Remaining = response.coach1Remaining,
				coach1contractFlag = response.coach1contractFlag,
				coach1EventPower = response.coach1EventPower,
				coach2Id = response.coach2Id,
				coach2Rarity = response.coach2Rarity,
				coach2OverlapCount = response.coach2OverlapCount,
				coach2PowerupCount = response.coach2PowerupCount,
				coach2Remaining = response.coach2Remaining,
				coach2contractFlag = response.coach2contractFlag,
				coach2EventPower = response.coach2EventPower,
			};
		}

		/// <summary>
		/// fieldersPower and pitchersPower map to the total power fields; players is assigned
		/// directly.
		/// </summary>
		public static ProtocolService.GetColorEffectedPlayerInfo.Response Normalize(this ProtocolService.GetGvgColorEffectedPlayerInfo.Response response)
		{
			return new ProtocolService.GetColorEffectedPlayerInfo.Response()
			{
				status = response.status,
				totalFielderPower = response.fieldersPower,
				totalPitcherPower = response.pitchersPower,
				players = response.players,
			};
		}

		public static string Dump(this TeamInfo info)
		{
			return "---";
		}

		/// <summary>
		/// With filter off, nothing is excluded. With filter on, every log whose senderType is not
		/// 1 is excluded.
		/// </summary>
		public static bool IsExcluded(this GuildChatLog log, bool filter)
		{
			return filter && log.senderType != 1;
		}
	}
}
