using System;

///<summary>
///調整用アパレルカラー
///調整用アパレルカラーダウンロードデータ
///</summary>
[Serializable]
//<summary>
//アパレルカラーID
//</summary>
//<summary>
//赤カラーを分解した数値。0〜255（1番目のカラー用）
//</summary>
//<summary>
//緑カラーを分解した数値。0〜255（1番目のカラー用）
//</summary>
//<summary>
//青カラーを分解した数値。0〜255（1番目のカラー用）
//</summary>
public class UniformColorSpec
{
	/// <summary>
	/// Looked up by ColorId from the colour slots of UniformSetSpec.
	/// </summary>
	public int ColorId;
	/// <summary>
	/// Stored as int, not byte, so a value outside 0 to 255 loads without error.
	/// </summary>
	public int ColorR;
	public int ColorG;
	public int ColorB;
}
