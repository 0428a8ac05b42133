namespace Zentenix
{
	/// <summary>
	/// スコアボードの定義: tween groups of the record ticker and its button, and the timings the board
	/// animation is laid out with.
	/// </summary>
	public static class ScoreBoardDefine
	{
		/// <summary>記録ラベルの1回目のスクロール (tweenGroup)</summary>
		public const int Recordmove = 30;

		/// <summary>記録ラベルの繰り返しスクロール (tweenGroup)</summary>
		public const int ResetRecordmove = 31;

		/// <summary>記録ボタン (tweenGroup)</summary>
		public const int Recordbutton = 32;

		/// <summary>繰り返しスクロールの開始位置 X: the right end the ticker re-enters from</summary>
		public const float ResetPositionX = 200f;

		/// <summary>スコア表示が終わるまでの段数 (nine innings for both rows, one scoreDelay each)</summary>
		public const int ShadowWaitEndPosition = 18;
	}
}
