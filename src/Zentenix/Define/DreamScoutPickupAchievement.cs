namespace Zentenix.Define
{
	/// <summary>
	/// ドリームスカウトピックアップ実績に関する定義ファイル
	/// </summary>
	public class DreamScoutPickupAchievement
	{
		/// <summary>
		/// アイテム種別
		/// </summary>
		public enum ItemType
		{
			/// <summary>
			/// The same values as DreamScoutPickupRanking.ItemType.
			/// </summary>
			Player  = 0,  // 選手
			Manager = 1,  // 監督
			Item    = 2,  // アイテム
		}
	}
}
