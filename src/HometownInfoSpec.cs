using UnityEngine;

/// <summary>
/// HometownInfo.Specクラス
/// </summary>
[System.Serializable]
public class HometownInfoSpec
{
	/// <summary>
	/// 種別
	/// </summary>
	public int HometownType;
	/// <summary>
	/// 表示名テキストID
	/// </summary>
	public string NameTextId;
	/// <summary>
	/// チュートリアル区画
	/// </summary>
	public int IsTutorial;
	/// <summary>
	/// 野球場表示区画
	/// </summary>
	public int IsBaseballTeam;
	/// <summary>
	/// オーナーリーグ区画
	/// </summary>
	public int IsOriginalPlayer;
}
