/*
 * Shows the final result of an all-stars event either for the guild (rank, total points, win
 * count) or for the player alone (rank, points). Action first disables any UILocalizeCustom
 * component on the five labels. It then reads a Response and a bool from an object array, makes
 * exactly one of the two result groups active, and writes wildcard-formatted text into that
 * group's labels. Any other kind of obj stops after the localization step, with both groups left
 * as they were.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService.Param;
using Response = Zentenix.ProtocolService.GetEventAllStarsResult.Response;

namespace Zentenix
{
	public class EventPanelFinishAllStars : EventPanel
	{
		// ギルドのオブジェクト
		public GameObject GuildObject;
		public UILabel GuildRankLabel;
		public UILabel GuildPointLabel;
		public UILabel GuildResultLabel;
		
		// 個人のオブジェクト
		public GameObject PersonalObject;
		public UILabel PersonalRankLabel;
		public UILabel PersonalPointLabel;

		void Start()
		{
		
		}
		
		void Update()
		{
		
		}

		public override void Action(object obj)
		{
			base.Action (obj);

			if (GuildRankLabel.GetComponent<UILocalizeCustom>() != null) {
				GuildRankLabel.GetComponent<UILocalizeCustom> ().enabled = false;
			}
			if (GuildPointLabel.GetComponent<UILocalizeCustom>() != null) {
				GuildPointLabel.GetComponent<UILocalizeCustom> ().enabled = false;
			}
			if (GuildResultLabel.GetComponent<UILocalizeCustom>() != null) {
				GuildResultLabel.GetComponent<UILocalizeCustom> ().enabled = false;
			}
			if (PersonalRankLabel.GetComponent<UILocalizeCustom>() != null) {
				PersonalRankLabel.GetComponent<UILocalizeCustom> ().enabled = false;
			}
			if (PersonalPointLabel.GetComponent<UILocalizeCustom>() != null) {
				PersonalPointLabel.GetComponent<UILocalizeCustom> ().enabled = false;
			}


			Response response = null;
			bool party = false;
			// obj must be object[] { Response, bool }, and the bool is inverted: { response, false
			// } gives party = true and the guild view, while { response, true } gives the personal
			// view.
			if (obj is object[]) {
				object[] args = obj as object[];
				response = (Response)args[0];
				party = !(bool)args[1];
			}

			// A non-array obj leaves response null, so the method returns without changing which
			// group is visible.
			if(response == null) {
				return;
			}
			
			// The two groups are driven by opposite values, so exactly one of them is active after
			// this point.
			NGUITools.SetActive(GuildObject, party); // ギルド
			NGUITools.SetActive(PersonalObject, party == false);	// 個人
			
			if (party) {
				GuildRankLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding (response.guildEventRank);
				GuildPointLabel.text = GetText(TextId.EVENT_GVG_GUILD_EVENT_RESULT_POINT, new WildCardValue {
					{ TextWildCard.GuildResultPoint, response.guildTotalPoint.ToString() }
				});
				GuildResultLabel.text = GetText(TextId.EVENT_GVG_GUILD_EVENT_RESULT_WIN_COUNT, new WildCardValue {
					{ TextWildCard.GuildResultWin, response.guildWinNum.ToString() }
				});
			} else {
				PersonalRankLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding (response.eventRank);
				PersonalPointLabel.text = GetText(TextId.EVENT_GVG_GUILD_EVENT_RESULT_POINT, new WildCardValue {
					{ TextWildCard.GuildResultPoint, response.totalPoint.ToString() }
				});
			}
		}
		
		private void SetEventResult(EventLog info)
		{
		}
	}
}
