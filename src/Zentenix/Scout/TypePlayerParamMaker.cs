/*
 * Turns scout draw results into data for the result screens. CardInfomationSet regroups player and
 * manager hits so that equal ids sit together, and returns them as one mixed list with players
 * first. TypePlayerParameter flattens the before and after states of one player into a list of
 * gains. CheckJumpUpPlayer wraps each hit with an isChecked flag that it sets by card group and
 * status. PerAppearCheck flags a draw by the cost of its costliest player.
 */
using System;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;
using System.Text;

namespace Zentenix.Scout
{
	public class ScoutDefines
	{
		private readonly Dictionary<ScoutPackType, string> packSpriteSelector = new Dictionary<ScoutPackType, string>()
		{
			{ScoutPackType.RandomScout, "UIParts_pack_nomal_random"},
			{ScoutPackType.Fielder, "UIParts_pack_nomal_fielder"},
			{ScoutPackType.Pitcher,	"UIParts_pack_nomal_pitcher"},
		};

		public string GetPackSpriteName(ScoutPackType id)
		{
			// Negative pack ids fall back to the random-scout sprite. Any other id not in the map
			// makes the indexer throw KeyNotFoundException.
			if ((int)id < 0)
			{
				return packSpriteSelector[ScoutPackType.RandomScout];
			}
			return packSpriteSelector[id];
		}

		public const int ReminingNum = 4;
		/// <summary>
		/// Reads ExtensionDays from the first initial parameter spec entry rather than returning
		/// ReminingNum, so initialParamSpec must hold at least one entry.
		/// </summary>
		public static int GetReminingNum()
		{
			return ApplicationModel.initialParamSpec[ 0 ].ExtensionDays;
		}
	}

	public class HitPlayerInfoExtends
	{
		public Zentenix.ProtocolService.Param.HitPlayerInfo hitplayerInfo;
		public bool isChecked;

		public HitPlayerInfoExtends(HitPlayerInfo info, bool isChecked)
		{
			this.hitplayerInfo = info;
			this.isChecked = isChecked;
		}
	}

	public static class TypePlayerParamMaker
	{
		//獲得POINTチェックで必要な必要消費POINT下限
		public const int PerAppearCheckMinCost = 7;

		//通常チャンスモード
		public const int BonusChallenge = 10000;

		private static readonly Dictionary<int, int> perAppearSelector = new Dictionary<int, int>()
		{
			{ 8, 1 },
			{ 9, 2 },
			{ 10, 3 },
		};

		#region propertys

		/// <summary>
		/// Keeps every entry but reorders each list so that duplicates follow the first occurrence
		/// of their id, with ids in order of first appearance. For example, player card ids
		/// [5,7,5,9,7] become [5,5,7,7,9]. Managers are regrouped the same way by managerId.
		/// </summary>
		public static List<object> CardInfomationSet(
			List<Zentenix.ProtocolService.Param.HitPlayerInfo> hitPlayerInfo,
			List<Zentenix.ProtocolService.Param.HitManagerInfo> hitManagerInfo)
		{
			// 同一選手カードは統合部分
			List<Zentenix.ProtocolService.Param.HitPlayerInfo> totalHitPlayerInfo = new List<Zentenix.ProtocolService.Param.HitPlayerInfo>();
			// consideredPos marks entries already placed, so each index is added exactly once even
			// after it matched an earlier entry's id.
			bool[] consideredPos = new bool[hitPlayerInfo.Count];
			for (int index = 0; index < hitPlayerInfo.Count; ++index)
			{
				// まだ被っていなければリストに足す
				if (consideredPos[index] == false)
				{
					totalHitPlayerInfo.Add(hitPlayerInfo[index]);
					consideredPos[index] = true;

					var index1CardId = hitPlayerInfo[index].player.cardId;

					for (int index2 = index + 1; index2 < hitPlayerInfo.Count; ++index2)
					{
						if (consideredPos[index2] == false && index1CardId == hitPlayerInfo[index2].player.cardId)
						{
							totalHitPlayerInfo.Add(hitPlayerInfo[index2]);
							consideredPos[index2] = true;
						}
					}
				}
			}

			List<Zentenix.ProtocolService.Param.HitManagerInfo> totalHitManagerInfo = new List<Zentenix.ProtocolService.Param.HitManagerInfo>();
			consideredPos = new bool[hitManagerInfo.Count];
			for (int index = 0; index < hitManagerInfo.Count; ++index)
			{
				// まだ被っていなければリストに足す
				if (consideredPos[index] == false)
				{
					totalHitManagerInfo.Add(hitManagerInfo[index]);
					consideredPos[index] = true;

					var index1CardId = hitManagerInfo[index].managerId;

					for (int index2 = index + 1; index2 < hitManagerInfo.Count; ++index2)
					{
						if (consideredPos[index2] == false && index1CardId == hitManagerInfo[index2].managerId)
						{
							totalHitManagerInfo.Add(hitManagerInfo[index2]);
							consideredPos[index2] = true;
						}
					}
				}
			}


			List<object> totalArray = new List<object>();

			StringBuilder msg = new StringBuilder();
			foreach (var playerInfo in totalHitPlayerInfo)
			{
				string typeName = playerInfo.player.type == Zentenix.Define.OriginalPlayer.PlayerType.BATTER ? "打者" : "投手";
				var playerSpec = playerInfo.player.GetPlayerSpec();
				// The spec lookup only feeds the text line, so the entry is added to the result
				// whether or not its spec is found.
				if (playerSpec != null)
				{
					msg.AppendLine(typeName + " [" + playerSpec.CardId + "]" + playerSpec.FullName + " pid=" + playerInfo.player.playerId + " " + (ScoutResultType)playerInfo.compStatus);
					msg.AppendLine("  cond  player=" + (Zentenix.Define.Player.ConditionType)playerInfo.player.CurrentCondition()
						+ "  evolutionPlayer=" + (Zentenix.Define.Player.ConditionType)playerInfo.evolutionPlayer.CurrentCondition()
						+ "  hitPlayer=" + (Zentenix.Define.Player.ConditionType)playerInfo.hitPlayer.CurrentCondition());
				}

				totalArray.Add(playerInfo);
			}
			foreach (var managerInfo in totalHitManagerInfo)
			{
				var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec( managerInfo.managerId );
				if( spec != null ){
					msg.AppendLine( "監督 [" + managerInfo.managerId + "]" + spec.FullName + " " + ( ScoutResultType )managerInfo.compStatus );
				}

				totalArray.Add(managerInfo);
			}
			return totalArray;
		}

