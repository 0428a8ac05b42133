/*
 * Builds a team lineup automatically from a team's pitchers and fielders, then writes the result
 * back into the team's organization data. Candidates come from the constructor's team and are
 * sorted by evaluation value. In one tournament mode the best designated-hitter candidate is
 * placed first. The top remaining player is then locked into their first allowed slot. Two passes
 * fill all 25 slots while respecting per-team original and legend limits and personal-id
 * uniqueness. If total cost exceeds the cap, recently placed players are swapped for cheaper ones;
 * batting order is then set and the result is cached per emphasis type.
 */
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using System.Linq;
using Zentenix.Define.Player;
using UnityEngine;

namespace Zentenix
{

	public class RandomOrganizationBase
	{
		/// <summary>
		/// 野球ポジション
		/// </summary>
		public enum DefensePosition
		{
			/// <summary>
			/// Values 1 to 11 are pitching slots, 12 to 20 are the eight fielding positions plus
			/// DH, and 21 to 25 are bench slots; several methods test these numeric ranges
			/// directly.
			/// </summary>
			Starter_1 = 1,
			Starter_2 = 2,
			Starter_3 = 3,
			Starter_4 = 4,
			Starter_5 = 5,
			Starter_6 = 6,
			Middle_1 = 7,
			Middle_2 = 8,
			Middle_3 = 9,
			SetUpper = 10,
			Closer = 11,
			Catcher = 12,
			FirstBaseman = 13,
			SecondBaseman = 14,
			ThirdBaseman = 15,
			ShortBaseman = 16,
			Outfielder_Left = 17,
			Outfielder_Center = 18,
			Outfielder_Rignt = 19,
			DH = 20,
			Bench_1 = 21,
			Bench_2 = 22,
			Bench_3 = 23,
			Bench_4 = 24,
			Bench_5 = 25,
			/// <summary>
			/// Shares the value 25 with Bench_5, so it adds no extra key and doubles as the slot
			/// count checked in CheckPositionConsistency. Enum.GetValues still lists value 25
			/// twice.
			/// </summary>
			ENUM_SIZE = 25,
		}

		/// <summary>
		/// Passed into each RandomOrganizationData and used as the key of the result cache.
		/// </summary>
		public enum EmphasisType
		{
			Fileder = 1,
			Pitcher = 2,
			FanTeam = 3,
		}
		
		/// <summary>
		/// Chooses which batting-order aptitude (top, cleanup or bottom) a candidate must have for
		/// a given batting slot.
		/// </summary>
		enum BattingOrderType
		{
			Top = 0,
			CleanUp = 1,
			Bottom = 2
		}
		/// <summary>
		/// These capability sets act as the primary sum and the ordered tie-breakers when each
		/// batting slot is filled.
		/// </summary>
		private List<BatterParamType> NiceHitRunning = new List<BatterParamType>() { BatterParamType.NiceHit, BatterParamType.Running };
		private List<BatterParamType> LongHitSpirit = new List<BatterParamType>() { BatterParamType.LongHit, BatterParamType.Spirit };
		private List<BatterParamType> LongHitNiceHit = new List<BatterParamType>() { BatterParamType.LongHit, BatterParamType.NiceHit };
		private List<BatterParamType> RunningBunt = new List<BatterParamType>() { BatterParamType.Running, BatterParamType.Bunt };

		private List<BatterParamType> BuntLongHitSpirit = new List<BatterParamType>() { BatterParamType.Bunt, BatterParamType.LongHit, BatterParamType.Spirit };
		private List<BatterParamType> NiceHitRunningBunt = new List<BatterParamType>() { BatterParamType.NiceHit, BatterParamType.Running, BatterParamType.Bunt };

		private List<BatterParamType> RunningSpiritBunt = new List<BatterParamType>() { BatterParamType.Running, BatterParamType.Spirit, BatterParamType.Bunt };

		private List<BatterParamType> NiceHitLongHitSpirit = new List<BatterParamType>() { BatterParamType.NiceHit, BatterParamType.LongHit, BatterParamType.Spirit };
		
		private bool IS_DEBUG = false;

		// 確定しているポジションに選択選手を保持する
		private Dictionary<DefensePosition, RandomOrganizationData> resultOrder;
		// キャッシュを保持する
		private Dictionary<EmphasisType, Dictionary<DefensePosition, RandomOrganizationData>> resultOrderChache;
		// 投手と野手のALL選手を格納する
		private List<PlayerInfo> allPlayers = new List<PlayerInfo>();
		// ランダム編成対象の選手リスト
		private List<RandomOrganizationData> editPlayers = new List<RandomOrganizationData>();
		/// <summary>
		/// Players placed automatically in the current CalculateOrder run. ReAssignByCost only ever
		/// swaps out players in this list.
		/// </summary>
		private List<RandomOrganizationData> setOrderList;
		// 同じPersonalIdをもつ選手かをチェックするハッシュ
		private HashSet<int> personalIds;
		/// <summary>
		/// Team currently being written to; each Run call replaces it with the team passed in.
		/// </summary>
		TeamOrganizationInfo teamInfo;
		/// <summary>
		/// Team from the constructor, never reassigned. It is the baseline for change detection,
		/// and its CurrentTeam is written into every IdSet.
		/// </summary>
		TeamOrganizationInfo defaultTeam;
		// 依怙贔屓する指名打線の配置
		List<RandomOrganizationData> editPlayersByDH = new List<RandomOrganizationData>();
		/// <summary>
		/// Counts of original and legend players placed so far. They are reset in init and only
		/// maintained when CurrentTeam is 0.
		/// </summary>
		int originalPlayerCount;
		int legendPlayerCount;

		/// <summary>
		/// The candidate pool is built once here from the constructor's team, pitchers first. Later
		/// Run calls change teamInfo but draw players from this same pool.
		/// </summary>
		public RandomOrganizationBase(TeamOrganizationInfo team)
		{
			teamInfo = team;
			defaultTeam = team;
			allPlayers.AddRange(teamInfo.PitcherList);
			allPlayers.AddRange(teamInfo.FielderList);
			resultOrderChache = new Dictionary<EmphasisType, Dictionary<DefensePosition, RandomOrganizationData>>();
		}

