using System;

///<summary>
///スキル教習所
///発生させることの出来るスキルのランクを管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//教習所レベル
//</summary>
//<summary>
//生成可能スキルランク
//</summary>
//<summary>
//スキルをクレイる際の割引率
//</summary>
public class SkillInstitutionSpec
{
	/// <summary>
	/// One row per institution level.
	/// </summary>
	public int Level;
	/// <summary>
	/// The highest skill rank that can be created.
	/// </summary>
	public int CreatableSkillLevel;
	/// <summary>
	/// An int rate for discounts.
	/// </summary>
	public int DiscountRate;
}
