namespace Zentenix.Training
{
	/// <summary>
	/// 応援練習で選ぶ選手の種類 (TrainingType の野手・投手と同じ値).
	/// </summary>
	public static class TrainingPlayerType
	{
		public const int FIELDER = (int)TrainingType.FIELDER;
		public const int PITCHER = (int)TrainingType.PITCHER;
	}
}