		public bool Run(TeamOrganizationInfo team, EmphasisType emphasisType)
		{
			// On a cache hit the stored slot assignment is rewritten into the new team without
			// recalculating.
			if (resultOrderChache.ContainsKey(emphasisType))
			{
				resultOrder = resultOrderChache[emphasisType];
				teamInfo = team;
				return ToTeamOrganizationInfo();
			}

			// Order matters here. init rebuilds the candidates, sorting ranks them, the DH step
			// and lock step claim slots, and CalculateOrder fills the rest.
			init(team, allPlayers, emphasisType);

			SortByEvaluationValueDescing();

			// Same condition as in init, which has already sorted editPlayersByDH for this step.
			if (teamInfo.CurrentTeam == 2 && teamInfo.Tournament.tournamentInfo != null && teamInfo.Tournament.tournamentInfo.costTo == 0 && teamInfo.Tournament.tournamentInfo.costFrom == 0)
			{
				// 指名打者を依怙贔屓する
				CalculateOrderDH();
			}

			SetLockPlayer();

			return CalculateOrder(emphasisType);
		}

		/// <summary>
		/// Always uses the FanTeam cache key, so it shares its cache entry with Run called with
		/// EmphasisType.FanTeam.
		/// </summary>
		public bool Run(TeamOrganizationInfo team, TeamNo teamNo)
		{
			EmphasisType emphasisType = EmphasisType.FanTeam;

			if (resultOrderChache.ContainsKey(emphasisType))
			{
				resultOrder = resultOrderChache[emphasisType];
				teamInfo = team;
				return ToTeamOrganizationInfo();
			}

			init(team, allPlayers, emphasisType);

			// 球団カードの評価値を加算する
			foreach (var player in editPlayers)
			{
				// Only cards whose team number matches teamNo get the fan-team bonus. This happens
				// before sorting so the bonus affects rank.
				if (player.ex_player.playerInfo.team != (int)teamNo) continue;
				player.AddFanTeamEvaluationValue();
			}

			SortByEvaluationValueDescing();

			SetLockPlayer();

			return CalculateOrder(emphasisType);
		}

		/// <summary>
		/// Resets per-run state: a fresh resultOrder dictionary (so a cached one is not refilled),
		/// a fresh personal-id set, and fresh candidate lists.
		/// </summary>
		void init(TeamOrganizationInfo team, List<PlayerInfo> players, EmphasisType emphasisType)
		{
			this.resultOrder = new Dictionary<DefensePosition, RandomOrganizationData>();
			this.personalIds = new HashSet<int>();
			teamInfo = team;
			editPlayers.Clear();
			editPlayersByDH.Clear();
			if (teamInfo.CurrentTeam == 2 && teamInfo.Tournament.tournamentInfo != null && teamInfo.Tournament.tournamentInfo.costTo == 0 && teamInfo.Tournament.tournamentInfo.costFrom == 0)
			{
				foreach (PlayerInfo player in players)
				{
					// Players for whom IsStuding is true never become candidates.
					if (player.IsStuding())
						continue;

					// The same object goes into both lists, so marking a DH pick assigned in
					// editPlayers also marks the entry in editPlayersByDH.
					RandomOrganizationData rod = new RandomOrganizationData(player, emphasisType);
					if (!player.IsPitcher())
					{
						// 指名打者の評価地を計算する
						rod.CalcDHAptitude();
						editPlayersByDH.Add(rod);
					}
					editPlayers.Add(rod);
				}
			}
			else
			{
				foreach (PlayerInfo player in players)
				{
					if (player.IsStuding())
						continue;
					
					editPlayers.Add(new RandomOrganizationData(player, emphasisType));
				}
			}

			legendPlayerCount = 0;
			originalPlayerCount = 0;

			// 事前に指名打線をソートしておく
			if ( teamInfo.CurrentTeam == 2 && teamInfo.Tournament.tournamentInfo != null && teamInfo.Tournament.tournamentInfo.costFrom == 0 && teamInfo.Tournament.tournamentInfo.costTo == 0 )
			{
				SortByDHEvaluationValueDescing();
			}
		}

		void SortByEvaluationValueDescing()
		{
			// Sorts descending. For example, evaluation values 80 and 50 give (80 - 50) * -1 =
			// -30, so the 80 player comes first.
			editPlayers.Sort((x, y) => (x.evaluationValue - y.evaluationValue) * -1);
		}

		void SortByDHEvaluationValueDescing()
		{
			editPlayersByDH.Sort((x, y) => (x.evaluationValueDH - y.evaluationValueDH) * -1);
		}

		/// <summary>
		/// Although it loops, only the highest-ranked unassigned player is locked before the break.
		/// It returns false only when there are no candidates, and Run ignores the result.
		/// </summary>
		bool SetLockPlayer()
		{
			if (editPlayers.Count == 0)
			{
				return false;
			}

			for (int i = 0; i< editPlayers.Count; i++)
			{
				RandomOrganizationData rod = editPlayers[i];
				if (rod.isAssigned) continue;
				rod.isLockPlayer = true;
				rod.isAssigned = true;
				// The locked player takes their first allowed slot with no limit or duplicate
				// check.
				resultOrder[rod.EnableDefensePositinos[0]] = rod;
				if (teamInfo.CurrentTeam == 0)
				{ // オリジナル選手かどうかカウントする
					if (rod.ex_player.playerInfo.IsOriginal())
					{
						originalPlayerCount++;
					}
					if (rod.ex_player.playerInfo.IsLegend())
					{
						legendPlayerCount++;
					}
				}

				// Registers the personal id directly, so later CheckDuplicateEntry calls reject
				// other cards of the same person; originals are skipped as in CheckDuplicateEntry.
				PlayerSpec sp = PlayerInfoExtends.GetPlayerSpec(rod.ex_player.playerInfo.cardId, 0);
				if (!rod.ex_player.playerInfo.IsOriginal())
				{
					personalIds.Add(sp.PersonalId);
				}
				// Removing and then breaking straight away keeps the index shift from skipping
				// anyone.
				editPlayers.RemoveAt(i);
				break;
			}

			return true;
		}

