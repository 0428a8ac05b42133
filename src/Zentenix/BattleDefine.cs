namespace Zentenix
{
	/// <summary>
	/// 打順の定義 (batting order numbers 1 to 9 by role).
	/// </summary>
	public static class BattleDefine
	{
		/// <summary>1番打者</summary>
		public const int HITTER_FIRST_ORDER = 1;

		/// <summary>2番打者</summary>
		public const int HITTER_SECOND_ORDER = 2;

		/// <summary>クリーンアップ: 4番, 3番, 5番 in order of priority</summary>
		public static readonly int[] CLEANUP_ORDER = { 4, 3, 5 };

		/// <summary>クリーンアップ以外: 6番から9番</summary>
		public static readonly int[] HITTER_OTHER_ORDER = { 6, 7, 8, 9 };
	}
}
