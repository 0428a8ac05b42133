using System;

///<summary>
///アイテムパック画像
///アイテムの切り替え時に利用するパッケージ画像を表すマスターデータ
///</summary>
[Serializable]
//<summary>
//スカウトタイプ
//</summary>
//<summary>
//スカウトID（チケットＩＤ）
//</summary>
//<summary>
//パック画像
//</summary>
//<summary>
//表示用画像</atlas>
//</summary>
public class ScoutPackImageSpec
{
	/// <summary>
	/// The type and the id together identify a row.
	/// </summary>
	public int ScoutType;
	public int ScoutId;
	/// <summary>
	/// PackImage and AtlasImage are both name strings; the second is the one used for display.
	/// </summary>
	public string PackImage;
	public string AtlasImage;
}
