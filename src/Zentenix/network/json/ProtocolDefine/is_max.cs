namespace Zentenix.network.json.ProtocolDefine
{
	/// <summary>
	/// is_max of an item the protocol sends: whether the count has reached the item's holding limit.
	/// </summary>
	public enum is_max
	{
		NO = 0,		// 上限未満
		YES = 1,	// 上限到達
	}
}
