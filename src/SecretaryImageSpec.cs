using System;

///<summary>
///秘書ID
///秘書アイコンのマスターデータ
///</summary>
[Serializable]
//<summary>
//秘書ID
//</summary>
//<summary>
//ファイル名
//</summary>
public class SecretaryImageSpec
{
	/// <summary>
	/// The image id used by the dialogue tables.
	/// </summary>
	public int Id;
	/// <summary>
	/// A file name string that has to match an asset.
	/// </summary>
	public string Filename;
}
