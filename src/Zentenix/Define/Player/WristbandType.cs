/*
 * Wristband kinds run from zero to six, and None is zero, the default.
 */
namespace Zentenix.Define.Player
{
	/// <summary>
	/// リストバンドの識別IDを定義します。
	/// </summary>
	public enum WristbandType
	{
		None,
		WristShort,
		WristLong,
		FrontArm,
		BRG1 = 4,
		BRG2 = 5,
		WRIST = 6,
	}
}
