namespace Zentenix
{
	/// <summary>
	/// Values of the high-and-low scout that go to and come from the server.
	/// SelectPlayType is sent as PlayContinueHighAndLowScout.request.selectPlay; it follows the
	/// order of CommonDefine.HighAndLowType (None, Low, Even, High), so Draw is the "even" guess.
	/// PlayResultType is one entry of the response's resultWon list.
	/// </summary>
	public static class HighAndLow
	{
		public enum SelectPlayType
		{
			/// <summary>No guess: asks only for the state of the running game (resume, timeout check).</summary>
			Blank = (int)Define.CommonDefine.HighAndLowType.None,
			/// <summary>The next card costs less.</summary>
			Low = (int)Define.CommonDefine.HighAndLowType.Low,
			/// <summary>The next card costs the same.</summary>
			Draw = (int)Define.CommonDefine.HighAndLowType.Even,
			/// <summary>The next card costs more.</summary>
			High = (int)Define.CommonDefine.HighAndLowType.High,
		}

		public enum PlayResultType
		{
			Lose = 0,
			Win = 1,
		}
	}
}
