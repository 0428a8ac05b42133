namespace Zentenix.network.json.ProtocolDefine
{
	/// <summary>
	/// Values the protocol sends in condition fields (e.g. TrainingCamp reward "clear").
	/// </summary>
	public static class NetDefine
	{
		/// <summary>条件の達成状態</summary>
		public enum ConditionState
		{
			NotCompleted = 0,	// 未達成
			Completed = 1,		// 達成
		}
	}
}
