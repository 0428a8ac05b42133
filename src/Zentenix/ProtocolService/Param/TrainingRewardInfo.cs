namespace Zentenix.ProtocolService.Param
{
	using System;
	
	/// <summary>
	/// スペシャル守備コーチ専用 - カード報酬情報を扱うクラス.
	/// </summary>
	[Serializable]
	public class TrainingRewardInfo
	{
		/// <summary>
		/// 必要勝利数.
		/// </summary>
		public int winNum;

		/// <summary>
		/// アイテム報酬.
		/// </summary>
		public ItemInfo itemInfo;
	}
}