		/// <summary>
		/// First pass: each candidate in rank order takes their first open allowed slot. Second
		/// pass: each open slot in position order takes the first eligible unassigned candidate. It
		/// then validates, trims cost if needed, sets batting order and converts.
		/// </summary>
		public bool CalculateOrder(EmphasisType emphasisType)
		{
			// Replaced on every run. A DH player added earlier by CalculateOrderDH is therefore
			// not in this list, and ReAssignByCost treats them as locked.
			setOrderList = new List<RandomOrganizationData>();

			// 固定選手を優先して決定する
			foreach (RandomOrganizationData rod in editPlayers)
			{
				foreach (DefensePosition pos in rod.EnableDefensePositinos)
				{ // 確定済みかどうか
					// Slots already claimed by the lock or DH steps are never overwritten here.
					if (resultOrder.ContainsKey(pos))
					{

						continue;
					}

					// リーグごとの選手数を規定値以下になっているかチェックする
					if (teamInfo.CurrentTeam == 0)
					{
						// オリジナル選手かどうかカウントする
						if (rod.ex_player.playerInfo.IsOriginal())
						{
							// A limit counter is incremented as soon as the player passes the
							// limit check, before the duplicate check below, which takes a
							// legend's count back when it fails.
							if (IsOverOriginalPlayerCount())
							{ // 規定数を超えるため、この選手は採用しない
								continue;
							}
							else
							{
								originalPlayerCount++;
							}
						}

						if (rod.ex_player.playerInfo.IsLegend())
						{
							if (IsOverLegendPlayerCount())
							{
								continue;
							}
							else
							{
								legendPlayerCount++;
							}
						}
					}

					// 代表と現時点の編成における同一カードのチェック
					if (!CheckDuplicateEntry(rod))
					{
						// Originals always pass CheckDuplicateEntry, so only the legend count can
						// need taking back here.
						if (teamInfo.CurrentTeam == 0 && rod.ex_player.playerInfo.IsLegend())
						{
							legendPlayerCount--;
						}
						continue;
					}

					// Each candidate takes at most one slot in this pass because of the break.
					rod.isAssigned = true;
					resultOrder[pos] = rod;
					setOrderList.Add(rod);
					break;
				}


			}

			// Fills slots the first pass left empty. Unlike the first pass, this one skips
			// candidates already assigned.
			foreach (DefensePosition pos in System.Enum.GetValues(typeof(DefensePosition)))
			{
				if (resultOrder.ContainsKey(pos)) continue;

				foreach (RandomOrganizationData posData in editPlayers)
				{
					if (posData.isAssigned) continue;
					if (!posData.EnableDefensePositinos.Contains(pos))
					{
						continue;
					}

					// リーグ毎の選手数チェック
					if (teamInfo.CurrentTeam == 0)
					{ // オリジナル選手かどうかカウントする
						if (posData.ex_player.playerInfo.IsOriginal())
						{
							if (IsOverOriginalPlayerCount())
							{ // 規定数を超えるため、この選手は採用しない
								continue;
							}
							else
							{
								originalPlayerCount++;
							}
						}
						if (posData.ex_player.playerInfo.IsLegend())
						{
							if (IsOverLegendPlayerCount())
							{
								continue;
							}
							else
							{
								legendPlayerCount++;
							}
						}
					}


					if (!CheckDuplicateEntry(posData))
					{
						if (teamInfo.CurrentTeam == 0 && posData.ex_player.playerInfo.IsLegend())
						{
							legendPlayerCount--;
						}
						continue;
					}

					posData.isAssigned = true;
					resultOrder[pos] = posData;
					setOrderList.Add(posData);
					break;
				}
			}

			// Fails unless all 25 slots are filled and no player id appears twice.
			if (!CheckPositionConsistency())
			{
				return false;
			}

			// 編成ポイント上限を超えているかどうかチェック
			int maxCost = teamInfo.calculatedOrderPoint.maxcost;
			int overCost;
			if (IsCostOver(maxCost, resultOrder, out overCost))
			{
				// Swaps can break consistency, so it is checked again afterwards.
				if (!ReAssignByCost(maxCost))
				{
					return false;
				}

				if (!CheckPositionConsistency())
				{
					return false;
				}
			}

			// 打順決定
			if (!SetBattingOrder())
			{
				return false;
			}

			// Only a result that converted successfully is cached, and only the first one per
			// emphasis type. The method returns true either way.
			if (ToTeamOrganizationInfo() && !resultOrderChache.ContainsKey(emphasisType))
			{
				resultOrderChache[emphasisType] = resultOrder;
			}
			return true;

		}

		/// <summary>
		/// Picks the highest-ranked DH candidate who is not already in resultOrder and passes the
		/// duplicate check, then locks them into the DH slot. Candidates rejected by the duplicate
		/// check are skipped, and later ones are tried.
		/// </summary>
		void CalculateOrderDH()
		{
			// setOrderList is still null on the first run, because CalculateOrder has not yet
			// created it.
			if (setOrderList == null)
			{
				setOrderList = new List<RandomOrganizationData>();
			}

			// 指名打者の適正値が高い順から、
			foreach (var dh in editPlayersByDH)
			{
				// ロック選手に指名打者の適正値が多かったら、飛ばす
				bool isLock = false;
				// Skips a candidate whose player id already holds any slot.
				foreach (var item in resultOrder)
				{
					if (item.Value.ex_player.playerInfo.playerId != dh.ex_player.playerInfo.playerId) continue;
					isLock = true;
					break;
				}
				if (isLock)
				{ // ロックされていた場合
					continue;
				}

				// 指名打者のチーム内人数チェック
				// ロックされていない場合、
				if (!CheckDuplicateEntry(dh))
				{
					// 失格
					continue;
				}

				// editPlayersListの中からidが一致するものを探し、指名打者に割り当てる。
				foreach (var player in editPlayers)
				{
					if (player.ex_player.playerInfo.playerId != dh.ex_player.playerInfo.playerId) continue;

					// Marking the player locked keeps the lock step from picking them and keeps
					// ReAssignByCost from replacing them.
					player.isAssigned = true;
					player.isLockPlayer = true;
					resultOrder[DefensePosition.DH] = player;
					setOrderList.Add(player);
					return;
				}
			}
		}


		/// <summary>
		/// playerの重複がないかチェックする
		/// </summary>
		/// <returns></returns>
		bool CheckDuplicateEntry(RandomOrganizationData player)
		{
			// Original players are never checked or registered, so any number of them pass. For
			// anyone else, a personal id already in the set fails; otherwise the id is added, so a
			// successful check also reserves it.
			if (player.ex_player.playerInfo.IsOriginal()) return true;

			PlayerSpec sp = PlayerInfoExtends.GetPlayerSpec(player.ex_player.playerInfo.cardId, 0);
			if (this.personalIds.Contains(sp.PersonalId))
			{
				return false;
			}
			this.personalIds.Add(sp.PersonalId);

			return true;
		}


