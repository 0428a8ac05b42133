using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ExciteMatchCondition.Specクラス 
/// </summary>
[System.Serializable]
public class ExciteMatchConditionSpec 
{
	/// <summary>
	/// 試合条件ID
	/// </summary>
	public int  ConditionId ;
	/// <summary>
	/// 名称
	/// </summary>
	public string  Name ;
	/// <summary>
	/// 種別
	/// </summary>
	public int  Type ;
	/// <summary>
	/// チーム範囲
	/// </summary>
	public int  TeamScope ;
	/// <summary>
	/// 選手範囲
	/// </summary>
	public int  PlayerScope ;
	/// <summary>
	/// チーム人数
	/// </summary>
	public int  TeamNum ;
	/// <summary>
	/// 選手人数
	/// </summary>
	public int  PlayerNum ;
	/// <summary>
	/// コスト
	/// </summary>
	public int  Cost ;
}

/// <summary>
/// ExciteMatchCondition.Specながーいリスト 
/// </summary>
public class ExciteMatchConditionSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the match condition rows, keyed by condition ID.
	/// </summary>
	public List<ExciteMatchConditionSpec> list = new List<ExciteMatchConditionSpec>();
}
