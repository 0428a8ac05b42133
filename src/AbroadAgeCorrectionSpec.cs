using System;

///<summary>
///年齢補正値
///留学時の年齢補正値を表すマスターデータ
///</summary>
[Serializable]
//<summary>
//タイプ
//0:全能力補正 / 1~7: ポジション毎補正
//</summary>
//<summary>
//年齢下限
//</summary>
//<summary>
//年齢上限
//</summary>
//<summary>
//補正値
//</summary>
public class AbroadAgeCorrectionSpec
{
	/// <summary>
	/// 0 applies to all abilities; 1 to 7 apply per position.
	/// </summary>
	public int Type;
	/// <summary>
	/// AgeLow and AgeHigh bound the age range; whether the ends are inclusive is set by the reading
	/// code.
	/// </summary>
	public int AgeLow;
	public int AgeHigh;
	/// <summary>
	/// A double multiplier.
	/// </summary>
	public double Value;
}
