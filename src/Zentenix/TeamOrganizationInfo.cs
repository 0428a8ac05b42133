using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using ExciteMatchCondition = Zentenix.Define.ExciteMatchCondition;

namespace Zentenix
{
	/// <summary>
	/// 編成情報: the team being organised for one game type (CurrentTeam = CommonDefine.GameBattleType as int).
	/// Player holds 25 slots: 0..8 the starting nine in batting order (PositionId = FielderPositionPattern),
	/// 9..13 the bench, 14..19 the starting rotation, 20..22 middle relief, 23 set-up man, 24 closer
	/// (PositionId = PitcherPositionPattern). Player details live in PlayerInfoTable.
	/// </summary>
	[Serializable]
	public class TeamOrganizationInfo
	{
		public const int BatterCounts = 9;
		public const int BenchCounts = 5;
		public const int StarterCounts = 6;
		public const int MiddleCounts = 3;
		public const int FielderCounts = BatterCounts + BenchCounts;
		public const int PitcherCounts = StarterCounts + MiddleCounts + 2;
		public const int PlayerCounts = FielderCounts + PitcherCounts;
		public const int TotalPowerCounts = 15;

		public enum PositionIndex
		{
			StartBatter1th = 0,
			EndBatter9th = 8,
			StartBench1th = 9,
			EndBench5th = 13,
			StartStarter1th = 14,
			EndStarter6th = 19,
			StartMiddle1th = 20,
			EndMiddle3th = 22,
			Setupper = 23,
			Closer = 24,
		}

		public enum ExciteMatchType
		{
			ExciteMatch,
			ExciteMatchSpConditionMatch,
			NPBMatch,
			OrderMatch,
			GekitoJapan,
		}

		public enum CostType
		{
			Catcher,
			InFielder,
			Outfielder,
			DH,
			Bench,
			Starting,
			Relief,
			SetClo,
		}

		public enum BattingLinkageRank
		{
			None,
			C,
			B,
			A,
			S,
		}

		[Serializable]
		public class IdSet
		{
			public long teamId;
			public long playerId;
			public int cardId;
			public long originalId;
			public int PositionId;
			public bool isChanged;
			public bool isMatch;

			public IdSet()
			{
			}

			public IdSet(IdSet src)
			{
				teamId = src.teamId;
				playerId = src.playerId;
				cardId = src.cardId;
				originalId = src.originalId;
				PositionId = src.PositionId;
				isChanged = src.isChanged;
				isMatch = src.isMatch;
			}

			public IdSet(long teamId, long playerId)
			{
				this.teamId = teamId;
				this.playerId = playerId;
			}

			/// <summary>position: the slot's position id; 0 takes the player's own position for gameType.</summary>
			public IdSet(PlayerInfo info, int gameType, int position)
			{
				if (info != null)
				{
					teamId = info.teamId;
					playerId = info.playerId;
					cardId = info.cardId;
					originalId = info.originalPlayerId;
					if (position == 0 && info.position != null && gameType >= 0 && gameType < info.position.Count)
					{
						position = info.position[gameType];
					}
				}
				PositionId = position;
			}

			public bool IsEmpty()
			{
				return playerId == 0;
			}

			public bool IsOtherTeam()
			{
				var model = MonoBehaviourSingleton<ApplicationModel>.Instance;
				if (model.teamInfo == null || teamId <= 0)
				{
					return false;
				}
				return teamId != model.teamInfo.teamId;
			}
		}

		[Serializable]
		public class GvgInfo
		{
			public int EventId;
			public int RentalPlayerLimit;
			public PlayerInfo myRentalFielder;
			public PlayerInfo myRentalPitcher;
			public List<RentablePlayerInfo> guildRentalPlayers = new List<RentablePlayerInfo>();
			public Dictionary<long, string> rentalTeamNameTable = new Dictionary<long, string>();
		}

		[Serializable]
		public class TournamentData
		{
			public long teamId;
			public TournamentInfo tournamentInfo;
		}

		[Serializable]
		public class ExciteData
		{
			public ExciteMatchType Type;
			public int ConditionId = -1;
			public ExciteMatchInfo Info;
		}

		[Serializable]
		public class SpecialEffectData
		{
			public CommonDefine.GameEventType Type;
		}

		public int CurrentTeam;
		public List<IdSet> Player = NewPlayerSlots();
		public Dictionary<string, PlayerInfo> PlayerInfoTable = new Dictionary<string, PlayerInfo>();
		public List<PlayerInfo> PitcherList;
		public List<PlayerInfo> FielderList;
		public bool isChanged;
		public int NextStartPitcher = (int)PositionIndex.StartStarter1th;
		public int[] TotalPower = new int[TotalPowerCounts];
		public int[] FirstTotalPower = new int[TotalPowerCounts];
		public List<int> FirstBattingLinkage = new List<int>();
		public OrderPoint calculatedOrderPoint = new OrderPoint();
		public GvgInfo Gvg = new GvgInfo();
		public TournamentData Tournament = new TournamentData();
		public ExciteData Excite = new ExciteData();
		public SpecialEffectData SpecialEffect = new SpecialEffectData();
		public ManagerInfo Manager;
		public GetTeamTrainingEffectInfo.Response TrainingAdjust;
		public Dictionary<CostType, int> CostByPosition = new Dictionary<CostType, int>();
		public Dictionary<int, int> PitcherCountByCost = new Dictionary<int, int>();
		public Dictionary<int, int> FielderCountByCost = new Dictionary<int, int>();
		public Dictionary<TeamNo, int> PitcherCountByTeam = new Dictionary<TeamNo, int>();
		public Dictionary<TeamNo, int> FielderCountByTeam = new Dictionary<TeamNo, int>();
		HashSet<string> duplicateList = new HashSet<string>();
		/// <summary>Pitchers in the lineup as loaded from the server (team:player keys).</summary>
		List<string> loadedPitchers = new List<string>();

