using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Result handed back by the step-up select window; bonusId -1 means nothing chosen.
	/// </summary>
	public class ShopStepupGachaSelectedItem
	{
		// ==============================================
		// Properties
		// ==============================================
		/// <summary>
		/// bonusId while no bonus is chosen; the select and confirm windows reset it to -1.
		/// </summary>
		public const int	UnselectedBonusId = -1;

		public int 			bonusId;	// ガチャステップアップ補正ID
		public GachaInfo	gachaInfo;	// ガチャステップ情報
	}
}
