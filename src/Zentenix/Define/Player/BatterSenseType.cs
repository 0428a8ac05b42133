namespace Zentenix.Define.Player
{
	/// <summary>
	/// Implicit values run from 0 to 6, so add new members at the end.
	/// </summary>
	public enum BatterSenseType
	{
		UpperA,			//上位A
		UpperB,			//上位B
		CleanUpA,		//生え抜きA
		CleanUpB,		//生え抜きB
		LowerA,			//下位A
		LowerB,			//下位B
		Blance,			//バランス
	}
}
