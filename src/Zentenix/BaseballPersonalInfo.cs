/*
 * Holds a serializable player record whose name getters look up a player spec by card id and
 * original id, passing along whether the player belongs to the current team.
 */
using System;

namespace Zentenix
{
	[System.Serializable]
	public class BaseballPersonalInfo
	{
		public BaseballPersonalInfo()
		{
		}

		/// <summary>
		/// True unless team info exists, m_teamId is positive and it differs from the current team
		/// id; for example, m_teamId 0 yields true.
		/// </summary>
		public bool IsMyself {
			get {
				if (MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo != null && m_teamId > 0) {
					return (m_teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId);
				}
				return true;
			}
		}
		public long getPlayerId() {
			return m_playerId;
		}
		public int getCardId() {
			return m_cardId;
		}
		public string getFullName() {
			return BaseballPlayerSpecProxy.GetPlayerSpec(getCardId(), m_originalId).GetFullName(IsMyself);
		}
		public string getLastName() {
			return BaseballPlayerSpecProxy.GetPlayerSpec(getCardId(), m_originalId).GetLastName(IsMyself);
		}
		public string getShortName() {
			return BaseballPlayerSpecProxy.GetPlayerSpec(getCardId(), m_originalId).GetLastName(IsMyself);
		}

		public int m_cardId;
		/// <summary>
		/// Starts at -1 until a value is assigned.
		/// </summary>
		public long m_playerId = -1;
		public long m_originalId;

		public long m_teamId;

	}
}
