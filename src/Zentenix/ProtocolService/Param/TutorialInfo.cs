namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	/// <summary>
	/// Stores tutorial progress for the client.
	/// </summary>
	[Serializable]
	public class TutorialInfo
	{
		/// <summary>
		/// チュートリアル途中保存ポイント.
		/// </summary>
		public int checkPoint;

		/// <summary>
		/// 初期派生式通知ID.
		/// </summary>
		public List<int> firstManuals;
	}
}
