namespace Zentenix.ProtocolService.CommonConstant
{
	/// <summary>
	/// ログインボーナスの報酬の受取状態 (LoginItemInfo.state).
	/// </summary>
	public static class LoginBonus
	{
		public enum State
		{
			NotGet = 0,		// 未受取
			Get = 1,		// 受取済
			Expiration = 2,	// 期限切れ
		}
	}
}