		static List<IdSet> NewPlayerSlots()
		{
			var list = new List<IdSet>();
			for (int i = 0; i < PlayerCounts; i++)
			{
				list.Add(new IdSet(null, 0, IndexToPosition(i)));
			}
			return list;
		}

		static string Key(long teamId, long playerId)
		{
			return teamId + ":" + playerId;
		}

		//--------------------------------------------------------------
		// positions
		//--------------------------------------------------------------

		public static bool IsPitcherIndex(int index)
		{
			return index >= FielderCounts && index < PlayerCounts;
		}

		/// <summary>
		/// Default position id of a slot: 0..8 the field position of that order, bench slots the
		/// substitute kind of the player (Bench without one), pitcher slots their PitcherPositionPattern.
		/// </summary>
		public static int IndexToPosition(int index, PlayerInfo info = null)
		{
			if (index < BatterCounts)
			{
				return index + 1;
			}
			if (index < FielderCounts)
			{
				if (info != null)
				{
					switch ((MainPositionType)info.mainPositionId)
					{
						case MainPositionType.FirstBaseman:
						case MainPositionType.SecondBaseman:
						case MainPositionType.ThirdBaseman:
						case MainPositionType.ShortBaseman:
							return (int)FielderPositionPattern.SubstituteInfield;
						case MainPositionType.Outfielder:
							return (int)FielderPositionPattern.SubstituteOutfield;
					}
				}
				return (int)FielderPositionPattern.Bench;
			}
			if (index <= (int)PositionIndex.EndStarter6th)
			{
				return (int)PitcherPositionPattern.Starting;
			}
			if (index <= (int)PositionIndex.EndMiddle3th)
			{
				return (int)PitcherPositionPattern.MiddleRelief;
			}
			if (index == (int)PositionIndex.Setupper)
			{
				return (int)PitcherPositionPattern.Setupman;
			}
			return (int)PitcherPositionPattern.Closer;
		}

		/// <summary>Rotation number (1..6) of a starter slot; 0 for every other slot.</summary>
		public static int PitcherIndexToRotation(int index)
		{
			if (index >= (int)PositionIndex.StartStarter1th && index <= (int)PositionIndex.EndStarter6th)
			{
				return index - (int)PositionIndex.StartStarter1th + 1;
			}
			return 0;
		}

		/// <summary>Defence sense of a player at a field position (reaction level sum); 0 for DH and bench.</summary>
		public static int GetFielderSenseSum(PlayerInfo info, FielderPositionPattern position)
		{
			if (info == null || info.reactionLevel == null)
			{
				return 0;
			}
			var r = info.reactionLevel;
			switch (position)
			{
				case FielderPositionPattern.Catcher: return ParamSum(r.catcher);
				case FielderPositionPattern.FirstBaseman: return ParamSum(r.firstBase);
				case FielderPositionPattern.SecondBaseman: return ParamSum(r.secondBase);
				case FielderPositionPattern.ThirdBaseman: return ParamSum(r.thirdBase);
				case FielderPositionPattern.ShortBaseman: return ParamSum(r.shortBase);
				case FielderPositionPattern.LeftFielder:
				case FielderPositionPattern.CenterFielder:
				case FielderPositionPattern.RightFielder:
					return ParamSum(r.outfield);
			}
			return 0;
		}

		static int ParamSum(PlayerParam p)
		{
			return p == null ? 0 : PlayerInfoExtends.PlayerParamSum(p);
		}

		/// <summary>Pitching sense of a player for a PitcherPositionPattern.</summary>
		public int GetPitcherSenseValueByPosition(PlayerInfo info, int position)
		{
			if (info == null || info.pitcherAptitude == null)
			{
				return 0;
			}
			switch ((PitcherPositionPattern)position)
			{
				case PitcherPositionPattern.Starting: return ParamSum(info.pitcherAptitude.forerunner);
				case PitcherPositionPattern.MiddleRelief: return ParamSum(info.pitcherAptitude.relay);
				case PitcherPositionPattern.Setupman: return ParamSum(info.pitcherAptitude.setupper);
				case PitcherPositionPattern.Closer: return ParamSum(info.pitcherAptitude.prevention);
			}
			return 0;
		}

