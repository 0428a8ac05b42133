namespace AppDefine
{
	using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

	/// <summary>
	/// The result codes the pennant record requests (PennantSceneWorker.ServerRequests.cs) compare their status
	/// with: server status codes of Zentenix.Define.ErrorCode.StatusCode under the names the
	/// pennant code uses.
	/// </summary>
	public static class ErrorCode
	{
		/// <summary>Success (0).</summary>
		public const int ERR_COMMON_SUCCESS = (int)StatusCode.EOk;
		/// <summary>Games not seen yet remain (1603); the scene shows the unseen-game notice, as the other pennant requests do for 1603.</summary>
		public const int ERR_NOT_DOUKO_GAME = (int)StatusCode.EPennantUnconfirmedGame;
		/// <summary>No game exists for the request (1601); the schedule is shown empty.</summary>
		public const int ERR_NOT_SP_LEAGUE_GAME = (int)StatusCode.EPennantUnknownGame;
	}
}
