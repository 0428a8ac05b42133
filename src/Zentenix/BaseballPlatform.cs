/*
 * Platform checks. IsMobile always returns true, and the stadium choice follows it.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballPlatform
	{
		public static bool IsMobile
		{
			get {
				return true;
			}
		}

		public static bool UseMobileStadium
		{
			get {
				return IsMobile;
			}
		}
	}
}
