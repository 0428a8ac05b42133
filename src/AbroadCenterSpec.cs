using System;

///<summary>
///留学センター
///留学センター設定を定義しているマスターデータ
///</summary>
[Serializable]
//<summary>
//Lv
//</summary>
//<summary>
//留学可能数
//</summary>
//<summary>
//最大留学期間
//</summary>
//<summary>
//倍率
//</summary>
public class AbroadCenterSpec
{
	/// <summary>
	/// One row per center level.
	/// </summary>
	public int Level;
	/// <summary>
	/// The number of players that can go abroad and the longest stay.
	/// </summary>
	public int MaxPlayers;
	public int MaxDays;
	/// <summary>
	/// A double multiplier.
	/// </summary>
	public double Rate;
}
