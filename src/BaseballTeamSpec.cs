using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BaseballTeam.Specクラス
/// </summary>
[System.Serializable]
public class BaseballTeamSpec
{
	/// <summary>
	/// チームNO
	/// </summary>
	public int  TeamNo ;
	/// <summary>
	/// リーグ種別
	/// </summary>
	public int  LeagueType ;
	/// <summary>
	/// チーム名
	/// </summary>
	public string  Name ;
	/// <summary>
	/// 並び順
	/// </summary>
	public int  OrderNo ;
}

/// <summary>
/// BaseballTeam.Specながーいリスト
/// </summary>
public class BaseballTeamSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the team rows; OrderNo, not list position, sets the display order.
	/// </summary>
	public List<BaseballTeamSpec> list = new List<BaseballTeamSpec>();
}
