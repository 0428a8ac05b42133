/*
 * Fills one row of a tournament history list from a TournamentHistoryInfo record. SetGameData
 * writes the start date, the numbered tournament title, the champion's logo and name, and the
 * player's rank into the widgets held in objects, and keeps the record in historyInfo.
 */
using UnityEngine;

namespace Zentenix
{
	public class TournamentHistoryPanel : MonoBehaviourExtends
	{
		#region クラス定義
		/// <summary>
		/// Serializable so the widget references can be assigned in the Unity inspector.
		/// </summary>
		[System.Serializable]
		public class ObjectGroup
		{
			public UILabel		StartDay;
			public UILabel		WCTNumber;
			public UITexture	TeamLogo;
			public UILabel		TeamName;
			public UILabel		TeamRank;

		}
		#endregion

		#region 変数定義
		public	ObjectGroup						objects;
		private Zentenix.ProtocolService.Param.TournamentHistoryInfo 	historyInfo;
		#endregion

		#region 毎フレーム更新
		private void Start()
		{

		}

		public void OnDestroy()
		{
			// Drops the widget references when the panel is destroyed.
			objects.StartDay	= null;
			objects.TeamLogo	= null;
			objects.TeamName	= null;
			objects.TeamRank	= null;
			objects.WCTNumber	= null;
		}

		private void Update()
		{

		}
		#endregion

		#region コールバック
		public void OnClick()
		{

		}
		#endregion

		#region 更新
		public void SetGameData(Zentenix.ProtocolService.Param.TournamentHistoryInfo history)
		{

			historyInfo = history;
            objects.StartDay.text = historyInfo.startDate;

			// The tournament number fills the NUMBER wildcard of the localized acronym text, so
			// number 3 is inserted as "3".
			objects.WCTNumber.text = GetText(TextId.TOURNAMENT_WCT_TITLE_ACRONYM, new System.Collections.Generic.Dictionary<TextWildCard, string>{ { TextWildCard.NUMBER,	historyInfo.number.ToString() } });
			
			TeamLogoManager TeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance;
			objects.TeamLogo.gameObject.SetActive( true );

			TeamLogo.SetTeamLogo( objects.TeamLogo.gameObject, TeamLogoManager.GetTeamLogoID( history.championLogo ), TeamLogoManager.GetTeamLogoColorID( history.championLogo ), false, null );
			objects.TeamName.text = historyInfo.championTeamName;

			// If a UITeamName component sits on a child named TeamName, it also gets the
			// champion's id and the tournament id; otherwise only the plain label text is set.
			GameObject	name = objects.TeamName.gameObject.FindChild("TeamName", true);
			if( name != null ){
				UITeamName	teamName = name.GetComponent<UITeamName>();
				if( teamName != null ){
					teamName.Set( historyInfo.championTeamName, history.championTeamId, false, historyInfo.tournamentId );
				}
			}

			// An entryStatus of 0 shows the no-entry text. Any other value shows the rank as a
			// number, so rank 5 shows "5".
			if (historyInfo.entryStatus == 0) {
				//エントリーしていない
				objects.TeamRank.text = GetText(TextId.TOURNAMENT_NO_ENTRY);
			} else {
				objects.TeamRank.text = historyInfo.rank.ToString();
			}

		}
		#endregion
	}
}
