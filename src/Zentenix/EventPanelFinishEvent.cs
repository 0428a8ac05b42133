/*
 * Shows a finished event's result from an EventLog: textValues[0] gives the rank, [1] the points,
 * and [2] a match count that also yields a round number, with each value formatted through
 * wildcard text.
 */
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class EventPanelFinishEvent : EventPanel
	{
		// イベント結果を表示する
		public UILabel RankLabel;
		public UILabel PointLabel;
		public UILabel ResultLabel;

		void Start()
		{
		
		}
		
		void Update()
		{
		
		}

		public override void Action(object obj)
		{
			base.Action (obj);

			var response = obj as EventLog;

			// Any obj that is not an EventLog, or has fewer than three text values, leaves the
			// labels unchanged.
			if (response == null || response.textValues.Count < 3) {
				return;
			}

			RankLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding ((int)response.textValues[0].value);
			PointLabel.text = GetText(TextId.EVENT_FIGHTING_POINT_DETAIL_SUM_NUM, new WildCardValue {
				{ TextWildCard.EventPoint, response.textValues[1].value.ToString() }
			});

			// イベント結果ログを表示する
			int round = (int)(response.textValues [2].value / 12) + 1;
			// The round is one more than the match count divided by 12, truncated to an int: 11
			// gives round 1, 12 gives round 2, and 25 gives round 3.
			ResultLabel.text = GetText(TextId.EVENT_FIGHTING_FINISH_RESULT_WC, new WildCardValue {
				{ TextWildCard.EventMatchNumber, response.textValues[2].value.ToString() },
				{ TextWildCard.EventMatchRound,  round.ToString() }
			});
		}
	}
}
