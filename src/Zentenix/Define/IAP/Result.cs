namespace Zentenix.Define.IAP
{
	/// <summary>
	/// IAPの結果
	/// </summary>
	public enum Result
	{
		/// <summary>
		/// Members take implicit values from 0 in this order, so reordering changes every stored or
		/// compared number.
		/// </summary>
		Purchase,	// 購入した
		Cancel,		// ユーザーがキャンセルした
		Error,		// エラーが発生した
		NotLogin,	// ログインしていない
		Purchasing,	// 決済中
		None,		// 不明な状態
		Success = 6,
	}
}
