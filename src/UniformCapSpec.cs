using System;

///<summary>
///調整用アパレル帽
///調整用アパレルのマスターデータ
///</summary>
[Serializable]
//<summary>
//アパレルID
//</summary>
//<summary>
//帽子テクスチャに使用するテクスチャ名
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
public class UniformCapSpec
{
	/// <summary>
	/// Field names must match the downloaded table's columns, because Unity serializes public
	/// fields by name and a rename drops stored values.
	/// </summary>
	public int CapId;
	public string Texture;
	/// <summary>
	/// The three counts share one comment above but belong to the first, second and third colour
	/// slots in that order.
	/// </summary>
	public int Color1stUsed;
	public int Color2ndUsed;
	public int Color3rdUsed;
}
