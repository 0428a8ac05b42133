/*
 * Holds one team's side of a scene: a 20-slot roster of player data indexed by roster type, a
 * nine-slot batting lineup kept both as player ids and as roster indices, and a lookup from player
 * id to roster index. setRosterPlayer fills a roster slot, records the id lookup and then calls
 * setRosterPlayerBattingOrder, which also writes into the first stored batting-order snapshot.
 * Fielding and batting orders are each kept as a list of snapshots: the push methods append a copy
 * of the newest one for editing, and the getCurrent methods return the newest one by reference.
 * Lookups by player id rebuild the dictionary from the roster when it is null.
 */
namespace Zentenix
{
    using System;
    using System.Collections.Generic;

    [Serializable()]
    public class BaseballSceneTeamData
    {
        /// <summary>
        /// Snapshot lists, oldest first; the constructor seeds each with one entry, so the newest
        /// entry is the one in use.
        /// </summary>
        private    List<int[]>	fieldingOrderData;
        private    List<int[]>	battingOrderData;

        /// <summary>
        /// Maps a player id to its slot in PlayerData; a later player with the same id overwrites
        /// the earlier slot number.
        /// </summary>
        private Dictionary<long, int> playerIdToRosterIndexTbl;

        public BaseballScenePlayerData[]	PlayerData;
        
        public	string								TeamName	{get; private set;}
        public	string								OwnerName	{get; private set;}
		public long[]							BattingOrderToPlayerId { get; private set; }	// ここから選手をひく -> .rosterType
		public int[]							BattingOrderToRosterIndex { get; private set; }	// index: BattingOrder


		public BaseballSceneTeamData()
        {
            // Nine starters plus eleven others, twenty slots indexed by RosterType; slots stay
            // null until setRosterPlayer fills them.
            PlayerData = new BaseballScenePlayerData[9 + 11];
            BattingOrderToPlayerId = new long[9];
            BattingOrderToRosterIndex = new int[9];

            playerIdToRosterIndexTbl = new Dictionary<long, int>();

            fieldingOrderData = new List<int[]>();
            fieldingOrderData.Add(this.createStartingFieldingOrder());	// 初期値

            battingOrderData = new List<int[]>();
            // All zeros until setRosterPlayerBattingOrder writes into it.
            battingOrderData.Add(new int[9]);	// 初期値

            TeamName = "No TeamName";
        }

        public void	setTeamName(string teamName)
        {
            this.TeamName = teamName;
        }
        public string	getTeamName()
        {
            return this.TeamName;
        }
        public void setOwnerName(string ownerName)
        {
            this.OwnerName = ownerName;
        }
        public string getOwnerName()
        {
            return this.OwnerName;
        }

        private int[] createStartingFieldingOrder()
        {
            // Ten entries: the first is 14, and the rest are roster indices 0 through 8 in order.
            int[] data = new int[10] {
                14,
                0,
                1,
                2,
                3,
                4,
                5,
                6,
                7,
                8
            };
            return data;
        }

        public void setRosterPlayer(ConstBaseballCommon.RosterType rosterType, ConstBaseballCommon.BattingOrder battingOrder, BaseballScenePlayerData playerData)
        {
            this.PlayerData[(int)rosterType] = playerData;
            if (this.playerIdToRosterIndexTbl != null)
            {
                // Set even when battingOrder is outside 1..9, so a bench player is still found by
                // id though the next call stores no lineup slot.
                this.playerIdToRosterIndexTbl[playerData.PlayerId] = (int)rosterType;
            }
            this.setRosterPlayerBattingOrder(rosterType, battingOrder, playerData.PlayerId);
        }

        public void setRosterPlayerBattingOrder(ConstBaseballCommon.RosterType rosterType, ConstBaseballCommon.BattingOrder battingOrder, long playerId)
        {
            // BattingOrder is one-based, and values outside 1..9 change nothing; for example,
            // order 3 lands in slot 2 of both lineup arrays.
            if ((int)battingOrder < 1 || (int)battingOrder > 9) return;
            int bo = (int)battingOrder - 1;
            BattingOrderToRosterIndex[bo] = (int)rosterType;
            BattingOrderToPlayerId[bo] = playerId;
            //初期値.打順変更したら差し替えることでOpening-Battingで反映
            if (this.battingOrderData != null)
            {
                // Always edits entry 0, the starting lineup; copies already made by
                // pushBattingOrderList keep their old values.
                this.battingOrderData[ 0 ][ bo ] = (int)rosterType;
            }
        }

        public int[] getBattingOrder()
        {
            // Inverts the lineup into a 20-slot array indexed by roster index that holds the
            // one-based batting position; roster slots outside the lineup stay 0. Example: if
            // batting order 1 maps to roster index 5, result[5] is 1.
            int[] battingOrderData = new int[20];
            for (int i = 1; i <= 9; i++)
            {
                int boIndex = i-1;
                int rosterIndex = BattingOrderToRosterIndex[boIndex];
                battingOrderData[rosterIndex] = i;
            }
            return battingOrderData;
        }

