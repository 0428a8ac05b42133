namespace Zentenix
{
	/// <summary>
	/// Tween groups used to show and hide a panel by replaying its UITweeners.
	/// </summary>
	public static class TweenFader
	{
		/// <summary>Values are the tween groups: 3 opens (shows), 4 closes (hides), as on the other panels.</summary>
		public enum HideShow
		{
			Appear = 3,
			Disappear = 4,
		}
	}
}
