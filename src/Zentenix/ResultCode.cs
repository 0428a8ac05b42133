namespace Zentenix
{
	/// <summary>
	/// Result codes (response status) a screen checks by name.
	/// </summary>
	public static class ResultCode
	{
		/// <summary>成功</summary>
		public const int SUCCESS = (int)ProtocolStatusCode.OK;

		/// <summary>フォロー検索: the searched team id does not exist</summary>
		public const int FOLLOW_FAIL_ID_NOT_EXISTS = (int)ProtocolStatusCode.ErrorFriendTeamNotFound;
	}
}
