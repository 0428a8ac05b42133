using System;

///<summary>
///スキルスロット数YP価格
///拡張できるスキルスロットネの数と金額を管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//拡張したスロットネの数
//</summary>
//<summary>
//YPの価格
//</summary>
public class SkillSlotSpec
{
	/// <summary>
	/// The price for this count of expanded slots.
	/// </summary>
	public int Count;
	/// <summary>
	/// The price in YP.
	/// </summary>
	public int Price;
}
