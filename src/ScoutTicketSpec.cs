using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ScoutTicket.Specクラス 
/// </summary>
[System.Serializable]
public class ScoutTicketSpec 
{
	/// <summary>
	/// チケットID
	/// </summary>
	public int  TicketId ;
	/// <summary>
	/// アイテムID
	/// </summary>
	public int  ItemId ;
	/// <summary>
	/// 種別
	/// </summary>
	public int  Type ;
	/// <summary>
	/// 消費コイン
	/// </summary>
	public int  Cost ;
	/// <summary>
	/// 名前
	/// </summary>
	public string  Name ;
	/// <summary>
	/// 説明
	/// </summary>
	public string  Explanation ;
	/// <summary>
	/// リスト画像ファイル名
	/// </summary>
	public string  ImageFileName ;
	/// <summary>
	/// チケット種類
	/// </summary>
	public int  TicketType ;
}

/// <summary>
/// ScoutTicket.Specながーいリスト 
/// </summary>
public class ScoutTicketSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the scout ticket rows, keyed by ticket ID.
	/// </summary>
	public List<ScoutTicketSpec> list = new List<ScoutTicketSpec>();
}
