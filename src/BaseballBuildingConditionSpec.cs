using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BaseballBuildingCondition.Specクラス
/// </summary>
[System.Serializable]
public class BaseballBuildingConditionSpec
{
	/// <summary>
	/// 条件ID
	/// </summary>
	public string  ConditionId ;
	/// <summary>
	/// 施設画像
	/// </summary>
	public string  Image ;
	/// <summary>
	/// 施設タイプ
	/// </summary>
	public string  TypeId ;
	/// <summary>
	/// 年度
	/// </summary>
	public int  Yp ;
	/// <summary>
	/// 月度
	/// </summary>
	public int  Mp ;
	/// <summary>
	/// 達成条件：旅人Lv
	/// </summary>
	public int  OwnerLevel ;
	/// <summary>
	/// 達成条件：人口数
	/// </summary>
	public int  Population ;
	/// <summary>
	/// 達成条件：企業ID
	/// </summary>
	public int  CompanyId ;
	/// <summary>
	/// 達成条件：企業Lv
	/// </summary>
	public int  CompanyLevel ;
	/// <summary>
	/// 達成条件：生活施設
	/// </summary>
	public int  Life ;
	/// <summary>
	/// 達成条件：交通施設
	/// </summary>
	public int  Traffic ;
	/// <summary>
	/// 達成条件：商業施設
	/// </summary>
	public int  Economy ;
	/// <summary>
	/// 達成条件：娯楽施設
	/// </summary>
	public int  Amusement ;
	/// <summary>
	/// 達成条件：対戦リーグ
	/// </summary>
	public int  League ;
	/// <summary>
	/// 達成条件：球場Lv
	/// </summary>
	public int  StadiumLevel ;
}

/// <summary>
/// BaseballBuildingCondition.Specながーいリスト
/// </summary>
public class BaseballBuildingConditionSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the condition rows, one per building condition.
	/// </summary>
	public List<BaseballBuildingConditionSpec> list = new List<BaseballBuildingConditionSpec>();
}
