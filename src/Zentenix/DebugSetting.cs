using Zentenix.Define.Player;

namespace Zentenix
{
	/// <summary>
	/// Developer switches set from the debug console and the config file (kept separate from the
	/// game): delayed API answers, log output, player looks override, dummy item images, saving
	/// the team organisation log, and a fixed secretary image (index 1..5, 0 = off).
	/// </summary>
	public class DebugSetting : MonoBehaviourSingleton<DebugSetting>
	{
		public bool isApiResponseDelayed;
		public float apiResponseDelayedSecond;
		public bool DebugLogEnable;
		public bool OverwriteLooksType;
		public LooksType LooksType = LooksType.None;
		public bool UseDummyItemImage;
		public bool TeamOrganizedLogEnabled;
		public int SecretaryImageIndex;
		public bool SecretaryImageDebugEnabled;
	}
}
