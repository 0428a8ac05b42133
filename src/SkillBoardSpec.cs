using System;

///<summary>
///スキルボード
///スキルボードを管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//スキルボードＩＤ
//</summary>
//<summary>
//購入時などに設定されるスキルボードの厳選用のアイテムID（現在は使われていない）
//</summary>
//<summary>
//スキルボードの名称
//</summary>
//<summary>
//スキルボードのタイプ
//</summary>
public class SkillBoardSpec
{
	/// <summary>
	/// Referenced by SkillBoardCellSpec.BoardId.
	/// </summary>
	public int BoardId;
	/// <summary>
	/// Marked above as unused.
	/// </summary>
	public int ItemId;
	public string Name;
	public int Type;
	/// <summary>
	/// Height and Width bound the cell positions.
	/// </summary>
	public int Height;
	public int Width;
	/// <summary>
	/// A lottery type as an int code.
	/// </summary>
	public int LotteryType;
}