        public BaseballScenePlayerData getRosterPlayer(ConstBaseballCommon.RosterType rosterType)
        {
            return this.PlayerData[(int)rosterType];
        }

        public int getRosterIndexFromPlayerId(long playerId)
        {
            // When the table is null it is rebuilt from PlayerData; every slot must then be
            // filled, because each one is dereferenced.
            if (this.playerIdToRosterIndexTbl == null) SetupBaseballPlayerDictionary();
            if(this.playerIdToRosterIndexTbl.ContainsKey(playerId)) return this.playerIdToRosterIndexTbl[ playerId ];
            // -1 means the id is unknown.
            return -1;
        }

        public ConstBaseballCommon.RosterType GetRosterType(long playerId)
        {
            // An unknown id yields the cast value -1, not a named RosterType.
            return (ConstBaseballCommon.RosterType)getRosterIndexFromPlayerId(playerId);
        }

        private void SetupBaseballPlayerDictionary()
        {
            this.playerIdToRosterIndexTbl = new Dictionary<long, int>();
            for ( int i = 0; i < PlayerData.Length; i++ )
            {
                long playerId = PlayerData[ i ].PersonalInfo.getPlayerId();
                this.playerIdToRosterIndexTbl[ playerId ] = i;
            }
        }
        
        // ----------- 旧システムからの互換処理 -------------
        public int getMatchScenePlayerDataNum()
        {
            return this.PlayerData.Length;
        }
        public BaseballScenePlayerData getPlayerDataFromRosterIndex(int index)
        {
            if (index >= 0 && index < this.PlayerData.Length)
            {
                return this.PlayerData[index];
            }
            return null;
        }
        public BaseballScenePlayerData getPlayerDataFromPlayerId(int playerId)
        {
            // The int id widens to long for the lookup; -1 from an unknown id fails the range
            // check and gives null.
            int index = this.getRosterIndexFromPlayerId(playerId);
            if (index >= 0 && index < this.PlayerData.Length)
            {
                return this.PlayerData[index];
            }
            return null;
        }
        public int getRosterIndexOfBatter(int order)
        {
            // Takes a zero-based lineup index 0..8, unlike the one-based BattingOrder; other
            // values throw IndexOutOfRangeException.
            return this.BattingOrderToRosterIndex[order];
        }
        // ----------- 旧システムからの互換処理 -------------

        /// <summary>
        /// 現在の最終配列をコピーした守備側の配列を配列に新規登録して返す
        /// </summary>
        public int[] pushFieldingOrderList()
        {
            if(this.fieldingOrderData == null) return null;
            // The new snapshot is always ten long; with an empty list it stays all zeros.
            int[] data = new int[10];
            if (this.fieldingOrderData.Count > 0)
            {
                // pushするデータは現在最終のデータのコピーを使用する
                int[] lastData = this.fieldingOrderData[this.fieldingOrderData.Count - 1];
                for (int i = 0; i < lastData.Length; i++)
                {
                    data[i] = lastData[i];
                }
            }
            // Appending makes the copy the current order, so callers edit it while older entries
            // stay as history.
            this.fieldingOrderData.Add(data);
            return data;
        }
        public int[] getCurrentFieldingOrder()
        {
            if (this.fieldingOrderData != null && this.fieldingOrderData.Count > 0)
            {
                // Returned by reference, so writes through it change the stored newest snapshot.
                return this.fieldingOrderData[this.fieldingOrderData.Count - 1];
            }
            return null;
        }

        /// <summary>
        /// 現在の最終配列をコピーした打順の配列を配列に新規登録して返す
        /// </summary>
        public int[] pushBattingOrderList()
        {
            if (this.battingOrderData == null) return null;
            // The new snapshot is always nine long; with an empty list it stays all zeros.
            int[] data = new int[9];
            if (this.battingOrderData.Count > 0)
            {
                // pushするデータは現在最終のデータのコピーを使用する
                int[] lastData = this.battingOrderData[this.battingOrderData.Count - 1];
                for (int i = 0; i < lastData.Length; i++)
                {
                    data[i] = lastData[i];
                }
            }
            this.battingOrderData.Add(data);
            return data;
        }
        public int[] getCurrentBattingOrder()
        {
            if (this.battingOrderData != null && this.battingOrderData.Count > 0)
            {
                // Returned by reference, so writes through it change the stored newest snapshot.
                return this.battingOrderData[this.battingOrderData.Count - 1];
            }
            return null;
        }
        public int GetTeamPlayerStatsSum(BaseballSceneStatsData.StatsId statsId)
		{
			int result = 0;
			// Every one of the 20 slots must be filled, because each one is dereferenced.
			for (int i = 0; i < this.PlayerData.Length; i++)
			{
				result += this.PlayerData[i].getStats(statsId);
			}
			return result;
		}
	}
}
