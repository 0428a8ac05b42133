/*
 * Fills one standings row with the team logo, a rank background and label, the team name, an
 * own-team highlight, a league band sized to its label, and rank up/down borders.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix {
	public class MatchResultTeamValue : MonoBehaviourExtends {
		
		/// <summary>
		/// Padding added to the league label's width to get the band sprite width.
		/// </summary>
		const int leaguenameSpace = 28;

		public UISprite RankIcon;
		public UILabel RankLabel;
		public UILabel TeamName;
		public GameObject TeamLogoPlace;
		public GameObject RedLeagueColor;
		public UILabel RedLeagueLabel;
		public GameObject BlueLeagueColor;
		public UILabel BlueLeagueLabel;
		public GameObject UserColor;
		public GameObject RankUpBorder;
		public GameObject RankDownBorder;

		
		/// <summary>
		/// Only ranks 1 to 3 have a background sprite; for other ranks the icon object is
		/// deactivated.
		/// </summary>
		private Dictionary<int, string> RankIconDictionary = new Dictionary<int, string>(){{1, "UIParts_ranking_team_BG_1"}, {2, "UIParts_ranking_team_BG_2"}, {3, "UIParts_ranking_team_BG_3"}};
		
		/// <summary>
		/// Static map shared by all rows, keyed by leagueId with leagueId % 2 as the value.
		/// MatchResult clears it before each rebuild.
		/// </summary>
		public static Dictionary<long, int> colorDictionary = new Dictionary<long, int>();
		
		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		public void SetValue (ConfResultInfo info, bool RankUp = false, bool RankDown = false) {

			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget (TeamLogoPlace.GetComponent<UIWidget>(), info.teamLogo);
			// Rank is the last positive rankInfo value, or 0 if there is none. A rank of 0 shows
			// the hyphen text.
			int rank = info.rankInfo.FindLast(r => r > 0);
			if (RankIconDictionary.ContainsKey(rank)) {
				RankIcon.spriteName = RankIconDictionary[rank];

			} else {
				NGUITools.SetActive(RankIcon.gameObject, false);
			}
			if (rank > 0) {
				RankLabel.text = rank.ToString ();
			} else {
				RankLabel.text = GetText(TextId.COMM_HYPHEN);
			}

			TeamName.text = info.teamName;
			// The name is set with the last argument false, matching the comment that the name
			// must not link to the owner's page.
			UITeamName.SetShiftOwnerInformation(TeamName.gameObject, info.teamName, info.teamId, false); // 遷移できないようにする
			if (info.teamId == (ApplicationModel.Instance.teamInfo.teamId)) {
				NGUITools.SetActive (UserColor, true);
			} else {
				NGUITools.SetActive (UserColor, false);
			}

			/* 登録されていなければ、登録する */
			if (!colorDictionary.ContainsKey (info.leagueId)) {
				// Example: leagueId 7 stores 1 and leagueId 8 stores 0. Only the first row per
				// league adds an entry.
				int color = (int)info.leagueId % 2;
				colorDictionary.Add (info.leagueId, color);
			}
			if (info.leagueNameId == 1) {
				NGUITools.SetActive (RedLeagueColor, true);
				NGUITools.SetActive (BlueLeagueColor, false);
				var tempSprite = RedLeagueColor.GetComponent<UISprite>();
				RedLeagueLabel.text = info.leagueName;
				// The band keeps its height and takes the label width plus 28; a 100-wide label
				// gives a 128-wide band.
				RedLeagueColor.GetComponent<UISprite>().SetDimensions((int)RedLeagueLabel.localSize.x + MatchResultTeamValue.leaguenameSpace, (int)tempSprite.localSize.y);
			} else if (info.leagueNameId == 2) {
				NGUITools.SetActive (RedLeagueColor, false);
				NGUITools.SetActive (BlueLeagueColor, true);
				var tempSprite = BlueLeagueColor.GetComponent<UISprite>();
				BlueLeagueLabel.text = info.leagueName;
				BlueLeagueColor.GetComponent<UISprite>().SetDimensions((int)BlueLeagueLabel.localSize.x + MatchResultTeamValue.leaguenameSpace, (int)tempSprite.localSize.y);
			} else {
				NGUITools.SetActive (RedLeagueColor, false);
				NGUITools.SetActive (BlueLeagueColor, false);
			}

			// Borders are toggled only when both objects are assigned.
			if (RankDownBorder != null && RankUpBorder != null) {
				NGUITools.SetActive (RankDownBorder, RankDown);
				NGUITools.SetActive (RankUpBorder, RankUp);
			}
		}

	}
}
