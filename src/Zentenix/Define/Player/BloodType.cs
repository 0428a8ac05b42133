namespace Zentenix.Define.Player
{
	/// <summary>
	/// 血液型
	/// </summary>
	public enum BloodType
	{
		/// <summary>
		/// Unknown is last (4), while A is 0 and so is the default value.
		/// </summary>
		A,
		B,
		O,
		AB,
		Unknown,
	}
}