		//スカウト用のプレイヤー情報に変換する
		public static List<int> TypePlayerParameter(PlayerInfo before, PlayerInfo after)
		{
			var beforeEx = new PlayerInfoExtends()
			{
				playerInfo = before
			};
			var afterEx = new PlayerInfoExtends()
			{
				playerInfo = after
			};

			// Gains are after minus before: remaining 3 going to 5 gives 2, and fatigue 10 going
			// to 4 gives -6.
			int remainingUp = after.remaining - before.remaining;
			int fatigued = after.fatigue - before.fatigue;

			return TypePlayerParameter(beforeEx, afterEx, remainingUp, fatigued);
		}
		/// <summary>
		/// Returns 2n+2 values for n capabilities: n sum gaps, then remaining, then fatigue, then n
		/// rank gaps. With n = 3, indices 0–2 hold gaps, 3 remaining, 4 fatigue and 5–7 rank gaps.
		/// The loop runs over before's capabilities, so after must have at least as many.
		/// </summary>
		public static List<int> TypePlayerParameter(PlayerInfoExtends before, PlayerInfoExtends after,int remaining = 0, int fatigue = 0)
		{
			List<int> parameterGapArray = new List<int>();
			List<int> rankGapArray = new List<int>();

			for (int i = 0; i < before.playerCapabilities.Count; ++i)
			{
				parameterGapArray.Add(after.playerCapabilities[i].CapabilitySum - before.playerCapabilities[i].CapabilitySum);
				var afterRank = CardDefines.GetBasicParamerterRank(after.playerCapabilities[i].CapabilitySum);
				var beforeRank = CardDefines.GetBasicParamerterRank(before.playerCapabilities[i].CapabilitySum);

				rankGapArray.Add(afterRank - beforeRank);
			}

			parameterGapArray.Add(remaining); //残り
			parameterGapArray.Add(fatigue); //疲労

			parameterGapArray.AddRange(rankGapArray); //ランク

			return parameterGapArray;
		}

		#endregion

		#region JumpUp

