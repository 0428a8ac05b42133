using System.Collections;

using Zentenix.Define;

namespace Zentenix
{
	public partial class BeginnersLeagueTopWindow
	{
		/// <summary>
		/// 試合結果の再生: after the server has moved the league on, the match set it played
		/// replaces the one of the same progress in the schedule, the schedule is shown again, and
		/// the event that follows a win or a loss of the quest plays. Its window closes into
		/// OnCloseEventWindow_After.
		/// </summary>
		private IEnumerator CoPlayResult()
		{
			var matchSet = m_updateBeginnerLeagueProgressResponse.matchSet;
			if (matchSet != null && m_getBeginnerLeagueProgressResponse.matchSets != null)
			{
				int index = m_getBeginnerLeagueProgressResponse.matchSets.FindIndex(x => x.progress == matchSet.progress);
				if (index >= 0)
				{
					m_getBeginnerLeagueProgressResponse.matchSets[index] = matchSet;
				}
			}
			SetResultList();

			// The schedule is drawn before the event window covers it.
			yield return null;

			var eventData = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBeginnersLeagueEventSetSpec((CommonDefine.BeginnersLeagueQuestType)m_getBeginnerLeagueProgressResponse.questInfo.questId);
			if (m_eventWindow == null || eventData == null)
			{
				yield break;
			}

			var eventType = (CommonDefine.BeginnersLeagueEventType)(m_updateBeginnerLeagueProgressResponse.win == 1 ? eventData.EventTypeAfterWin : eventData.EventTypeAfterLose);
			m_eventWindow.onClose += OnCloseEventWindow_After;
			SetInputEnable(false);
			m_eventWindow.Open(new object[] { eventType, BeginnersLeagueEvent.MessageType.MessageOn, m_getBeginnerLeagueProgressResponse, -1 });
		}
	}
}
