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
		public int 			bonusId;	// ガチャステップアップ補正ID
		public GachaInfo	gachaInfo;	// ガチャステップ情報
	}
}
