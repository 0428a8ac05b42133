using System;

///<summary>
///スキルコスト
///スキルコストを管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//コストID
//</summary>
//<summary>
//スキル厳選チケット必要枚数
//</summary>
//<summary>
//Sc必要量
//</summary>
public class SkillCostTypeSpec
{
	/// <summary>
	/// One cost row per id.
	/// </summary>
	public int CostId;
	/// <summary>
	/// Ticket count and Sc amount, both required.
	/// </summary>
	public int TicketNum;
	public int ScNum;
}
