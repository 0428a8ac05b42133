using System;

///<summary>
///スキル生成式
///スキルを生成する際に使用するアイテムを管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//生成式ID
//</summary>
//<summary>
//生成するスキルのスキルID
//</summary>
//<summary>
//素材１のアイテムID
//</summary>
//<summary>
//素材１の枚数
//</summary>
//<summary>
//素材２のアイテムID
//</summary>
//<summary>
//素材２の枚数
//</summary>
//<summary>
//素材３のアイテムID
//</summary>
//<summary>
//素材３の枚数
//</summary>
//<summary>
//素材４のアイテムID
//</summary>
//<summary>
//素材４の枚数
//</summary>
//<summary>
//消費するYP
//</summary>
public class SkillSyntheticFormulaSpec
{
	/// <summary>
	/// A formula can use up to four materials, each as an id and count pair.
	/// </summary>
	public int FormulaId;
	/// <summary>
	/// The item created by this formula.
	/// </summary>
	public int ItemId;
	/// <summary>
	/// Material slots are filled in order 1 to 4; an unused slot's value is set by the data.
	/// </summary>
	public int Material1Id;
	public int Material1Num;
	public int Material2Id;
	public int Material2Num;
	public int Material3Id;
	public int Material3Num;
	public int Material4Id;
	public int Material4Num;
	/// <summary>
	/// The YP spent on top of the materials.
	/// </summary>
	public int Yp;
}
