using System;

///<summary>
///プレゼントボックス制限数
///プレゼント制限情報を管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//未受け取りプレゼント情報数
//</summary>
//<summary>
//ひき選手数
//</summary>
public class PresentboxInfoSpec
{
	/// <summary>
	/// Two separate caps, one on presents and one on players held.
	/// </summary>
	public int GetInfoLimitNum;
	/// <summary>
	/// Int limits; what happens when one is reached is decided by the reading code.
	/// </summary>
	public int GetCardLimitNum;
}
