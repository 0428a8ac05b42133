using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// SpecialNowprintingCard.Specクラス 
/// </summary>
[System.Serializable]
public class SpecialNowprintingCardSpec 
{
	/// <summary>
	/// 選手種別
	/// </summary>
	public int  PlayerType ;
	/// <summary>
	/// 特殊選手種別
	/// </summary>
	public int  SpPlayerType ;
	/// <summary>
	/// 種別
	/// </summary>
	public int  PlayerKind ;
	/// <summary>
	/// ファイル名
	/// </summary>
	public string  FileName ;
}

/// <summary>
/// SpecialNowprintingCard.Specながーいリスト 
/// </summary>
public class SpecialNowprintingCardSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the special card image rows.
	/// </summary>
	public List<SpecialNowprintingCardSpec> list = new List<SpecialNowprintingCardSpec>();
}
