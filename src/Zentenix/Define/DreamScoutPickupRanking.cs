namespace Zentenix.Define
{
	/// <summary>
	/// ドリームスカウトピックアップランキングに関する定義ファイル
	/// </summary>
	public class DreamScoutPickupRanking
	{
		/// <summary>
		/// アイテム種別
		/// </summary>
		public enum ItemType
		{
			/// <summary>
			/// The same values as DreamScoutPickupAchievement.ItemType.
			/// </summary>
			Player  = 0,  // 選手
			Manager = 1,  // 監督
			Item    = 2,  // アイテム
		}
	}
}
