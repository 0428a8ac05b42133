namespace Zentenix.Define
{
	/// <summary>
	/// ドリームスカウト機能に関する定義ファイル
	/// </summary>
	public class DreamScout
	{
		/// <summary>
		/// 該当選手の詳細表示の開閉状態
		/// </summary>
		public enum DetailOpenStatus
		{
			/// <summary>
			/// Explicit values 0 and 1.
			/// </summary>
			Dialog = 0,   // ダイアログがハミ出た場合の表示
			Web    = 1,	  // WEBページがハミ出た場合の表示
		}
	}
}
