namespace Zentenix.Define
{
	/// <summary>
	/// ギルド間交流戦 (オールスター) の API が返す status (ErrorCode.StatusCode の GvG 分).
	/// </summary>
	public enum GvgErrorCode
	{
		/// <summary>イベント終了</summary>
		EVENT_END = ErrorCode.StatusCode.EGvgEventEnd,
		/// <summary>イベント開催前 (開催していない)</summary>
		EVENT_NOT_OPEN = ErrorCode.StatusCode.EGvgEventClose,
		/// <summary>オーダー未完成のまま挑戦した</summary>
		GUILD_CHALLENGE_FAIL_MAX_ORDER_MISSING = ErrorCode.StatusCode.EGvgOrderIncomplete,
		/// <summary>同じギルドを週に倒せる回数の上限を超えた</summary>
		GUILD_CRUSHING_COUNT_LIMIT_OVER = 4190,
	}
}
