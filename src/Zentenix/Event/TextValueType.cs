namespace Zentenix.Event
{
	/// <summary>
	/// Kinds of a TextValue (EventLog.textValues[].type) beyond EventLogValueType, whose 1 to 10
	/// share the same field; so these take the next free numbers.
	/// </summary>
	public enum TextValueType
	{
		/// <summary>接続地の施設設定ID (log set -3)</summary>
		TownCfgId = 11,
	}
}
