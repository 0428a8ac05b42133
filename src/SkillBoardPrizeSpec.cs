using System;

///<summary>
///スキルボード報酬テーブル
///スキルボードの報酬の種類・数を管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//マスに対応するPrizeID
//</summary>
//<summary>
//系統
//</summary>
//<summary>
//枠の中での抽選の確率
//</summary>
//<summary>
//報酬種類がアイテムならアイテムID、スキルならSkillID
//</summary>
//<summary>
//報酬でもらえるYP数
//</summary>
public class SkillBoardPrizeSpec
{
	/// <summary>
	/// Rows sharing a PrizeId form one draw.
	/// </summary>
	public int PrizeId;
	public int Series;
	/// <summary>
	/// Weight within that draw.
	/// </summary>
	public int Rate;
	/// <summary>
	/// Holds an item id or a skill id depending on the reward kind.
	/// </summary>
	public int ItemId;
	public int Yp;
}
