/*
 * Holds one roster entry as plain public fields: roster type, batting order, an id kept as
 * m_cardId, and the names. The constructor sets each field once and takes the last name before the
 * first.
 */
using UnityEngine;
namespace Zentenix
{
	public class SamplePlayerData
	{
		public ConstBaseballCommon.RosterType	m_rosterType;
		public ConstBaseballCommon.BattingOrder	m_battingOrder;
		public int				m_cardId;
		public string m_firstName;
		public string m_lastName;
		public SamplePlayerData(ConstBaseballCommon.RosterType rosterType, ConstBaseballCommon.BattingOrder battingOrder, int id, string lastName, string firstName)
		{
			m_rosterType	= rosterType;
			m_battingOrder	= battingOrder;
			m_cardId		= id;
			m_lastName		= lastName;
			m_firstName		= firstName;
		}
	};
}
