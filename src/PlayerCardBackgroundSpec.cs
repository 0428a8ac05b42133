using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// PlayerCardBackground.Specクラス 
/// </summary>
[System.Serializable]
public class PlayerCardBackgroundSpec 
{
	/// <summary>
	/// サービス区分
	/// </summary>
	public int  Category ;
	/// <summary>
	/// タイプ
	/// </summary>
	public int  PlayerType ;
	/// <summary>
	/// レアリティ
	/// </summary>
	public int  Rarity ;
	/// <summary>
	/// 大サイズ背景
	/// </summary>
	public string  BigCardBackground ;
	/// <summary>
	/// 大サイズ背景エフェクト
	/// </summary>
	public string  BigCardEffect ;
	/// <summary>
	/// 小サイズ背景
	/// </summary>
	public string  MiniCardBackground ;
}

/// <summary>
/// PlayerCardBackground.Specながーいリスト 
/// </summary>
public class PlayerCardBackgroundSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the card background rows, keyed by category, type and rarity.
	/// </summary>
	public List<PlayerCardBackgroundSpec> list = new List<PlayerCardBackgroundSpec>();
}
