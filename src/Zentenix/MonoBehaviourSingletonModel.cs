namespace Zentenix
{
	/// <summary>
	/// Tables the excite/order match screens share through the model.
	/// </summary>
	public static class MonoBehaviourSingletonModel
	{
		/// <summary>
		/// BP 回復量 (RecoverItemInfo.recoverPoint). Empty はチケットなし (ボール使用),
		/// Full は全回復チケット; OrderMatchPanel が recoverPoint 昇順に並べるので Full が最大.
		/// </summary>
		public enum EnumExciteBpTable
		{
			Empty = 0,
			One = 1,
			Five = 5,
			Full = 100,
		}
	}
}
