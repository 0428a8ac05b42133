using System;

///<summary>
///調整用アパレルチームフォント
///調整用アパレルチームフォントのマスターデータ
///</summary>
[Serializable]
//<summary>
//フォントID
//</summary>
//<summary>
//使用するフォントに設定されているテクスチャ名
//</summary>
public class UniformTeamFontSpec
{
	/// <summary>
	/// The key referenced by HomeFontId and VisitorFontId.
	/// </summary>
	public int FontId;
	/// <summary>
	/// A texture name, not a font asset reference.
	/// </summary>
	public string Font;
}
