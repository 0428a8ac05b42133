using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// BaseballBuilding.Specクラス
/// </summary>
[System.Serializable]
public class BaseballBuildingSpec
{
	/// <summary>
	/// 野球場施設ID
	/// </summary>
	public int  BuildingId ;
	/// <summary>
	/// 施設種別
	/// </summary>
	public int  Type ;
	/// <summary>
	/// 施設名
	/// </summary>
	public string  Name ;
	/// <summary>
	/// レベル
	/// </summary>
	public int  Level ;
	/// <summary>
	/// モデルLv
	/// </summary>
	public int  ModelLevel ;
	/// <summary>
	/// モデル
	/// </summary>
	public string  Model ;
	/// <summary>
	/// 大きさ：長さ
	/// </summary>
	public int  Length ;
	/// <summary>
	/// 大きさ：幅
	/// </summary>
	public int  Width ;
	/// <summary>
	/// 建築時間
	/// </summary>
	public int  BuildTime ;
}

/// <summary>
/// BaseballBuilding.Specながーいリスト
/// </summary>
public class BaseballBuildingSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the building rows, looked up by ID and level.
	/// </summary>
	public List<BaseballBuildingSpec> list = new List<BaseballBuildingSpec>();
}