		/// <summary>
		/// 編成ポイント上限を超えているかどうかチェック
		/// </summary>
		/// <param name="maxCost"></param>
		/// <param name="players"></param>
		/// <returns></returns>
		public bool IsCostOver(int maxCost, Dictionary<DefensePosition, RandomOrganizationData> players,out int overCost)
		{
			// Sums card costs over every slot. For example, field costs of 30 and 40 plus a bench
			// player costing 50 with maxCost 60 give costSum 70 and overCost 10, and the method
			// returns true.
			int costSum = 0;

			foreach (KeyValuePair<DefensePosition, RandomOrganizationData> item in players)
			{
				PlayerSpec ps;

				// Original players take their spec by original id; other players take it by card
				// id.
				if (item.Value.ex_player.playerInfo.IsOriginal())
				{
					ps = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerSpec(item.Value.ex_player.playerInfo.originalPlayerId, true);
				}
				else
				{
					ps = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(item.Value.ex_player.playerInfo.cardId);
				}

				// The zero-cost rule groups as (team 3 and other-team player) or (bench slot 21 to
				// 25), because && binds tighter than ||.
				int cost = ps.Cost;
				//　他媒体チームの場合とベンチの場合、編成ポイントは0となる
				if (teamInfo.CurrentTeam == 3 && item.Value.ex_player.playerInfo.IsOtherTeam() || (int)item.Key >= (int)DefensePosition.Bench_1 && (int)item.Key <= (int)DefensePosition.Bench_5)
				{
					cost = 0;
				}

				costSum += cost;
			}

			// This is negative when under the cap and is set whether or not the cap is exceeded.
			overCost = costSum - maxCost;

			if (costSum > maxCost)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// True once the count has reached the limit. For example, with originalMax 3 and 3
		/// originals placed, no more are accepted.
		/// </summary>
		bool IsOverOriginalPlayerCount()
		{
			return teamInfo.calculatedOrderPoint.originalMax <= this.originalPlayerCount;
		}

		bool IsOverLegendPlayerCount()
		{
			return teamInfo.calculatedOrderPoint.legendMax <= this.legendPlayerCount;
		}



		/// <summary>
		/// Walks the automatically placed players, most recently placed first. For each one it
		/// tries to put the cheapest eligible unassigned, unlocked, cheaper candidate in the same
		/// slot, and stops as soon as the total is within maxCost. It returns false if every placed
		/// player has been tried and the total is still over.
		/// </summary>
		public bool ReAssignByCost(int maxCost)
		{
			// Reversing puts the last-placed players, the lowest-ranked picks of the first pass,
			// first in line to be replaced.
			setOrderList.Reverse();

			// The loop writes to resultOrder and adds to setOrderList, so it enumerates copies.
			// Changing a List inside its own foreach would throw.
			Dictionary<DefensePosition, RandomOrganizationData> _resultOrder = new Dictionary<DefensePosition, RandomOrganizationData>(resultOrder);

			List<RandomOrganizationData> _setOrderList = new List<RandomOrganizationData>(setOrderList);
			// PersonalIds are rebuilt during this pass: locked players re-register first, kept
			// players when no replacement exists, and new players when placed.
			personalIds.Clear();
			foreach (RandomOrganizationData locked in resultOrder.Values)
			{
				if (locked.isLockPlayer && !setOrderList.Contains(locked))
				{
					CheckDuplicateEntry(locked);
				}
			}
			// Example: maxCost 100 and total 120. The last-placed shortstop costs 30, and eligible
			// candidates cost 25 and 10. After sorting, the 10-cost one goes in, the total becomes
			// 100, which is not over, so the method returns true.
			foreach (RandomOrganizationData assignedPlayer in _setOrderList)
			{
				foreach (KeyValuePair<DefensePosition, RandomOrganizationData> item in _resultOrder)
				{
					// Finds the slot this player holds by matching player id in the snapshot.
					if (item.Value.ex_player.playerInfo.playerId != assignedPlayer.ex_player.playerInfo.playerId) continue;
					DefensePosition pos = item.Key;
					// このポジションに入りうる選手の選定
					List<RandomOrganizationData> listOrganaizationDatas = editPlayers.FindAll(x =>
					{
						// Candidates must be free, strictly cheaper than the player being
						// replaced, and allowed in this slot.
						if (x.isLockPlayer) return false;
						if (x.isAssigned) return false;
						if (x.GetCost() >= assignedPlayer.GetCost()) return false;
						return x.EnableDefensePositinos.Contains(pos);
					});

					// 該当ポジションに入りうる選手がいない場合
					if (listOrganaizationDatas.Count == 0)
					{
						// The player stays in the slot, so their personal id is registered again.
						CheckDuplicateEntry(item.Value);
						continue;
					}

					// Sorts ascending by cost, so index 0 is the cheapest candidate.
					listOrganaizationDatas.Sort((x, y) =>
					{
						return x.GetCost() - y.GetCost();
					});

					// 原本チーム内人数制限
					bool isOriginalPlayer = listOrganaizationDatas[0].ex_player.playerInfo.IsOriginal();
					// The limits are checked only against the cheapest candidate, and a limit
					// failure leaves the current player in place.
					if (teamInfo.CurrentTeam == 0)
					{
						// オリジナル選手かどうかカウントする
						if (isOriginalPlayer)
						{
							if (IsOverOriginalPlayerCount())
							{ // 規定数を超えるため、この選手は採用しない
								continue;
							}
							else
							{
								originalPlayerCount++;
							}
						}

						if (listOrganaizationDatas[0].ex_player.playerInfo.IsLegend())
						{
							if (IsOverLegendPlayerCount())
							{
								continue;
							}
							else
							{
								legendPlayerCount++;
							}
						}
					}

					int preCost = listOrganaizationDatas[0].GetCost();
					// When the cheapest candidate's cost is 100, this slot is skipped. In the loop
					// below, candidates with cost 100 are passed over in the same way.
					if (preCost == 100) continue;
					foreach (RandomOrganizationData candidate in listOrganaizationDatas)
					{
						int newCost = candidate.GetCost();
						if (newCost == 100) continue;
						if (preCost > newCost) continue;
						// 該当人物がチームの中に重複して入らないということをチェックする
						if (!CheckDuplicateEntry(candidate)) continue;
						// ポジションに入れる

						candidate.isAssigned = true;
						// The displaced player becomes unassigned again, but they cannot return
						// here because candidates must be cheaper.
						resultOrder[pos].isAssigned = false;
						resultOrder[pos] = candidate;
						setOrderList.Add(candidate);

						break;
					}

					// コストがオーバーしていないかどうか？
					int overCost;
					// The cost is checked again after each slot, whether or not a swap happened
					// there.
					if (!IsCostOver(maxCost, resultOrder, out overCost))
					{ // コストをオーバーしていないので抜ける
						return true;
					}
					// オーバーしていた場合
				}
			}

			return false;
		}

		bool CheckPositionConsistency()
		{
			// A filled dictionary must hold all 25 slots; this also guarantees Bench_5, which the
			// loop below skips.
			if (resultOrder.Count != (int)DefensePosition.ENUM_SIZE)
			{
				return false;
			}

			List<long> checkList = new List<long>();
			// もう一回代入された配列と指定された配列の整合性チェック
			foreach (DefensePosition pos in System.Enum.GetValues(typeof(DefensePosition)))
			{
				// Both Bench_5 and ENUM_SIZE equal 25, so both entries are skipped here, and that
				// slot is exempt from the id-uniqueness check.
				if (pos == DefensePosition.Bench_5) continue;

				if (!resultOrder.ContainsKey(pos))
				{
					return false;
				}

				// Catches the same player id appearing in two slots. Personal-id checks only cover
				// non-original cards.
				long playerId = resultOrder[pos].ex_player.playerInfo.playerId;
				if (checkList.Contains(playerId))
				{
					return false;
				}
				checkList.Add(playerId);
			}

			return true;
		}

		/// <summary>
		/// Records each player's position pattern, groups players into fielder, bench and pitcher
		/// maps keyed by slot, and passes the lists on in slot order.
		/// </summary>
		bool ToTeamOrganizationInfo()
		{

			SortedDictionary<DefensePosition, RandomOrganizationData> fielderPlayers = new SortedDictionary<DefensePosition, RandomOrganizationData>();
			SortedDictionary<DefensePosition, RandomOrganizationData> benchPlayers = new SortedDictionary<DefensePosition, RandomOrganizationData>();
			SortedDictionary<DefensePosition, RandomOrganizationData> pitcherPlayers = new SortedDictionary<DefensePosition, RandomOrganizationData>();

			// 確定したポジションパターンを元にインデックスを該当テーブルにだぶり無く入れていく
			foreach (KeyValuePair<DefensePosition, RandomOrganizationData> item in resultOrder)
			{
				// 解析用データとポジション詳細パターンを代入する
				if (!item.Value.ex_player.IsPitcher())
				{
					// Non-pitchers on the bench get their pattern from IndexToPosition with their
					// own player info, rather than from the slot.
					if ((int)item.Key >= (int)DefensePosition.Bench_1)
					{
						// A non-pitcher in a pitching slot would fall through
						// ToFielderPositionPattern to SubstituteInfield.
						item.Value.defensePosition = (FielderPositionPattern)TeamOrganizationInfo.IndexToPosition(9, item.Value.ex_player.playerInfo);
					}
					else
					{
						item.Value.defensePosition = ToFielderPositionPattern(item.Key);
					}
				}
				else
				{
					item.Value.pitchingPosition = ToPitcherPositionPattern(item.Key);
				}

				// TeamOrganizationInfoに必要な情報に絞る
				switch (item.Key)
				{
					case DefensePosition.Starter_1:
					case DefensePosition.Starter_2:
					case DefensePosition.Starter_3:
					case DefensePosition.Starter_4:
					case DefensePosition.Starter_5:
					case DefensePosition.Starter_6:
					case DefensePosition.Middle_1:
					case DefensePosition.Middle_2:
					case DefensePosition.Middle_3:
					case DefensePosition.SetUpper:
					case DefensePosition.Closer:
						pitcherPlayers[item.Key] = item.Value;
						break;
					case DefensePosition.Catcher:
					case DefensePosition.FirstBaseman:
					case DefensePosition.SecondBaseman:
					case DefensePosition.ThirdBaseman:
					case DefensePosition.ShortBaseman:
					case DefensePosition.Outfielder_Left:
					case DefensePosition.Outfielder_Center:
					case DefensePosition.Outfielder_Rignt:
					case DefensePosition.DH:
						fielderPlayers[item.Key] = item.Value;
						break;
					case DefensePosition.Bench_1:
					case DefensePosition.Bench_2:
					case DefensePosition.Bench_3:
					case DefensePosition.Bench_4:
					case DefensePosition.Bench_5:
						benchPlayers[item.Key] = item.Value;
						break;
					// Reached only for a key outside 1 to 25.
					default:
						return false;
				}
			}

			List<RandomOrganizationData> randomFielderPlayers = new List<RandomOrganizationData>();
			List<RandomOrganizationData> randomBenchPlayers = new List<RandomOrganizationData>();
			List<RandomOrganizationData> randomPitcherPlayers = new List<RandomOrganizationData>();

			// ソートされているのでリストに順番に格納していく
			foreach (KeyValuePair<DefensePosition, RandomOrganizationData> item in fielderPlayers)
			{
				randomFielderPlayers.Add(item.Value);
			}
			foreach (KeyValuePair<DefensePosition, RandomOrganizationData> item in benchPlayers)
			{
				randomBenchPlayers.Add(item.Value);
			}
			foreach (KeyValuePair<DefensePosition, RandomOrganizationData> item in pitcherPlayers)
			{
				randomPitcherPlayers.Add(item.Value);
			}

			// SortedDictionary enumerates in ascending slot order, so each list follows slot order
			// before the fielders are re-sorted by batting order.
			return ToTeamOrganizationInfo(randomFielderPlayers, randomBenchPlayers, randomPitcherPlayers);
		}

		/// <summary>
		/// Collects the starters in slots 12 to 20, including DH, and gives out batting slots in
		/// the order 1, 4, 3, 5, 2, 6, 8, 7. Each pick comes from the players still without an
		/// order, and the one player left over bats ninth.
		/// </summary>
		bool SetBattingOrder()
		{
			List<RandomOrganizationData> randomFielderPlayers = new List<RandomOrganizationData>();

			foreach (KeyValuePair<DefensePosition, RandomOrganizationData> item in resultOrder)
			{
				if ((int)item.Key < (int)DefensePosition.Catcher) continue; // 野手のみ
				if ((int)item.Key >= (int)DefensePosition.Bench_1) continue; // 未選択は対象外
				if (item.Value.ex_player.IsPitcher()) continue; // 念のため

				randomFielderPlayers.Add(item.Value);
			}

			// 1番打者
			SetBattingOrder(randomFielderPlayers, BattingOrderType.Top, NiceHitRunning, BuntLongHitSpirit, 1);

			// 4番打者
			SetBattingOrder(randomFielderPlayers, BattingOrderType.CleanUp, LongHitSpirit, NiceHitRunningBunt, 4);

			// 3番打者
			SetBattingOrder(randomFielderPlayers, BattingOrderType.CleanUp, LongHitNiceHit, RunningSpiritBunt, 3);

			// 5番打者
			SetBattingOrder(randomFielderPlayers, BattingOrderType.CleanUp, LongHitSpirit, NiceHitRunningBunt, 5);

			// 2番打者
			SetBattingOrder(randomFielderPlayers, BattingOrderType.Top, RunningBunt, NiceHitLongHitSpirit, 2);

			// 6番打者
			SetBattingOrder(randomFielderPlayers, BattingOrderType.Bottom, LongHitNiceHit, RunningSpiritBunt, 6);

			// 8番打者
			SetBattingOrder(randomFielderPlayers, BattingOrderType.Bottom, RunningBunt, NiceHitLongHitSpirit, 8);

			// 7番打者
			SetBattingOrder(randomFielderPlayers, BattingOrderType.Bottom, NiceHitRunning, BuntLongHitSpirit, 7);

			// 残った選手は9番に当てる
			var _endFilePlayers = randomFielderPlayers.Find(x => x.battingOrder == 0);
			// Assumes exactly one fielder is still unordered after eight picks, which holds when
			// nine non-pitchers fill slots 12 to 20.
			_endFilePlayers.battingOrder = 9;
			foreach (var player in randomFielderPlayers)
			{
				// Copies each order back onto the resultOrder entry with the same player id.
				resultOrder.First(x => x.Value.ex_player.playerInfo.playerId == player.ex_player.playerInfo.playerId).Value.battingOrder = player.battingOrder;
			}
			return true;
		}

		FielderPositionPattern ToFielderPositionPattern(DefensePosition pos)
		{
			// 投手以外
			if (pos == DefensePosition.Catcher) return FielderPositionPattern.Catcher;
			if (pos == DefensePosition.FirstBaseman) return FielderPositionPattern.FirstBaseman;
			if (pos == DefensePosition.SecondBaseman) return FielderPositionPattern.SecondBaseman;
			if (pos == DefensePosition.ThirdBaseman) return FielderPositionPattern.ThirdBaseman;
			if (pos == DefensePosition.ShortBaseman) return FielderPositionPattern.ShortBaseman;
			if (pos == DefensePosition.Outfielder_Left) return FielderPositionPattern.LeftFielder;
			if (pos == DefensePosition.Outfielder_Center) return FielderPositionPattern.CenterFielder;
			if (pos == DefensePosition.Outfielder_Rignt) return FielderPositionPattern.RightFielder;
			if (pos == DefensePosition.DH) return FielderPositionPattern.DH;
			// ベンチ
			if (pos == DefensePosition.Bench_1) return FielderPositionPattern.SubstituteInfield;
			if (pos == DefensePosition.Bench_2) return FielderPositionPattern.SubstituteInfield;
			if (pos == DefensePosition.Bench_3) return FielderPositionPattern.SubstituteInfield;
			if (pos == DefensePosition.Bench_4) return FielderPositionPattern.SubstituteInfield;
			if (pos == DefensePosition.Bench_5) return FielderPositionPattern.SubstituteInfield;

			// Pitching slots reach this fallback.
			return FielderPositionPattern.SubstituteInfield;
		}

		PitcherPositionPattern ToPitcherPositionPattern(DefensePosition pos)
		{
			if (pos == DefensePosition.Starter_1) return PitcherPositionPattern.Starting;
			if (pos == DefensePosition.Starter_2) return PitcherPositionPattern.Starting;
			if (pos == DefensePosition.Starter_3) return PitcherPositionPattern.Starting;
			if (pos == DefensePosition.Starter_4) return PitcherPositionPattern.Starting;
			if (pos == DefensePosition.Starter_5) return PitcherPositionPattern.Starting;
			if (pos == DefensePosition.Starter_6) return PitcherPositionPattern.Starting;
			if (pos == DefensePosition.Middle_1) return PitcherPositionPattern.MiddleRelief;
			if (pos == DefensePosition.Middle_2) return PitcherPositionPattern.MiddleRelief;
			if (pos == DefensePosition.Middle_3) return PitcherPositionPattern.MiddleRelief;
			if (pos == DefensePosition.Closer) return PitcherPositionPattern.Closer;
			// The fallback below is also the result for fielder and bench slots.
			if (pos == DefensePosition.SetUpper) return PitcherPositionPattern.Setupman;

			// この時点でたどり着くことはない
			return PitcherPositionPattern.Starting;
		}


		/// <summary>
		/// チームスプレトットで持つ表示用データMainPositionTypeに変換する
		/// </summary>
		/// <param name="pos"></param>
		/// <returns></returns>
		MainPositionType ToMainPositionType(DefensePosition pos)
		{
			// 先発の場合
			if (pos == DefensePosition.Starter_1 || pos == DefensePosition.Starter_2 || pos == DefensePosition.Starter_3 || pos == DefensePosition.Starter_4 || pos == DefensePosition.Starter_5 || pos == DefensePosition.Starter_6)
			{
				return MainPositionType.Starter;
			}

			if (pos == DefensePosition.Middle_1 || pos == DefensePosition.Middle_2 || pos == DefensePosition.Middle_3)
			{
				return MainPositionType.Middle;
			}

			// A setup slot is shown as Middle, the same as middle relief.
			if (pos == DefensePosition.SetUpper)
			{
				return MainPositionType.Middle;
			}

			if (pos == DefensePosition.Closer)
			{
				return MainPositionType.Closer;
			}

			return MainPositionType.Starter;
		}

		/// <summary>
		/// Writes fielders in batting order, then bench, then pitchers, as IdSets into teamInfo.
		/// Each entry is compared by index with the default team to flag changes. It fails without
		/// updating teamInfo.Player if the entry count differs from the team's.
		/// </summary>
		protected bool ToTeamOrganizationInfo(List<RandomOrganizationData> fielderPlayers, List<RandomOrganizationData> benchPlayers, List<RandomOrganizationData> pitcherPlayers)
		{
			// Starts from the default team's flag, so once a team is marked changed it stays
			// changed.
			bool isChanged = defaultTeam.isChanged;

			List<TeamOrganizationInfo.IdSet> ids = new List<TeamOrganizationInfo.IdSet>();
			// ソート順を修正
			fielderPlayers.Sort((x, y) => x.battingOrder - y.battingOrder);
			// The player-info table is cleared and refilled before the count check, so it is
			// updated even when this method returns false.
			teamInfo.PlayerInfoTable.Clear();
			foreach (RandomOrganizationData fielderPlayer in fielderPlayers)
			{
				ids.Add(new TeamOrganizationInfo.IdSet(fielderPlayer.ex_player.playerInfo, defaultTeam.CurrentTeam, (int)fielderPlayer.defensePosition));
				teamInfo.SetPlayerInfoTable(fielderPlayer.ex_player.playerInfo);
			}

			foreach (RandomOrganizationData benchPlayer in benchPlayers)
			{
				ids.Add(new TeamOrganizationInfo.IdSet(benchPlayer.ex_player.playerInfo, defaultTeam.CurrentTeam, (int)benchPlayer.defensePosition));
				teamInfo.SetPlayerInfoTable(benchPlayer.ex_player.playerInfo);
			}

			foreach (RandomOrganizationData pitcherPlayer in pitcherPlayers)
			{
				ids.Add(new TeamOrganizationInfo.IdSet(pitcherPlayer.ex_player.playerInfo, defaultTeam.CurrentTeam, (int)pitcherPlayer.pitchingPosition));
				teamInfo.SetPlayerInfoTable(pitcherPlayer.ex_player.playerInfo);
			}

			if (ids.Count != teamInfo.Player.Count) return false;
			for (int i = 0; i < ids.Count; i++)
			{
				// 元の編成と比較してチーム内で入れ替わったかどうかチェックする
				if (defaultTeam.Player[i].isChanged)
				{
					// An entry already flagged in the default team stays flagged, without further
					// comparison.
					ids[i].isChanged = true;
					continue;
				}

				// playerId
				if (defaultTeam.Player[i].playerId != ids[i].playerId)
				{
					ids[i].isChanged = true;
					if (!isChanged) isChanged = true;
					continue;
				}

				// originalId
				if (defaultTeam.Player[i].originalId != ids[i].originalId)
				{
					ids[i].isChanged = true;
					if (!isChanged) isChanged = true;
					continue;
				}

				// チェック対象外のポジション
				if (i >= 9 && i <= 13) continue;
				// ポジション
				if (defaultTeam.Player[i].PositionId != ids[i].PositionId)
				{
					// Indices 9 to 13 are skipped above. With nine fielders first, these hold the
					// five bench entries, whose position ids are not compared.
					ids[i].isChanged = true;
					if (!isChanged) isChanged = true;
				}
			}
			teamInfo.isChanged = isChanged;

			teamInfo.Player = new List<TeamOrganizationInfo.IdSet>(ids);

			return true;
		}

		/// <summary>
		/// Picks one batter for the given order number and writes it into fielderPlayers. The pick
		/// is the unordered player with the best primary sum among those with a non-C aptitude rank
		/// for this part of the order; if none qualify, all unordered players are considered.
		/// </summary>
		private void SetBattingOrder(List<RandomOrganizationData> fielderPlayers, BattingOrderType orderType, List<BatterParamType> capabilities, List<BatterParamType> subCapabilities, int order)
		{
			// Players with battingOrder 0 have not been given a slot yet.
			List<RandomOrganizationData> _fielderPlayers = fielderPlayers.FindAll(x => x.battingOrder == 0);
			if (orderType == BattingOrderType.Top)
			{ // 1,2番打者は上位打線の適性がある人物から選定
				_fielderPlayers = _fielderPlayers.FindAll(x => CompareTopBatting(x.ex_player));
			}
			else if (orderType == BattingOrderType.CleanUp)
			{ // 3,4,5番打者はクリーンナップの適性がある人物から選定
				_fielderPlayers = _fielderPlayers.FindAll(x => CompareCleanUpBatting(x.ex_player));
			}
			else if (orderType == BattingOrderType.Bottom)
			{ // 6,7,8番打者は下位打線の適性がある人物から選定
				_fielderPlayers = _fielderPlayers.FindAll(x => CompareBottomBatting(x.ex_player));
			}

			if (_fielderPlayers.Count == 0)
			{ // 適性のある人物がいなかった場合は打順未設定のすべての中から探す
				// Example: if every remaining player ranks C for cleanup, the 4th batter is chosen
				// from all remaining players.
				_fielderPlayers = fielderPlayers.FindAll(x => x.battingOrder == 0);
			}

			// Higher primary sum comes first. Ties fall to the sub-capabilities one at a time,
			// then to the lower player id.
			_fielderPlayers.Sort((x, y) =>
			{
				int result = this.CompareCapability(x.ex_player, y.ex_player, capabilities);
				if (result != 0)
				{
					return result;
				}
				return CompareAnyCapability(x.ex_player, y.ex_player, subCapabilities);
			});

			// Finds the chosen player by id in the caller's list and sets their order there.
			fielderPlayers.Find(x => x.ex_player.playerInfo.playerId == _fielderPlayers[0].ex_player.playerInfo.playerId).battingOrder = order;
		}

		/// <summary>
		/// オーダーポジションに適性のある野手かどうかチェックする
		/// </summary>
		/// <param name="x"></param>
		/// <returns></returns>
		private bool CompareTopBatting(PlayerInfoExtends x)
		{
			// Sums the top-order aptitude values and ranks the total; a C rank excludes the player
			// from top-order picks.
			return teamInfo.CalculateBattingLinkageRank(PlayerInfoExtends.PlayerParamSum(x.playerInfo.battingOrderAptitude.top))
				!= TeamOrganizationInfo.BattingLinkageRank.C; // Cランクは除外
		}

		private bool CompareCleanUpBatting(PlayerInfoExtends x)
		{
			return teamInfo.CalculateBattingLinkageRank(PlayerInfoExtends.PlayerParamSum(x.playerInfo.battingOrderAptitude.cleanup))
				!= TeamOrganizationInfo.BattingLinkageRank.C;
		}

		private bool CompareBottomBatting(PlayerInfoExtends x)
		{
			return teamInfo.CalculateBattingLinkageRank(PlayerInfoExtends.PlayerParamSum(x.playerInfo.battingOrderAptitude.bottom))
				!= TeamOrganizationInfo.BattingLinkageRank.C;
		}


		/// <summary>
		/// 打者のみの比較対象、配列指定されたパラメータの比較をする
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="typeList"></param>
		/// <returns></returns>
		private int CompareCapability(PlayerInfoExtends x, PlayerInfoExtends y, List<BatterParamType> typeList)
		{
			// Comparisons involving a pitcher count as a tie; the message built here is not used
			// afterwards.
			if (x.playerInfo.IsPitcher() || y.playerInfo.IsPitcher())
			{
				string errMsg = "正しいソート対象ではありません\n";
				errMsg += " x [playerId : " + x.playerInfo.playerId + " cardId : " + x.playerInfo.cardId + "]";
				errMsg += " y [playerId : " + y.playerInfo.playerId + " cardId : " + y.playerInfo.cardId + "]";
				return 0;
			}

			// Example: x with NiceHit 60 and Running 50 totals 110, y totals 100. The result is
			// (110 - 100) * -1 = -10, so x sorts first.
			int xVal = 0; int yVal = 0;
			foreach (var type in typeList)
			{
				xVal += x.playerCapabilities[(int)type].CapabilitySum;
				yVal += y.playerCapabilities[(int)type].CapabilitySum;
			}
			return (xVal - yVal) * -1;
		}

		/// <summary>
		/// どれか一つの条件が高い選手を比較する
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="typeList"></param>
		/// <returns></returns>
		private int CompareAnyCapability(PlayerInfoExtends x, PlayerInfoExtends y, List<BatterParamType> typeList)
		{
			int ret = 0;
			foreach (BatterParamType type in typeList)
			{
				// The first capability in list order that differs decides, and the higher value
				// sorts first.
				ret = x.playerCapabilities[(int)type].CapabilitySum - y.playerCapabilities[(int)type].CapabilitySum;
				if (ret != 0)
				{
					return ret * -1;
				}
			}
			// When every capability ties, the lower player id sorts first, giving a stable final
			// order.
			return (int)(x.playerInfo.playerId - y.playerInfo.playerId);
		}


		/// <summary>
		/// Builds a text block for each player with spec, slot, order, flags and capability sums.
		/// Labels come from the batting list or the pitching list, each with six names indexed by
		/// capability.
		/// </summary>
		protected void LogGetRandomPlayers(List<RandomOrganizationData> ret)
		{
			string str = "\n";
			List<string> hitRunNames = new List<string>() { "巧打", "長打", "走力", "バント", "守備力", "精神" };
			List<string> pitchingNames = new List<string>() { "球速", "球威", "制球", "変化球", "体力", "精神" };
			foreach (RandomOrganizationData data in ret)
			{
				PlayerSpec sp;
				if (data.ex_player.playerInfo.IsOriginal())
				{
					sp = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerSpec(data.ex_player.playerInfo.originalPlayerId, true);
				}
				else
				{
					sp = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(data.ex_player.playerInfo.cardId);
				}

				str += "\n-----------------------------------------------------------------------\n";
				str += "| cardId(" + sp.CardId + ") " + sp.LastName + "  \n";
				str += "| personalId : " + sp.PersonalId + " \n";
				str += "| playerId : " + data.ex_player.playerInfo.playerId + " \n";
				str += "| defensePosition : " + data.defensePosition + "  \n";
				str += "| mainPosition :  " + data.mainPosition + "  \n";
				str += "| realMainPosition :  " + sp.MainPosition + "  \n";
				str += "| TeamNo : " + sp.TeamNumber + " \n";
				str += "| battingOrder : " + data.battingOrder + " \n";
				str += "| isLockPlayer : " + data.isLockPlayer + " \n";
				str += "| isAssigned : " + data.isAssigned + "\n";
				str += "| evaluationValue : " + data.evaluationValue + " \n";
				// 現状投手の能力が変わることがないためここで表示する
				if (data.ex_player.playerInfo.IsPitcher())
				{
					// Index 4 is labelled as defense here, matching the fifth name in the batting
					// labels.
					str += "| defense : " + data.ex_player.playerCapabilities[4].CapabilitySum + " \n";
				}
				str += "|";
				List<string> names = new List<string>();
				if (data.ex_player.playerInfo.IsPitcher())
				{
					names = pitchingNames;
				}
				else
				{
					str += "| \n";
					str += "| ";
					names = hitRunNames;
				}
				for (int i = 0; i < data.ex_player.playerCapabilities.Count; i++)
				{ // 打撃指標
					str += names[i] + "(" + data.ex_player.playerCapabilities[i].CapabilitySum + ") ";
				}
				str += "\n | Cost : " + sp.Cost + " | \n";
			}
		}

		/// <summary>
		/// Gathers every player in the current slot assignment and passes them to
		/// LogGetRandomPlayers.
		/// </summary>
		private void PutLog()
		{
			List<RandomOrganizationData> testList = new List<RandomOrganizationData>();

			string str = string.Empty;
			foreach (KeyValuePair<DefensePosition, RandomOrganizationData> item in this.resultOrder)
			{
				testList.Add(item.Value);

				str += item.Key + " | ";
			}
			this.LogGetRandomPlayers(testList);
		}

		/// <summary>
		/// Compares two IdSet lists entry by entry; lists of different lengths are ignored.
		/// </summary>
		private void LogDiffIdSet(List<TeamOrganizationInfo.IdSet> idSet1, List<TeamOrganizationInfo.IdSet> idSet2)
		{
			if (idSet1.Count != idSet2.Count) return;

			string logstr = string.Empty;
			for (int i = 0; i < idSet1.Count; i++)
			{
				logstr += "===================\n";
				logstr += "cardid :: " + idSet1[i].cardId + " " + idSet2[i].cardId + "\n";
				logstr += "isChanged :: " + idSet1[i].isChanged + " " + idSet2[i].isChanged + "\n";
				logstr += "playerid :: " + idSet1[i].playerId + " " + idSet2[i].playerId + "\n";
				logstr += "originalplayerid :: " + idSet1[i].originalId + " " + idSet2[i].originalId + "\n";
				logstr += "posid :: " + idSet1[i].PositionId + " " + idSet2[i].PositionId + "\n";
			}
		}
	}
}
