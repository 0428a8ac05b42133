namespace com.dorbetor.Service {
	/// <summary>
	/// コアで使用するアカウントのタイプ列挙値です。
	/// <para>
	/// 設定可能な値は以下の通りです。
	/// <para />
	/// <item>
	/// <description>Debug - デバッグ用アカウント</description>
	/// </item>
	/// <item>
	/// <description>IOs - iOS用アカウント</description>
	/// </item>
	/// <item>
	/// <description>Android - Android用アカウント</description>
	/// </item>
	/// <item>
	/// <description>DorbetorId - Dorbetor ID</description>
	/// </item>
	/// <item>
	/// <description>YahooId - Yahoo! ID</description>
	/// </item>
	/// </para>
	/// </summary>
	public enum AccountTypes {

		/// <summary>
		/// デバッグ用アカウント。
		/// </summary>
		Debug = 0,

		/// <summary>
		/// iOS用アカウント。
		/// </summary>
		IOs = 1,

		/// <summary>
		/// Android用アカウント。
		/// </summary>
		Android = 2,

		/// <summary>
		/// Dorbetor ID。
		/// </summary>
		DorbetorId = 3,

		/// <summary>
		/// Yahoo! ID。
		/// </summary>
		YahooId = 4,

		/// <summary>
		/// アカウントなし (キーを持たない)。
		/// </summary>
		None = -1,

		/// <summary>
		/// DorbetorId の別名。
		/// </summary>
		DORBETOR = DorbetorId,
	}

}
