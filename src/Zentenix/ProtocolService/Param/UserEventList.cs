namespace Zentenix.ProtocolService.Param
{
	using System;
	
	/// <summary>
	/// ユーザイベントの管理情報を扱うクラス.
	/// </summary>
	[Serializable]
	public class UserEventList
	{
		/// <summary>
		/// ユーザイベントID.
		/// </summary>
		public long eventId;
	}
}
