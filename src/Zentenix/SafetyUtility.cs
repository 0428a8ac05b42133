/*
 * Validates player settings. A hometown is valid when the application model returns a spec for it,
 * and a fan team is valid when its number lies in the inclusive range 0 to 11.
 */
using UnityEngine;

namespace Zentenix
{
	public static class SafetyUtility
	{
		//	ホームタウンの検証.
		public static bool isValidHomeTown(Zentenix.Define.CommonDefine.HometownType home_town)
		{
			var master = MonoBehaviourSingleton<ApplicationModel>.Instance.GetHometownInfoSpec(home_town);
			if (master != null)
			{
				return true;
			}
			return false;
		}

		//	推しチームのvalidation.
		public static bool isValidFanTeam(Zentenix.Define.Player.TeamNo team_no)
		{
			return isInRange((int) team_no, 0, 11);
		}

		static bool isInRange(int value, int min, int max)
		{
			if (value < min) return false;
			if (value > max) return false;
			return true;
		}
	}
}
