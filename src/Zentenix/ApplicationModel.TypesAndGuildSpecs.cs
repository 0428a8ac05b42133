/*
 * Holds nested data types and read-only lookups for ApplicationModel. The potential-level
 * overloads map a Define.Player type onto the matching CommonDefine type and then rank it through
 * a selector chosen per type. The guild and secretary accessors read spec collections held by the
 * model. Missing entries come back as null, 0 or a default image name, depending on the accessor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Player = Zentenix.Define.Player;

namespace Zentenix
{
    public partial class ApplicationModel : MonoBehaviourSingleton<ApplicationModel>
    {
        [Serializable]
        public class MainMenuGroup
        {
            public bool                                     IsImmediatelyAfterLogin;//ログイン直後以外
            public float                                    remainTimeSinceStartUp; //アプリがスタートアップしてかからのタイマーを キリよく60にするための時間
            public bool                                     IsChangedTeamColor;//チームカラーが変更したかどうか
            public ProtocolService.GetStrengtheningMenuInfo.Response   StrengtheningMenuInfo;//ロビーに紐づく情報//年間振返りお知らせ用
            public ProtocolService.GetSuccessPlayers.Response          SuccessPlayers;      //こちらにも　年間振り返りお知らせ用
        }

        /// <summary>
        /// One tournament's status pair from GetTournamentMainStatus, as TopSceneWorker stores it.
        /// </summary>
        public struct TournamentStatus
        {
            public int status;
            public bool isEntry;
        }

        /// <summary>
        /// Pairs a server-side original player record with the PlayerSpec used for it.
        /// </summary>
        private class OriginalPlayerSet
        {
            public ProtocolService.Param.OriginalPlayerInfo Info;
            public PlayerSpec                               Spec;
        }

		/**
		 *  プレイヤーカード枠のスペック用クラス
		 *  マスターの数を減らすためにチーム別のプレイヤーカード枠を上記のクラスに格納してある
		 ***/
		private class PlayerCardFrameTeamTable
		{
			public PlayerCardFrameSpec Common;
			/// <summary>
			/// Created empty so teams can be added or looked up without a null check; Common covers
			/// frames shared across teams.
			/// </summary>
			public Dictionary<Player.TeamNo, PlayerCardFrameSpec> TeamTable = new Dictionary<Player.TeamNo, PlayerCardFrameSpec>();
		}

        // 表示する選手アイコンのポテンシャルレベルを返します
        public int GetPotentialLevel(Zentenix.Define.Player.PlayerType playerType, int rarityOrOverlap)
        {
            // Any type other than ORIGINAL, BIG_STAR or MY_BEST keeps this default, so every other
            // Player.PlayerType is ranked as NORMAL.
            CommonDefine.PlayerType workType = CommonDefine.PlayerType.NORMAL;

            switch (playerType)
            {
                case Player.PlayerType.ORIGINAL:
                    workType = CommonDefine.PlayerType.ORIGINAL;
                    break;
                case Player.PlayerType.BIG_STAR:
                    workType = CommonDefine.PlayerType.BIG_STAR;
                    break;
                case Player.PlayerType.MY_BEST:
                    workType = CommonDefine.PlayerType.MY_BEST;
                    break;
            }

            return GetPotentialLevel(workType, rarityOrOverlap);
        }

        //選手アイコンのポテンシャルレベルを返します
        public int GetPotentialLevel(Zentenix.Define.CommonDefine.PlayerType playerType, int rarityOrOverlap)
        {
            RankSelector<int, int> rankSelector;
            // A player type with no registered selector yields level 0 rather than an error.
            if (this.potentialPlayerTypeToLevelSelectorDic.TryGetValue(playerType, out rankSelector) == false)
            {
                return 0;
            }

            // The selector for this player type turns the rarity or overlap count into the
            // displayed level.
            return rankSelector.Rank(rarityOrOverlap);
        }

        //引数のstampIdに対応するギルドチャットスタンプスペックを返す
        public GuildChatStampSpec GetGuildChatStmpSpec(int stampId)
        {
            // An unknown stampId returns null, so callers must null-check the result.
            if (guildChatStampSpecDic.ContainsKey(stampId))
            {
                return guildChatStampSpecDic[stampId];
            }

            return null;
        }

        public List<GuildChatStampSpec> GetGuildChatStmpSpecList()
        {
            // Returns the model's own list, so any change a caller makes to it shows up for every
            // other caller.
            return guildChatStampSpec;
        }

        public GuildChatFixedTextSpec GetGuildChatFixedTextSpec(int fixedTextId)
        {
            if (guildChatFixedTextSpecDic.ContainsKey(fixedTextId))
            {
                return guildChatFixedTextSpecDic[fixedTextId];
            }

            return null;
        }

        public List<GuildChatFixedTextSpec> GetGuildChatFixedTextSpecList()
        {
            return guildChatFixedTextSpec;
        }

        public GuildSpec GetGuildSpec()
        {
            // Only the first guild spec is used, so the list must hold at least one entry.
            return guildSpec[0];
        }

        public List<GuildActiveTimeTextSpec> GetGuildActiveTimeTextSpec()
        {
            return guildActiveTimeTextSpec;
        }

        public string GetSecretaryImage()
        {
            // Uses the first secretary spec's Filename, and falls back to the built-in atlas name
            // when the list is null or empty.
            return this.secretaryImageSpec != null && this.secretaryImageSpec.Count > 0 ? this.secretaryImageSpec[0].Filename : "UIAtlas_Secretary_1";
        }
    }
}
