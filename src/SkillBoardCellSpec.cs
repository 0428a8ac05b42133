using System;

///<summary>
///スキルボードセル
///スキルボードの各セルを管理するマスターデータと接続
///</summary>
[Serializable]
//<summary>
//ボードID
//</summary>
//<summary>
//座標x
//</summary>
//<summary>
//座標y
//</summary>
//<summary>
//スキルの特化種別
//</summary>
//<summary>
//レベル
//</summary>
//<summary>
//そのセルを踏破するのに必要なSP
//</summary>
//<summary>
//メイン枠にスキルタイプ＋番号を設定することで特定のスキルのみ出現させることが出来る
//</summary>
//<summary>
//サブ枠にスキルタイプをしていすることで、排出するスキルを強制的に変える。
//メインがランダムの場合にはスキル種別を絞る役割、メインがspecific指定の場合は変換する役割を持つ
//</summary>
//<summary>
//スキルの排出で特定の個別スキルIDを指定する場合に入力する。
//</summary>
public class SkillBoardCellSpec
{
	/// <summary>
	/// Cells are keyed by board id together with their x and y position.
	/// </summary>
	public int BoardId;
	public int PositionX;
	public int PositionY;
	/// <summary>
	/// The type of specialisation; Level and Sp are the level and the SP needed to clear the cell.
	/// </summary>
	public int Type;
	public int Level;
	public int Sp;
	/// <summary>
	/// Main picks the source and Sub either narrows or converts it, as the comment above says.
	/// </summary>
	public int MainSkillType;
	public int SubSkillType;
	/// <summary>
	/// A specific skill id.
	/// </summary>
	public int GetSkillId;
	/// <summary>
	/// Links to SkillBoardLotterySpec.RandomId for random draws.
	/// </summary>
	public int RandomId;
	/// <summary>
	/// The eight directions run clockwise from Up and hold neighbour links.
	/// </summary>
	public int Up;
	public int RightUp;
	public int Right;
	public int RightDown;
	public int Down;
	public int LeftDown;
	public int Left;
	public int LeftUp;
}
