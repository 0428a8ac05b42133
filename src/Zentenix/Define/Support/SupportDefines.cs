using Zentenix.ProtocolService.Param;

namespace Zentenix.Define.Support
{
	public class SupportDefines
	{
		/// <summary>
		/// Days of remaining time added per manager rarity step.
		/// </summary>
		public const int ManagerAddRemainingDays = 4;
	}
}
