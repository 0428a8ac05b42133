namespace Zentenix.Define.OriginalPlayer
{
	/// <summary>
	/// 育成枠の状態 (OriginalPlayerDevelopmentInfo.status).
	/// </summary>
	public enum DevelopmentStatus
	{
		Setting = 0,	// 設定中
		Training = 1,	// 育成中
		Debut = 2,		// デビュー可能
		Reserve = 3,	// プレミアム枠
	}
}