		//CheckJumpUpPlayer
		//ジャンプアップの確認処理、PlayerInfoから呼び出す
		//返却値： ジャンプアップが発動したプレイヤーを含んだPlayerInfoExtendsのリストを返します
		public static List<HitPlayerInfoExtends> CheckJumpUpPlayer(List<HitPlayerInfo> hitPlayerInfoList)
		{
			List<HitPlayerInfoExtends> hitPlayerExList = new List<HitPlayerInfoExtends>();

			foreach (var playerInfo in hitPlayerInfoList)
			{
				// Normal hits start checked and are never revisited. Every other status starts
				// unchecked.
				HitPlayerInfoExtends hitPlayerEx = null;
				//通常プレイヤーならスキップする
				if (playerInfo.compStatus == (int)ScoutResultType.Normal)
				{
					hitPlayerEx = new HitPlayerInfoExtends(playerInfo, true);
				}
				else
				{
					hitPlayerEx = new HitPlayerInfoExtends(playerInfo, false);
				}
				hitPlayerExList.Add(hitPlayerEx);
			}

			// checkList shares its wrapper objects with hitPlayerExList, so flags set below show
			// in the returned list, which keeps input order.
			var checkList = hitPlayerExList.FindAll(x => x.isChecked == false);
			// Sorting brings equal evolved card ids together, and searchCards makes each id get
			// handled once.
			checkList.Sort((x,y) => x.hitplayerInfo.evolutionPlayer.cardId - y.hitplayerInfo.evolutionPlayer.cardId);

			List<int> searchCards = new List<int>();

			foreach (var checkPlayer in checkList)
			{
				var cardId = checkPlayer.hitplayerInfo.evolutionPlayer.cardId;
				if (searchCards.FindAll(x => x == cardId).Count > 0)
				{
					continue;
				}

				searchCards.Add(checkPlayer.hitplayerInfo.evolutionPlayer.cardId);

				//検索結果を得る
				var getPlayers = hitPlayerExList.FindAll(x =>
					x.hitplayerInfo.evolutionPlayer.cardId == checkPlayer.hitplayerInfo.evolutionPlayer.cardId &&
					x.hitplayerInfo.compStatus != (int)ScoutResultType.Normal);

				//1:上位カード獲得済みと2-3進化前から進化後カードが返却されている
				var jumpUpGetGameObject = getPlayers.FindAll(x => x.hitplayerInfo.compStatus <= (int)ScoutResultType.CompleteShown);

				// If every non-normal hit of this card is at or below CompleteShown, the group is
				// left alone and all its hits stay unchecked.
				if (jumpUpGetGameObject.Count == getPlayers.Count)
				{
					//上位カード取得ことで処理はありません
					continue;
				}

				foreach (var jumpUp in jumpUpGetGameObject)
				{
					// Within the at-or-below set this matches only CompleteShown itself, so those
					// hits get checked off.
					if( jumpUp.hitplayerInfo.compStatus >= (int)ScoutResultType.CompleteShown )
					{
						jumpUp.isChecked = true;
					}
				}

				//フラグがあるプレイヤーをソートします
				var orderByGetDframDataJump = getPlayers.FindAll(x => x.hitplayerInfo.compStatus == (int)ScoutResultType.InnerShownJump);

				// When there are two or more InnerShownJump hits, only the first after sorting
				// stays unchecked. The sort puts the highest rare first, with ties going to the
				// highest orverlapCount. For example, (rare, overlap) pairs (3,1), (5,0) and (5,2)
				// sort to (5,2), (5,0), (3,1).
				if (orderByGetDframDataJump.Count > 1)
				{
					orderByGetDframDataJump.Sort((x, y) =>
					{
						if (x.hitplayerInfo.evolutionPlayer.rare > y.hitplayerInfo.evolutionPlayer.rare)
						{
							return -1;
						}
						else if (x.hitplayerInfo.evolutionPlayer.rare < y.hitplayerInfo.evolutionPlayer.rare)
						{
							return 1;
						}
						return -1 * (x.hitplayerInfo.evolutionPlayer.orverlapCount - y.hitplayerInfo.evolutionPlayer.orverlapCount);
					});


					for (var index = 1; index < orderByGetDframDataJump.Count; index++)
					{
						if (orderByGetDframDataJump[index] == null)
						{ continue; }

						orderByGetDframDataJump[index].isChecked = true;
					}
				}
			}
			return hitPlayerExList;
		}
		/// <summary>
		/// Returns 1 when the costliest spec cost reaches PerAppearCheckMinCost, and 0 otherwise.
		/// Costs [3,7,5] give a max of 7 and return 1, and an empty list returns 0.
		/// </summary>
		public static int PerAppearCheck(List<HitPlayerInfo> scoutPlayerList)
		{
			if (scoutPlayerList.Count <= 0)
			{
				return 0;
			}
			int max = 0;
			foreach (var playerInfo in scoutPlayerList)
			{
				var spec = playerInfo.player.GetPlayerSpec();
				if(spec.Cost > max)
				{
					max = spec.Cost;
				}
			}
			if (max >= PerAppearCheckMinCost)
			{
				return 1;
			}
			return 0;
		}

		#endregion

	}
}
