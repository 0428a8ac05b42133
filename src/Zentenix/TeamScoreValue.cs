/*
 * Fills one team row of a score ranking. SetData marks the player's own team by comparing teamId
 * with the application model's team, sets logo, name and rank, then copies scoreList into
 * scoreLabels in order. AbsorbLabels swaps in a copy of another label list, and UpdateData
 * overwrites one label by index.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Result;

/// <summary>
/// チームスコア リストオブジェクト
/// </summary>
namespace Zentenix
{
	public class TeamScoreValue : MonoBehaviourExtends
	{

		/// <summary>
		/// スコアラベル
		/// </summary>
		public List<UILabel> scoreLabels = null;

		/// <summary>
		/// チームロゴを貼る親オブジェクト
		/// </summary>
		public GameObject teamLogoPlace = null;

		/// <summary>
		/// チーム名ラベル
		/// </summary>
		public UILabel teamNameLabel = null;

		/// <summary>
		/// チームスコアランキングアイコン
		/// </summary>
		public UISprite rankingIcon = null;

		/// <summary>
		/// チームスコアランキングラベル
		/// </summary>
		public UILabel rankingLabel = null;

		/// <summary>
		/// 色分け
		/// </summary>
		public GameObject UserColor = null;

		/// <summary>
		/// ランキングのアイコンの色ごとの辞書
		/// </summary>
		private Dictionary<int, string> RankIconDictionary = new Dictionary<int, string>() {
			{1, "UIParts_ranking_team_BG_1"},
			{2, "UIParts_ranking_team_BG_2"},
			{3, "UIParts_ranking_team_BG_3"},
		};

		/// <summary>
		/// 初期化
		/// </summary>
		void Start()
		{

		}

		/// <summary>
		/// 更新
		/// </summary>
		void Update()
		{

		}

		/// <summary>
		/// ラベルセット
		/// </summary>
		public void SetData(ProtocolService.Param.TeamResultInfo info, List<string> scoreList)
		{
			var scoreNum = 0;

			// The own-team marker is switched off first so a reused row does not keep it for
			// another team.
			NGUITools.SetActive(this.UserColor, false);
			if (info.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
			{
				NGUITools.SetActive(this.UserColor, true);
			}

			// チームロゴセット
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.teamLogoPlace.GetComponent<UIWidget>(), info.teamLogo);

			// チーム名セット
			this.teamNameLabel.text = info.teamName;
			UITeamName.SetShiftOwnerInformation(teamNameLabel.gameObject, info.teamName, info.teamId);

			// ランクセット
			if (info.rank > 0)
			{
				// Ranks 1 to 3 also get their background sprite from RankIconDictionary, while any
				// higher rank hides the icon. A rank of 0 or less shows a hyphen instead.
				this.rankingLabel.text = string.Format("{0}", info.rank);
				// アイコン色分け
				if (RankIconDictionary.ContainsKey(info.rank))
				{
					this.rankingIcon.spriteName = RankIconDictionary[info.rank];
				}
				else
				{
					NGUITools.SetActive(this.rankingIcon.gameObject, false);
				}
			}
			else
			{
				this.rankingLabel.text = GetText(TextId.COMM_HYPHEN);
				NGUITools.SetActive(this.rankingIcon.gameObject, false);
			}

			if (scoreLabels.IsNullOrEmpty())
			{
				return;
			}
			// Labels are filled in list order and filling stops at the first label whose parent is
			// inactive. With parents active, active, inactive, only scoreList[0] and [1] are read,
			// so scoreList needs at least as many entries as that leading run.
			foreach (var scoreLabel in scoreLabels)
			{
				if (scoreLabel.transform.parent.gameObject.activeInHierarchy)
				{
					scoreLabel.text = scoreList[scoreNum];
				}
				else
				{
					break;
				}
				scoreNum++;
			}
		}

		/// <summary>
		/// ランキング情報更新
		/// </summary>
		public void UpdateData(string score, int num)
		{
			this.scoreLabels[num].text = score;
		}

		/// <summary>
		/// スコアラベルの吸収
		/// </summary>
		public void AbsorbLabels(List<UILabel> labelList)
		{
			if (labelList.IsNullOrEmpty())
			{
				return;
			}
			// A null or empty list is ignored and the current labels are kept; otherwise the list
			// is copied, so later changes to the caller's list do not reach this row.
			scoreLabels = new List<UILabel>(labelList);
		}
	}
}