		/// <summary>Starting slot (0..8) that plays the given field position; -1 when nobody does.</summary>
		public int GetStartingFielderIndex(FielderPositionPattern position)
		{
			for (int i = 0; i < BatterCounts && i < Player.Count; i++)
			{
				if (Player[i].PositionId == (int)position)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>Batting order (1..9) of the starter at a field position; -1 when empty.</summary>
		public int GetBattingOrderByFielderPosition(int position)
		{
			int index = GetStartingFielderIndex((FielderPositionPattern)position);
			return index < 0 ? -1 : index + 1;
		}

		/// <summary>Field positions where the player's defence sense is good (rank B or better).</summary>
		public List<FielderPositionPattern> GetGoodFielderPosition(PlayerInfo info)
		{
			var list = new List<FielderPositionPattern>();
			for (int p = (int)FielderPositionPattern.Catcher; p <= (int)FielderPositionPattern.RightFielder; p++)
			{
				if (CalculateBattingLinkageRank(GetFielderSenseSum(info, (FielderPositionPattern)p)) >= BattingLinkageRank.B)
				{
					list.Add((FielderPositionPattern)p);
				}
			}
			return list;
		}

		/// <summary>Batting orders (1-based) that suit the player: top 1-2, cleanup 3-5, bottom 6-9.</summary>
		public List<int> GetGoodBattingOrder(PlayerInfo info)
		{
			var list = new List<int>();
			if (info == null || info.battingOrderAptitude == null)
			{
				return list;
			}
			for (int order = 1; order <= BatterCounts; order++)
			{
				if (CalculateBattingLinkageRank(BattingAptitude(info, order - 1)) >= BattingLinkageRank.B)
				{
					list.Add(order);
				}
			}
			return list;
		}

		static int BattingAptitude(PlayerInfo info, int index)
		{
			if (info == null || info.battingOrderAptitude == null)
			{
				return 0;
			}
			if (index < 2) return ParamSum(info.battingOrderAptitude.top);
			if (index < 5) return ParamSum(info.battingOrderAptitude.cleanup);
			return ParamSum(info.battingOrderAptitude.bottom);
		}

		/// <summary>Rank of a sense / aptitude sum: 400 and above C, 500 B, 600 A, 700 S.</summary>
		public BattingLinkageRank CalculateBattingLinkageRank(int value)
		{
			if (value >= 700) return BattingLinkageRank.S;
			if (value >= 600) return BattingLinkageRank.A;
			if (value >= 500) return BattingLinkageRank.B;
			if (value >= 400) return BattingLinkageRank.C;
			return BattingLinkageRank.None;
		}

		public static Color GetBatteryFitValueToColor(int value)
		{
			if (value <= TrainingInfo.BatteryFitPointMin)
			{
				return new Color(0.5f, 0.5f, 0.5f, 1f);
			}
			float t = Mathf.Clamp01((value - TrainingInfo.BatteryFitPointMin) / 150f);
			return Color.Lerp(new Color(0.2f, 0.4f, 1f, 1f), new Color(1f, 0.3f, 0.2f, 1f), t);
		}

		//--------------------------------------------------------------
		// player table
		//--------------------------------------------------------------

		public PlayerInfo GetPlayerInfoTable(IdSet set)
		{
			PlayerInfo info;
			TryGetValuePlayerInfoTable(set, out info);
			return info;
		}

		public bool TryGetValuePlayerInfoTable(IdSet set, out PlayerInfo info)
		{
			info = null;
			if (set == null)
			{
				return false;
			}
			return PlayerInfoTable.TryGetValue(Key(set.teamId, set.playerId), out info);
		}

		public void SetPlayerInfoTable(PlayerInfo info)
		{
			if (info != null)
			{
				PlayerInfoTable[Key(info.teamId, info.playerId)] = info;
			}
		}

		public void SetPlayerInfoTable(IdSet set, PlayerInfo info)
		{
			PlayerInfoTable[Key(set.teamId, set.playerId)] = info;
		}

		/// <summary>Players of all filled slots, in slot order.</summary>
		public List<PlayerInfo> GetPlayerInfoList()
		{
			var list = new List<PlayerInfo>();
			foreach (var set in Player)
			{
				var info = GetPlayerInfoTable(set);
				if (info != null)
				{
					list.Add(info);
				}
			}
			return list;
		}

		public List<long> GetPlayerIdList()
		{
			return Player.Where(a => a.playerId != 0).Select(a => a.playerId).ToList();
		}

		/// <summary>Replaces stored player details with newer ones (same team and player id).</summary>
		public void UpdatePlayerInfo(List<PlayerInfo> players)
		{
			if (players == null) return;
			foreach (var info in players)
			{
				string key = Key(info.teamId, info.playerId);
				if (PlayerInfoTable.ContainsKey(key))
				{
					PlayerInfoTable[key] = info;
				}
			}
			CalculateTotalPower();
		}

		/// <summary>Only one leader among fielders and one among pitchers: setting one clears the others of that kind.</summary>
		public void SetLeader(PlayerInfo info, bool isLeader)
		{
			if (info == null) return;
			if (isLeader)
			{
				bool pitcher = info.IsPitcher();
				foreach (var other in PlayerInfoTable.Values)
				{
					if (other != null && other != info && other.IsPitcher() == pitcher)
					{
						other.isLeader = 0;
					}
				}
			}
			info.isLeader = isLeader ? 1 : 0;
		}

		/// <summary>The slot holding this player, or null when the player is not in the team.</summary>
		public IdSet IsFirstTeam(PlayerInfo info)
		{
			if (info == null) return null;
			return Player.FirstOrDefault(a => a.playerId != 0 && a.playerId == info.playerId && (a.teamId == info.teamId || a.teamId == 0 || info.teamId == 0));
		}

		public void SetManagerInfo(ManagerInfo manager)
		{
			Manager = manager;
		}

		public void SetSpecialEffectGameEventType(CommonDefine.GameEventType type)
		{
			SpecialEffect.Type = type;
		}

		public bool IsSpecialEffectPlayer(PlayerInfo info)
		{
			return IsSpecialEffectPlayer(SpecialEffect.Type, info);
		}

		/// <summary>A player boosted for the event the team is organised for.</summary>
		public static bool IsSpecialEffectPlayer(CommonDefine.GameEventType type, PlayerInfo info)
		{
			if (info == null || (int)type == 0)
			{
				return false;
			}
			return info.gameEventType == (int)type && info.isEnabledEventPower > 0;
		}

		//--------------------------------------------------------------
		// loading
		//--------------------------------------------------------------

		static List<PlayerInfo> Infos(List<MiniPlayerInfo> list)
		{
			return list == null ? new List<PlayerInfo>() : MiniCardInfo.ToPlayerInfos(list);
		}

		static PlayerInfo Info(MiniPlayerInfo info)
		{
			return info == null ? null : MiniCardInfo.ToPlayerInfo(info);
		}

		void ClearSlots()
		{
			Player = NewPlayerSlots();
			PlayerInfoTable.Clear();
		}

		void PutSlot(int index, PlayerInfo info, int position)
		{
			// 空き枠（playerId が 0 以下）はそのまま
			if (info == null || info.playerId <= 0 || index >= Player.Count) return;
			var set = new IdSet(info, CurrentTeam, position);
			// position 0: the player's own position in this game, else the slot's default
			if (set.PositionId <= 0)
			{
				set.PositionId = IndexToPosition(index, info);
			}
			Player[index] = set;
			SetPlayerInfoTable(info);
		}

		void PutFielders(List<PlayerInfo> fielders, List<PlayerInfo> bench)
		{
			if (fielders != null)
			{
				// 野手は打順どおりに届く
				for (int i = 0; i < fielders.Count && i < BatterCounts; i++)
				{
					PutSlot(i, fielders[i], 0);
				}
			}
			if (bench != null)
			{
				for (int i = 0; i < bench.Count && i < BenchCounts; i++)
				{
					PutSlot(BatterCounts + i, bench[i], 0);
				}
			}
		}

		void PutPitchers(List<PlayerInfo> starters, List<PlayerInfo> middle, PlayerInfo setupper, PlayerInfo closer, int currentRotation)
		{
			if (starters != null)
			{
				for (int i = 0; i < starters.Count && i < StarterCounts; i++)
				{
					PutSlot((int)PositionIndex.StartStarter1th + i, starters[i], (int)PitcherPositionPattern.Starting);
				}
			}
			if (middle != null)
			{
				for (int i = 0; i < middle.Count && i < MiddleCounts; i++)
				{
					PutSlot((int)PositionIndex.StartMiddle1th + i, middle[i], (int)PitcherPositionPattern.MiddleRelief);
				}
			}
			PutSlot((int)PositionIndex.Setupper, setupper, (int)PitcherPositionPattern.Setupman);
			PutSlot((int)PositionIndex.Closer, closer, (int)PitcherPositionPattern.Closer);
			NextStartPitcher = (int)PositionIndex.StartStarter1th + ((currentRotation > 0 && currentRotation <= StarterCounts) ? currentRotation - 1 : 0);
		}

		void FinishLoad(OrderPoint orderPoint)
		{
			isChanged = false;
			if (orderPoint != null)
			{
				calculatedOrderPoint = orderPoint;
			}
			loadedPitchers = Player.Skip(FielderCounts).Where(a => a.playerId != 0).Select(a => Key(a.teamId, a.playerId)).ToList();
			CalculateTotalPower();
			Array.Copy(TotalPower, FirstTotalPower, TotalPowerCounts);
			FirstBattingLinkage = CalculateBattingLinkage();
			UpdateDuplicateList();
		}

		public void UpdateFirstTeam(GetFirstTeamList.Response response)
		{
			if (response == null) return;
			ClearSlots();
			PutFielders(response.fieldPlayers, response.benchPlayers);
			PutPitchers(response.pitchers, response.middleRelievers, response.setupper, response.prevention, response.currentRotation);
			FinishLoad(response.orderPointInfo);
		}

		public void UpdateFirstTeam(GetMiniFirstTeamList.Response response)
		{
			if (response == null) return;
			ClearSlots();
			PutFielders(Infos(response.fieldPlayers), Infos(response.benchPlayers));
			PutPitchers(Infos(response.pitchers), Infos(response.middleRelievers),
				Info(response.setupper), Info(response.prevention), response.currentRotation);
			FinishLoad(response.orderPointInfo);
		}

		public void UpdateFirstTeam(GetGvgOrderInfo.Response response)
		{
			if (response == null) return;
			ClearSlots();
			Gvg.RentalPlayerLimit = response.rentalPlayerNumLimit;
			PutFielders(Infos(response.fielders), Infos(response.benchPlayers));
			PutPitchers(Infos(response.starters), Infos(response.relievers),
				Info(response.setupper), Info(response.closer), 0);
			FinishLoad(response.orderPointInfo);
		}

		/// <summary>A saved my-set lineup; the rotation position is not part of it and is kept.</summary>
		public void UpdateFirstTeam(GetMySetFirstTeamList.Response response)
		{
			if (response == null) return;
			int nextStartPitcher = NextStartPitcher;
			ClearSlots();
			PutFielders(Infos(response.fieldPlayers), Infos(response.benchPlayers));
			PutPitchers(Infos(response.pitchers), Infos(response.middleRelievers),
				Info(response.setupper), Info(response.prevention), 0);
			NextStartPitcher = nextStartPitcher;
			FinishLoad(response.orderPointInfo);
		}

		/// <summary>Takes over the lineup (slots and player details) of another organisation, e.g. a proposal or a my-set.</summary>
		public void UpdateFirstTeam(TeamOrganizationInfo other)
		{
			if (other == null) return;
			Player = other.Player.Select(a => new IdSet(a)).ToList();
			PlayerInfoTable = new Dictionary<string, PlayerInfo>(other.PlayerInfoTable);
			NextStartPitcher = other.NextStartPitcher;
			isChanged = other.isChanged || Player.Any(a => a.isChanged);
			CalculateTotalPower();
		}

		public void UpdatePitcherList(List<PlayerInfo> list)
		{
			PitcherList = list;
		}

		public void UpdatePitcherList(GetGvgPitchers.Response response)
		{
			PitcherList = response == null ? null : Infos(response.players);
		}

		public void UpdatePitcherList(GetMiniPitchersList.Response response)
		{
			PitcherList = response == null ? null : Infos(response.pitchers);
		}

		public void UpdateFielderList(List<PlayerInfo> list)
		{
			FielderList = list;
		}

		public void UpdateFielderList(GetGvgFielders.Response response)
		{
			FielderList = response == null ? null : Infos(response.players);
		}

		public void UpdateFielderList(GetMiniFieldPlayersList.Response response)
		{
			FielderList = response == null ? null : Infos(response.fieldPlayers);
		}

		public void UpdateTrainingAdjust(GetTeamTrainingEffectInfo.Response response)
		{
			TrainingAdjust = response;
		}

		public void UpdateOrderPoint(OrderPoint orderPoint)
		{
			if (orderPoint != null)
			{
				calculatedOrderPoint = orderPoint;
			}
		}

		/// <summary>Records the names of rental teams from the guild; returns the rental team ids still without a name.</summary>
		public List<long> UpdateRentalTeamName(GetGvgOwnGuildInfo.Response response)
		{
			if (response != null && response.guildMembers != null)
			{
				foreach (var member in response.guildMembers)
				{
					Gvg.rentalTeamNameTable[member.teamId] = member.teamName;
				}
			}
			var unknown = new List<long>();
			foreach (var set in Player)
			{
				if (set.playerId != 0 && set.IsOtherTeam() && !Gvg.rentalTeamNameTable.ContainsKey(set.teamId) && !unknown.Contains(set.teamId))
				{
					unknown.Add(set.teamId);
				}
			}
			return unknown;
		}

		public void AddRentalTeamName(List<TeamNameInfo> list)
		{
			if (list == null) return;
			foreach (var name in list)
			{
				Gvg.rentalTeamNameTable[name.id] = name.name;
			}
		}

		public string RentalTeamName(long teamId)
		{
			string name;
			return Gvg.rentalTeamNameTable.TryGetValue(teamId, out name) ? name : string.Empty;
		}

		public void ResetChangeMarker()
		{
			foreach (var set in Player)
			{
				set.isChanged = false;
			}
			isChanged = false;
		}

		//--------------------------------------------------------------
		// changing the lineup
		//--------------------------------------------------------------

		void MarkChanged(int index)
		{
			Player[index].isChanged = true;
			isChanged = true;
		}

		/// <summary>
		/// Puts a player (or nobody, for null) into a slot; if he already holds another slot, the two
		/// slots swap. The slot keeps its position, except a bench slot without keepPosition, which takes
		/// the player's substitute kind.
		/// </summary>
		public void ChangePlayerByOrder(int index, PlayerInfo info, bool keepPosition = false)
		{
			if (index < 0 || index >= Player.Count) return;
			var current = Player[index];
			if (info != null)
			{
				int from = Player.FindIndex(a => a != current && a.playerId == info.playerId && a.teamId == info.teamId && a.playerId != 0);
				if (from >= 0)
				{
					var moved = new IdSet(current);
					moved.PositionId = Player[from].PositionId;
					if (from >= BatterCounts && from < FielderCounts)
					{
						moved.PositionId = IndexToPosition(from, GetPlayerInfoTable(current));
					}
					Player[from] = moved;
					MarkChanged(from);
				}
			}
			// 枠の守備位置を引き継ぐ（keepPosition でない控え枠は選手に合わせる）
			int position = current.PositionId;
			if (!keepPosition && index >= BatterCounts && index < FielderCounts)
			{
				position = IndexToPosition(index, info);
			}
			var set = info == null ? new IdSet(null, CurrentTeam, position) : new IdSet(info, CurrentTeam, position);
			Player[index] = set;
			SetPlayerInfoTable(info);
			MarkChanged(index);
			UpdateDuplicateList();
		}

		/// <summary>Puts a player in the field position held by the given batting order (1-based); returns the slot changed.</summary>
		public int ChangePlayerByFielderPosition(int position, int battingOrder, PlayerInfo info)
		{
			int index = GetStartingFielderIndex((FielderPositionPattern)position);
			if (index < 0)
			{
				index = (battingOrder > 0) ? battingOrder - 1 : -1;
			}
			if (index < 0) return -1;
			ChangePlayerByOrder(index, info);
			Player[index].PositionId = position;
			return index;
		}

		/// <summary>Bench player replacement coming from the backup list (no swap position bookkeeping for starters).</summary>
		public void ChangePlayerByOrderFromBackup(int index, PlayerInfo info, bool keepPosition)
		{
			ChangePlayerByOrder(index, info, keepPosition);
		}

		/// <summary>Swaps two batting orders (0-based); each player takes his field position with him.</summary>
		public void ChangeBattingOrder(int a, int b)
		{
			if (a < 0 || b < 0 || a >= BatterCounts || b >= BatterCounts || a == b) return;
			var tmp = Player[a];
			Player[a] = Player[b];
			Player[b] = tmp;
			MarkChanged(a);
			MarkChanged(b);
		}

		/// <summary>
		/// Rental players that can no longer be rented are replaced by the player the same guild
		/// member offers now (fielder for a fielder slot, pitcher for a pitcher slot), or the slot is
		/// emptied when the member offers none; true when something changed.
		/// </summary>
		public bool ChangeAlternateRentalPlayer(List<PlayerInfo> notRentable)
		{
			if (notRentable == null || notRentable.Count == 0) return false;
			bool changed = false;
			for (int i = 0; i < PlayerCounts && i < Player.Count; i++)
			{
				var set = Player[i];
				if (set.playerId == 0 || !notRentable.Any(a => a.playerId == set.playerId && a.teamId == set.teamId))
				{
					continue;
				}
				PlayerInfo alternate = null;
				var member = Gvg.guildRentalPlayers != null ? Gvg.guildRentalPlayers.FirstOrDefault(m => m.teamId == set.teamId) : null;
				if (member != null)
				{
					var offered = Infos(IsPitcherIndex(i) ? member.pitchers : member.fielders);
					alternate = offered.FirstOrDefault(a => a.playerId > 0 && IsFirstTeam(a) == null);
				}
				ChangePlayerByOrder(i, alternate, true);
				changed = true;
			}
			return changed;
		}

		//--------------------------------------------------------------
		// checks
		//--------------------------------------------------------------

		public bool CheckEmpty()
		{
			bool f, p, b;
			CheckEmpty(out f, out p, out b);
			return f || p;
		}

		public void CheckEmpty(out bool isEmptyFielder, out bool isEmptyPitcher, out bool isEmptyFielderBench)
		{
			isEmptyFielder = Player.Take(BatterCounts).Any(a => a.playerId == 0);
			isEmptyFielderBench = Player.Skip(BatterCounts).Take(BenchCounts).Any(a => a.playerId == 0);
			isEmptyPitcher = Player.Skip(FielderCounts).Take(PitcherCounts).Any(a => a.playerId == 0);
		}

		public void UpdateDuplicateList()
		{
			duplicateList.Clear();
			var seen = new HashSet<string>();
			foreach (var set in Player)
			{
				if (set.playerId == 0) continue;
				var info = GetPlayerInfoTable(set);
				// 同一人物（カードの版違いを含む）の重複
				string key = info != null ? DuplicateKey(info) : "p" + Key(set.teamId, set.playerId);
				if (!seen.Add(key))
				{
					duplicateList.Add(key);
				}
			}
		}

		/// <summary>One person may be in the team once: cards of the same person (any version) share a key.</summary>
		static string DuplicateKey(PlayerInfo info)
		{
			if (info.cardId != 0)
			{
				var spec = PlayerInfoExtends.GetPlayerSpec(info);
				if (spec != null && spec.PersonalId > 0)
				{
					return "person" + spec.PersonalId;
				}
				return "c" + info.cardId;
			}
			return "o" + info.originalPlayerId + ":" + Key(info.teamId, info.playerId);
		}

		public bool IsDuplicatePlayer(PlayerInfo info)
		{
			return info != null && duplicateList.Contains(DuplicateKey(info));
		}

		public bool IsDuplicateEntryPlayer()
		{
			UpdateDuplicateList();
			return duplicateList.Count > 0;
		}

		public bool IsRentalDuplicateEntryPlayer()
		{
			var keys = new HashSet<string>();
			foreach (var set in Player)
			{
				if (set.playerId == 0 || !set.IsOtherTeam()) continue;
				var info = GetPlayerInfoTable(set);
				if (info != null && !keys.Add(DuplicateKey(info)))
				{
					return true;
				}
			}
			return false;
		}

		public int RentalPlayerCount()
		{
			return Player.Count(a => a.playerId != 0 && a.IsOtherTeam());
		}

		public bool IsRentalPlayerCountOver()
		{
			return RentalPlayerCount() > Gvg.RentalPlayerLimit;
		}

		/// <summary>True when the player is one of the two players the user registered for rental.</summary>
		public bool IsRegisteredRental(long playerId)
		{
			return (Gvg.myRentalFielder != null && Gvg.myRentalFielder.playerId == playerId)
				|| (Gvg.myRentalPitcher != null && Gvg.myRentalPitcher.playerId == playerId);
		}

		List<PlayerInfo> RentablePlayers()
		{
			var list = new List<PlayerInfo>();
			if (Gvg.guildRentalPlayers == null) return list;
			foreach (var member in Gvg.guildRentalPlayers)
			{
				if (member.fielders != null) list.AddRange(Infos(member.fielders));
				if (member.pitchers != null) list.AddRange(Infos(member.pitchers));
			}
			return list;
		}

		/// <summary>Rental players in the lineup who are no longer offered by the guild.</summary>
		public List<PlayerInfo> GetNotRentablePlayers()
		{
			var rentable = RentablePlayers();
			var list = new List<PlayerInfo>();
			foreach (var set in Player)
			{
				if (set.playerId == 0 || !set.IsOtherTeam()) continue;
				if (!rentable.Any(a => a.playerId == set.playerId && a.teamId == set.teamId))
				{
					var info = GetPlayerInfoTable(set);
					if (info != null) list.Add(info);
				}
			}
			return list;
		}

		/// <summary>
		/// The user's own rental slots (fielder, pitcher) that no player is registered for, so the
		/// guild cannot rent one from this team; an empty list when both are registered.
		/// </summary>
		public List<PlayerInfo> GetNotRentableBackupPlayers()
		{
			var list = new List<PlayerInfo>();
			foreach (var info in new[] { Gvg.myRentalFielder, Gvg.myRentalPitcher })
			{
				if (info == null || info.playerId <= 0)
				{
					list.Add(info ?? new PlayerInfo());
				}
			}
			return list;
		}

		/// <summary>
		/// Order setting for a DefensePosition (0..8 field positions, then the bench and pitcher
		/// slots in slot order); null when nobody holds it.
		/// </summary>
		public GvgOrderSetting GetPlayerGvgOrderSetting(CommonDefine.DefensePosition position)
		{
			int index = (int)position;
			int battingOrder = 0;
			if (index < BatterCounts)
			{
				index = GetStartingFielderIndex((FielderPositionPattern)(index + 1));
				battingOrder = index + 1;
			}
			if (index < 0 || index >= Player.Count || Player[index].playerId == 0)
			{
				return null;
			}
			return new GvgOrderSetting() {
				teamId = Player[index].teamId,
				playerId = Player[index].playerId,
				position = Player[index].PositionId,
				battingOrder = battingOrder,
			};
		}

		public bool IsCostOver()
		{
			var point = CalculateTotalCost();
			return point.maxcost > 0 && point.cost > point.maxcost;
		}

		/// <summary>
		/// A rotation starter would start again within six days of his last start (he will slump):
		/// the starter g games after the next one has rested exchange + g days by his turn.
		/// </summary>
		public bool IsHardUsePitcher()
		{
			for (int r = 0; r < StarterCounts; r++)
			{
				if (IsHardUseStarter(r)) return true;
			}
			return false;
		}

		/// <summary>The next starter himself started within six days, so the slump comes in the very next game.</summary>
		public bool IsHardUsePitcherSlumpImmediately()
		{
			int next = NextStartPitcher - (int)PositionIndex.StartStarter1th;
			return next >= 0 && next < StarterCounts && IsHardUseStarter(next);
		}

		bool IsHardUseStarter(int rotation)
		{
			int index = (int)PositionIndex.StartStarter1th + rotation;
			if (index >= Player.Count || Player[index].playerId == 0) return false;
			var info = GetPlayerInfoTable(Player[index]);
			if (info == null || info.exchange <= 0) return false;
			int next = NextStartPitcher - (int)PositionIndex.StartStarter1th;
			if (next < 0 || next >= StarterCounts) next = 0;
			int gamesAhead = (rotation - next + StarterCounts) % StarterCounts;
			return info.exchange + gamesAhead < 6;
		}

		/// <summary>
		/// A pitcher of the loaded lineup who already started today (one day since his start,
		/// counted as in IsStartingPitcherRecently) has been taken out of the lineup.
		/// </summary>
		public bool IsRemovedPitcherTodayStartingAlready()
		{
			var now = new HashSet<string>(Player.Where(a => a.playerId != 0).Select(a => Key(a.teamId, a.playerId)));
			foreach (var key in loadedPitchers)
			{
				PlayerInfo info;
				if (!now.Contains(key) && PlayerInfoTable.TryGetValue(key, out info) && info != null && info.exchange == 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>A player in the lineup whose contract has run out (PlayerInfo.IsContractOut).</summary>
		public bool IsContractOut()
		{
			foreach (var set in Player)
			{
				if (set.playerId == 0) continue;
				var info = GetPlayerInfoTable(set);
				if (info != null && info.IsContractOut())
				{
					return true;
				}
			}
			return false;
		}

		//--------------------------------------------------------------
		// power, cost, linkage
		//--------------------------------------------------------------

		/// <summary>
		/// TotalPower[0] fielders (slots 0..8), [1..6] their Hit..F_Spilit sums; [7] pitchers (14..24),
		/// [8..13] their BallSpeed..P_Spilit sums; [14] the whole team.
		/// </summary>
		public void CalculateTotalPower()
		{
			var power = new int[TotalPowerCounts];
			for (int i = 0; i < Player.Count && i < PlayerCounts; i++)
			{
				if (i >= BatterCounts && i < FielderCounts) continue;
				var info = GetPlayerInfoTable(Player[i]);
				if (info == null) continue;
				var ex = new PlayerInfoExtends(info);
				foreach (var cap in ex.playerCapabilities)
				{
					int t = (int)cap.type;
					if (t >= 1 && t <= 6) power[t] += cap.CapabilitySum;
					else if (t >= 7 && t <= 12) power[t + 1] += cap.CapabilitySum;
				}
				if (i < BatterCounts) power[0] += ex.PlayerPower();
				else power[7] += ex.PlayerPower();
			}
			power[14] = power[0] + power[7];
			TotalPower = power;
		}

		public OrderPoint CalculateTotalCost()
		{
			return CalculateTotalCost(-1, -1, -1);
		}

		/// <summary>
		/// Sums card costs of the 25 slots into calculatedOrderPoint.cost and the per-position, per-cost
		/// and per-team counts. teamType/overAge/underAge (-1 = none) mark the players matching a
		/// tournament condition (isMatch).
		/// </summary>
		public OrderPoint CalculateTotalCost(int teamType, int overAge, int underAge)
		{
			CostByPosition = new Dictionary<CostType, int>();
			foreach (CostType c in Enum.GetValues(typeof(CostType))) CostByPosition[c] = 0;
			PitcherCountByCost = new Dictionary<int, int>();
			FielderCountByCost = new Dictionary<int, int>();
			for (int c = 0; c <= 10; c++) { PitcherCountByCost[c] = 0; FielderCountByCost[c] = 0; }
			PitcherCountByTeam = new Dictionary<TeamNo, int>();
			FielderCountByTeam = new Dictionary<TeamNo, int>();
			foreach (TeamNo t in Enum.GetValues(typeof(TeamNo))) { PitcherCountByTeam[t] = 0; FielderCountByTeam[t] = 0; }

			int total = 0, legend = 0, original = 0;
			for (int i = 0; i < Player.Count && i < PlayerCounts; i++)
			{
				var set = Player[i];
				var info = GetPlayerInfoTable(set);
				set.isMatch = false;
				if (info == null) continue;
				var spec = PlayerInfoExtends.GetPlayerSpec(info);
				int cost = spec != null ? spec.Cost : 0;
				total += cost;
				if (info.legend != 0) legend++;
				if (info.originalPlayerId != 0) original++;
				var type = CostTypeOf(i, set.PositionId);
				CostByPosition[type] += cost;
				var counts = IsPitcherIndex(i) ? PitcherCountByCost : FielderCountByCost;
				if (counts.ContainsKey(cost)) counts[cost]++;
				if (spec != null)
				{
					var teams = IsPitcherIndex(i) ? PitcherCountByTeam : FielderCountByTeam;
					if (teams.ContainsKey(spec.TeamNumber)) teams[spec.TeamNumber]++;
					set.isMatch = teamType >= 0 && (int)spec.TeamNumber == teamType;
				}
			}
			if (calculatedOrderPoint == null) calculatedOrderPoint = new OrderPoint();
			calculatedOrderPoint.cost = total;
			calculatedOrderPoint.legend = legend;
			calculatedOrderPoint.original = original;
			calculatedOrderPoint.legendOver = calculatedOrderPoint.legendMax > 0 && legend > calculatedOrderPoint.legendMax;
			calculatedOrderPoint.originalOver = calculatedOrderPoint.originalMax > 0 && original > calculatedOrderPoint.originalMax;
			calculatedOrderPoint.team = teamType;
			calculatedOrderPoint.overAge = overAge;
			calculatedOrderPoint.underAge = underAge;
			return calculatedOrderPoint;
		}

		static CostType CostTypeOf(int index, int positionId)
		{
			if (index >= BatterCounts && index < FielderCounts) return CostType.Bench;
			if (IsPitcherIndex(index))
			{
				if (positionId == (int)PitcherPositionPattern.Starting) return CostType.Starting;
				if (positionId == (int)PitcherPositionPattern.MiddleRelief) return CostType.Relief;
				return CostType.SetClo;
			}
			switch ((FielderPositionPattern)positionId)
			{
				case FielderPositionPattern.Catcher: return CostType.Catcher;
				case FielderPositionPattern.LeftFielder:
				case FielderPositionPattern.CenterFielder:
				case FielderPositionPattern.RightFielder: return CostType.Outfielder;
				case FielderPositionPattern.DH: return CostType.DH;
			}
			return CostType.InFielder;
		}

		/// <summary>Does the lineup fulfil an excite-match condition (team count, players per team, cost)?</summary>
		public bool ConditionCheck(ExciteMatchConditionSpec spec)
		{
			if (spec == null) return true;
			CalculateTotalCost();
			int pos, pit;
			MatchedPlayerNum(spec, out pos, out pit);
			switch ((ExciteMatchCondition.Type)spec.Type)
			{
				case ExciteMatchCondition.Type.Teamnum:
					return FielderCountByTeam.Keys.Count(t => FielderCountByTeam[t] + PitcherCountByTeam[t] > 0) >= spec.TeamNum;
				case ExciteMatchCondition.Type.Teamplayernum:
					return FielderCountByTeam.Keys.Where(t => FielderCountByTeam[t] + PitcherCountByTeam[t] > 0)
						.All(t => FielderCountByTeam[t] + PitcherCountByTeam[t] <= spec.PlayerNum);
				case ExciteMatchCondition.Type.Playercost:
				case ExciteMatchCondition.Type.Totalcost:
					return calculatedOrderPoint.cost <= spec.Cost;
				case ExciteMatchCondition.Type.Totalplayernum:
					return pos + pit >= spec.PlayerNum;
			}
			return false;
		}

		/// <summary>Counts fielders and pitchers inside the condition's player scope.</summary>
		public void MatchedPlayerNum(ExciteMatchConditionSpec spec, out int posSum, out int pitcherSum)
		{
			posSum = 0;
			pitcherSum = 0;
			var scope = spec == null ? ExciteMatchCondition.Playerscope.All : (ExciteMatchCondition.Playerscope)spec.PlayerScope;
			for (int i = 0; i < Player.Count && i < PlayerCounts; i++)
			{
				var set = Player[i];
				if (set.playerId == 0) continue;
				var type = CostTypeOf(i, set.PositionId);
				bool inScope;
				switch (scope)
				{
					case ExciteMatchCondition.Playerscope.Fielder: inScope = !IsPitcherIndex(i); break;
					case ExciteMatchCondition.Playerscope.Pitcher: inScope = IsPitcherIndex(i); break;
					case ExciteMatchCondition.Playerscope.Infielder: inScope = type == CostType.InFielder; break;
					case ExciteMatchCondition.Playerscope.Outfielder: inScope = type == CostType.Outfielder; break;
					case ExciteMatchCondition.Playerscope.Benchplayer: inScope = type == CostType.Bench; break;
					case ExciteMatchCondition.Playerscope.Forerunner: inScope = type == CostType.Starting; break;
					case ExciteMatchCondition.Playerscope.Relief: inScope = type == CostType.Relief || type == CostType.SetClo; break;
					default: inScope = true; break;
				}
				if (!inScope) continue;
				if (IsPitcherIndex(i)) pitcherSum++; else posSum++;
			}
		}

		/// <summary>
		/// Batting linkage of the nine orders: the batter's aptitude for his part of the order
		/// (top/cleanup/bottom) above the C line, plus the training adjustment when one is loaded.
		/// </summary>
		public List<int> CalculateBattingLinkage()
		{
			var list = new List<int>();
			for (int i = 0; i < BatterCounts; i++)
			{
				var info = i < Player.Count ? GetPlayerInfoTable(Player[i]) : null;
				int value = 0;
				if (info != null)
				{
					value = (BattingAptitude(info, i) - 400) / 10 + info.battingLinkageBonus;
					if (value < TrainingInfo.BatteryFitPointMin) value = TrainingInfo.BatteryFitPointMin;
				}
				if (TrainingAdjust != null && TrainingAdjust.fielderEffectInfos != null && i < TrainingAdjust.fielderEffectInfos.Count)
				{
					value += TrainingAdjust.fielderEffectInfos[i].battingLinkage;
				}
				list.Add(value);
			}
			return list;
		}

		/// <summary>
		/// Battery fit of a pitcher with the starting catcher: pitcher's sense for the position
		/// plus the catcher's defence, scaled; the training value for the slot is added when loaded.
		/// </summary>
		public int CalculateBatteryFit(int index, PlayerInfo pitcher, PlayerSpec spec, int position, PlayerInfo catcher)
		{
			if (pitcher == null) return TrainingInfo.BatteryFitPointMin;
			if (catcher == null)
			{
				int ci = GetStartingFielderIndex(FielderPositionPattern.Catcher);
				catcher = ci >= 0 ? GetPlayerInfoTable(Player[ci]) : null;
			}
			int sense = GetPitcherSenseValueByPosition(pitcher, position);
			int catcherSense = GetFielderSenseSum(catcher, FielderPositionPattern.Catcher);
			int value = (sense - 400) / 10 + (catcherSense - 400) / 10;
			if (TrainingAdjust != null && TrainingAdjust.pitcherEffectInfos != null)
			{
				var adjust = TrainingAdjust.pitcherEffectInfos.FirstOrDefault(a => a.index == index - FielderCounts);
				if (adjust != null) value += adjust.batteryFit;
			}
			return Math.Max(TrainingInfo.BatteryFitPointMin, value);
		}

		/// <summary>Battery fit of the 11 pitcher slots in order (BatteryFitPointMin for empty slots).</summary>
		public List<int> CalculateBatteryFitAll()
		{
			var list = new List<int>();
			for (int i = FielderCounts; i < PlayerCounts; i++)
			{
				var info = i < Player.Count ? GetPlayerInfoTable(Player[i]) : null;
				var spec = info == null ? null : PlayerInfoExtends.GetPlayerSpec(info);
				list.Add(CalculateBatteryFit(i, info, spec, IndexToPosition(i), null));
			}
			return list;
		}

		//--------------------------------------------------------------
		// debug
		//--------------------------------------------------------------

		[System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
		public void DebugLogPlayers()
		{
			for (int i = 0; i < Player.Count; i++)
			{
				var set = Player[i];
				Debug.Log(string.Format("[{0}] team:{1} player:{2} card:{3} pos:{4} changed:{5}", i, set.teamId, set.playerId, set.cardId, set.PositionId, set.isChanged));
			}
		}

		[System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
		public static void DebugLogPlayersList(List<PlayerInfo> players)
		{
			if (players == null) return;
			foreach (var info in players)
			{
				Debug.Log(string.Format("team:{0} player:{1} card:{2} pos:{3}", info.teamId, info.playerId, info.cardId, info.positionId));
			}
		}

		[System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
		public static void DebugLogPlayersList(List<MiniPlayerInfo> players)
		{
			DebugLogPlayersList(Infos(players));
		}
	}
}
