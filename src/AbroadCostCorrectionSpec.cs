/*
 * Coefficient row keyed by Type, stored in AbroadCostCorrectionSpecList.
 */
using System;

///<summary>
///費用算出係数
///留学時の支払う費用の係数。係数は4種類で、その係数毎のコスト評価を10段階評価で表す
///</summary>
[Serializable]
//<summary>
//タイプ
//</summary>
public class AbroadCostCorrectionSpec
{
	public int Type;
	/// <summary>
	/// Cost1 to Cost10 are ten named fields, not an array, so choosing one by index needs an
	/// explicit mapping.
	/// </summary>
	public double Cost1;
	public double Cost2;
	public double Cost3;
	public double Cost4;
	public double Cost5;
	public double Cost6;
	public double Cost7;
	public double Cost8;
	public double Cost9;
	public double Cost10;
}
