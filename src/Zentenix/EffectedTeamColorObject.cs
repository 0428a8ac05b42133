using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// One first-team roster (the fielders or the pitchers) shown beside a team colour: one row per
	/// player with the player's name, and a mark on the players the colour affects. Rows beyond the
	/// roster stay empty.
	/// </summary>
	public class EffectedTeamColorObject : MonoBehaviourExtends
	{
		[System.Serializable]
		public class PlayerRow
		{
			/// <summary>選手名</summary>
			public UILabel name;
			/// <summary>Shown when the colour affects this player.</summary>
			public GameObject effected;
		}

		/// <summary>Rows in roster order, set in the Inspector.</summary>
		public List<PlayerRow> rows = new List<PlayerRow>();

		/// <summary>
		/// Fills the rows from the team's own player list. A player whose id is in
		/// effectedPlayerIds gets the mark; an empty id list marks nobody.
		/// </summary>
		public void SetData(List<PlayerInfo> players, List<long> effectedPlayerIds)
		{
			var names = new List<string>();
			var ids = new List<long>();
			foreach (var player in players)
			{
				names.Add(GetPlayerName(player));
				ids.Add(player.playerId);
			}
			SetRows(names, ids, effectedPlayerIds);
		}

		/// <summary>
		/// Same, from the first-team list of a game record.
		/// </summary>
		public void SetData(List<FirstTeamPlayerInfo> players, List<long> effectedPlayerIds)
		{
			var names = new List<string>();
			var ids = new List<long>();
			foreach (var player in players)
			{
				names.Add(player.name);
				ids.Add(player.playerId);
			}
			SetRows(names, ids, effectedPlayerIds);
		}

		/// <summary>
		/// Empties every row and takes every mark away.
		/// </summary>
		public void SetDataClear()
		{
			SetRows(new List<string>(), new List<long>(), new List<long>());
		}

		private void SetRows(List<string> names, List<long> ids, List<long> effectedPlayerIds)
		{
			for (int i = 0; i < rows.Count; i++)
			{
				var row = rows[i];
				bool exists = i < names.Count;
				if (row.name != null)
				{
					row.name.text = exists ? names[i] : string.Empty;
				}
				if (row.effected != null)
				{
					NGUITools.SetActive(row.effected, exists && effectedPlayerIds != null && effectedPlayerIds.Contains(ids[i]));
				}
			}
		}

		/// <summary>
		/// Name as the other colour lists show it: the last name for an original player, the full
		/// name otherwise, in half-width katakana.
		/// </summary>
		private string GetPlayerName(PlayerInfo p)
		{
			PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(p.cardId, p.originalPlayerId);
			if (playerSpec == null)
			{
				return GetText(TextId.ORGANIZATION_PLAYER_UNREGISTERED);
			}
			string name = p.IsOriginal() ? playerSpec.LastName : playerSpec.FullName;
			return name.ToKatakanaHalfFromKatakana();
		}
	}
}
