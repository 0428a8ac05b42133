using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix {
	public partial class TopSceneWorker {

		/// <summary>
		/// Values the server sends as numbers.
		/// </summary>
		public static class ConstValue {
			public enum Judge {
				False = 0,
				True = 1,
			}
		}

		/// <summary>
		/// 大会からのお知らせ: the secretary speaks the lines of each tournament event in
		/// eventInfoList, one event after another. An event's eventId is its serif set id, and the
		/// tournament's name fills the event-name wildcard of every line.
		/// </summary>
		private IEnumerator SetSecretaryData() {
			foreach (var info in eventInfoList) {
				SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(info.eventId);
				if (serifs == null) {
					continue;
				}
				var wildCardDictionaries = new List<Dictionary<TextWildCard, string>>();
				foreach (var serif in serifs) {
					wildCardDictionaries.Add(new Dictionary<TextWildCard, string>() { { TextWildCard.TournamentEventName, info.tournamentName } });
				}
				GameObject go = NGUITools.AddChild(eventPlayerParent, simpleEventPlayer);
				SimpleEventPlayer player = go.GetComponent<SimpleEventPlayer>();
				player.SetEventTitle(GetText(TextId.EVENTDATA_TOURNAMENT_INFOMATION));
				yield return player.PlayWithWildCard(serifs, wildCardDictionaries);
			}
		}
	}
}
