using System;

///<summary>
///オリジナル化係数
///留学時のオリジナル化の係数
///</summary>
[Serializable]
//<summary>
//費用
//</summary>
//<summary>
//オリジナル化係数
//</summary>
public class AbroadOriginalCorrectionSpec
{
	/// <summary>
	/// The coefficient for a given cost.
	/// </summary>
	public int Cost;
	/// <summary>
	/// A double.
	/// </summary>
	public double Value;
}
