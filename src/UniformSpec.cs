using System;

///<summary>
///調整用アパレルユニフォーム
///調整用アパレルユニフォームのマスターデータ
///</summary>
[Serializable]
//<summary>
//アパレルID
//</summary>
//<summary>
//ユニフォームテクスチャに使用するテクスチャ名
//</summary>
//<summary>
//背番号と文字フォントのプリセットに使用する名前
//</summary>
//<summary>
//ガンナー背番号に使用するプリセット名
//</summary>
//<summary>
//保持している場合の上付きに必要なカラー必要数
//</summary>
//<summary>
//保持している場合の上付きに必要なカラー必要数
//</summary>
//<summary>
//保持している場合の上付きに必要なカラー必要数
//</summary>
public class UniformSpec
{
	/// <summary>
	/// The key that UniformSetSpec refers to.
	/// </summary>
	public int UniformId;
	public string Texture;
	/// <summary>
	/// Preset names stored as strings; they have to match an existing preset for it to be found.
	/// </summary>
	public string Backfont;
	public string BackfontSmall;
	/// <summary>
	/// One count per colour slot, in the same order as the colour ids of UniformSetSpec.
	/// </summary>
	public int Color1stUsed;
	public int Color2ndUsed;
	public int Color3rdUsed;
}
