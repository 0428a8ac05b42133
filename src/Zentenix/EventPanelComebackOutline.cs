/*
 * Shows the player's comeback league class, rank badge and per-day results from a
 * GetComeBackCommendationSumResult response. The class and badge come from the ApplicationModel
 * team info rather than from the response. The daily labels take resultList entries in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Define;

namespace Zentenix
{
	public class EventPanelComebackOutline : EventPanel
	{
        /// <summary>
        /// Only six League values are keys here. Any rank cast from the team info must be one of
        /// them, because the indexer throws for any other key.
        /// </summary>
        private Dictionary<CommonDefine.League, String> LeagueRankSpriteDictionary = new Dictionary<CommonDefine.League, string>
        {
            {CommonDefine.League.D, "UI_League_D"},
            {CommonDefine.League.C, "UI_League_C"},
            {CommonDefine.League.B, "UI_League_B"},
            {CommonDefine.League.A, "UI_League_A"},
            {CommonDefine.League.S, "UI_League_S"},
            {CommonDefine.League.SS, "UI_League_SS"}
        };

		public UISprite LeagueRankSprite;
		public UILabel LeagueNameLabel;
		public UILabel ClassNameLabel;
		public List<UILabel> DailyResultLabels;

		void Start()
		{
		}

		void Update()
		{
		}
		public override void Action(object obj)
		{
			base.Action(obj);
			if (!(obj is ProtocolService.GetComeBackCommendationSumResult.Response))
				return;

			var response = obj as ProtocolService.GetComeBackCommendationSumResult.Response;
			var responseCount = 0;

			if (ClassNameLabel != null)
			{
				// In the beginner season the rank is fixed at 1. Otherwise it is the leagueRank of
				// the comeBackLeagueInfo entry whose season equals the current pennantCnt.
				var leagueInfoRank = (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.beginnerSeason) ? 1 : MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.comeBackLeagueInfo.Find(x => x.season == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.pennantCnt).leagueRank;
				var rankType = (CommonDefine.League)leagueInfoRank;
				ClassNameLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName(rankType);
				LeagueRankSprite.spriteName = LeagueRankSpriteDictionary[rankType];
			}
			else
			{
				// Without a class label the team info is not read at all.
				LeagueRankSprite.spriteName = LeagueRankSpriteDictionary[CommonDefine.League.D];
			}

			foreach (var dailyResultLabel in DailyResultLabels)
			{
				// Labels past the end of resultList are hidden, so 7 labels and 5 results leave
				// the last 2 hidden.
				if (response.resultList.Count <= responseCount)
				{
					NGUITools.SetActive(dailyResultLabel.gameObject, false);
					continue;
				}
				// The {0,2} format right-aligns win, lose, draw and rank to width 2: 7 gains a
				// leading space and 12 is unchanged.
				dailyResultLabel.text = GetText(TextId.PENNANT_RESULT_COMEBACKLEAGUE_WC, new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.DAY,          response.resultList[responseCount].day.ToString()},
					{ TextWildCard.WIN,          string.Format("{0,2}",response.resultList[responseCount].win.ToString())},
					{ TextWildCard.LOSE,         string.Format("{0,2}",response.resultList[responseCount].lose.ToString())},
					{ TextWildCard.DRAW,         string.Format("{0,2}",response.resultList[responseCount].draw.ToString())},
					{ TextWildCard.RANK,         string.Format("{0,2}",response.resultList[responseCount].rank.ToString())}
				});
				responseCount++;
				
			}
		}
	}
}
