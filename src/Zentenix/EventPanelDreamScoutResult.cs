/*
 * Writes a dream scout event's standing, points and win count into three labels from an EventLog,
 * whose textValues hold them at indexes 0, 1 and 2.
 */
using System;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
	public class EventPanelDreamScoutResult : EventPanel
	{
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
			base.Action(obj);
			var eventInfo = obj as ProtocolService.Param.EventLog;
			// Any object that is not an EventLog, or one with fewer than three values, leaves the
			// labels untouched.
			if (eventInfo == null || eventInfo.textValues.Count < 3)
				return;
			// Before its text is written, each label's UILocalizeCustom is disabled when the label
			// has one.
			var rankLocalize = RankLabel.GetComponent<UILocalizeCustom>();
			if (rankLocalize != null)
				rankLocalize.enabled = false;
			// The rank value is cast to int and formatted as a standing by TextManager.
			RankLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding((int)eventInfo.textValues[0].value, TextManager.LangType.None);
			
			var valueLocalize = PointLabel.GetComponent<UILocalizeCustom>();
			if(valueLocalize != null)
				valueLocalize.enabled = false;

			PointLabel.text = GetText(TextId.EVENT_DREAMSCOUT_EVENT_RESULT_POINT, new WildCardValue{
				{ TextWildCard.GET_DREAMSCOUT_AUTHENTICATION_POINT, eventInfo.textValues[1].value.ToString()},
			});

			var resultLocalize = ResultLabel.GetComponent<UILocalizeCustom>();
			if(resultLocalize != null)
				resultLocalize.enabled = false;
			ResultLabel.text = GetText(TextId.EVENT_DREAMSCOUT_EVENT_RESULT_WIN_COUNT, new WildCardValue{
				{TextWildCard.DREAMSCOUT_WIN_COUNT, eventInfo.textValues[2].value.ToString()},
			});
		}
	}
}
