/*
 * Sets every sprite in the panel to a trophy image chosen by game type and league. On the first
 * call, Action fills a table of sixteen sprite names, one for each of four game types crossed with
 * four leagues. Later calls reuse that table. The argument has to be an object array whose first
 * two elements are the game type and the league as integers.
 */
namespace Zentenix {
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using GameType = Zentenix.Define.CommonDefine.GameType;
	using League = Zentenix.Define.CommonDefine.League;

	public class EventPanelTrophies : EventPanel {

		/// <summary>
		/// Every sprite in this list receives the same trophy name.
		/// </summary>
		public List<UISprite> TorophySprite;
		private readonly MultipleDictionary<GameType, League, string> TorophySpriteName = new MultipleDictionary<GameType, League, string>();

		public EventPanelTrophies() {
		}
		private void Start() {
		}
		private void Update() {
		}

		public override void Action (object obj)
		{
			base.Action (obj);
			// The table is filled only while it is empty, so later calls to Action skip these
			// sixteen additions.
			if (null == TorophySpriteName || 0 == TorophySpriteName.Count())
			{
				TorophySpriteName.Add(GameType.LEAGUE, League.B, "TROPHY_SEASON_REGULAR_B");
				TorophySpriteName.Add(GameType.LEAGUE, League.A, "TROPHY_SEASON_REGULAR_A");
				TorophySpriteName.Add(GameType.LEAGUE, League.S, "TROPHY_SEASON_REGULAR_S");
				TorophySpriteName.Add(GameType.LEAGUE, League.SS, "TROPHY_SEASON_REGULAR_SS");
				TorophySpriteName.Add(GameType.INTERLEAGUE, League.B, "TROPHY_SEASON_INTERL_B");
				TorophySpriteName.Add(GameType.INTERLEAGUE, League.A, "TROPHY_SEASON_INTERL_A");
				TorophySpriteName.Add(GameType.INTERLEAGUE, League.S, "TROPHY_SEASON_INTERL_S");
				TorophySpriteName.Add(GameType.INTERLEAGUE, League.SS, "TROPHY_SEASON_INTERL_SS");
				TorophySpriteName.Add(GameType.CHALLENGE_MATCH, League.B, "TROPHY_CLIMAX_T_B");
				TorophySpriteName.Add(GameType.CHALLENGE_MATCH, League.A, "TROPHY_CLIMAX_T_A");
				TorophySpriteName.Add(GameType.CHALLENGE_MATCH, League.S, "TROPHY_CLIMAX_T_S");
				TorophySpriteName.Add(GameType.CHALLENGE_MATCH, League.SS, "TROPHY_CLIMAX_T_SS");
				TorophySpriteName.Add(GameType.CONTINUITY_POINT, League.B, "TROPHY_CHAMPION_T_B");
				TorophySpriteName.Add(GameType.CONTINUITY_POINT, League.A, "TROPHY_CHAMPION_T_A");
				TorophySpriteName.Add(GameType.CONTINUITY_POINT, League.S, "TROPHY_CHAMPION_T_S");
				TorophySpriteName.Add(GameType.CONTINUITY_POINT, League.SS, "TROPHY_CHAMPION_T_SS");
			}
			// If obj is not an object array, array is null and the lookup below throws; for
			// example, INTERLEAGUE with league S selects "TROPHY_SEASON_INTERL_S".
			var array = obj as object[];
			foreach (UISprite sp in TorophySprite) {
				sp.spriteName = TorophySpriteName [(GameType)(int)array [0],(Zentenix.Define.CommonDefine.League)(int)array [1]];
			}

		}
	}
}
