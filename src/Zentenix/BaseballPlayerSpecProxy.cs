/*
 * Looks up a player's spec through the ApplicationModel singleton, either from a personal-info
 * record's m_cardId and m_originalId or from those two values directly.
 */
using UnityEngine;




namespace Zentenix
{
	public class BaseballPlayerSpecProxy
	{
		public BaseballPlayerSpecProxy ()
		{
		}

		public static global::PlayerSpec GetPlayerSpec (BaseballPersonalInfo personalInfo)
		{
			return GetPlayerSpec (personalInfo.m_cardId, personalInfo.m_originalId);
		}

		public static global::PlayerSpec GetPlayerSpec (int cardId, long originalId)
		{
			return MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec (cardId, originalId);
		}
	}
}
