using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// FlightObject.Specクラス 
/// </summary>
[System.Serializable]
public class FlightObjectSpec 
{
	/// <summary>
	/// オブジェクトID
	/// </summary>
	public long  ObjectId ;
	/// <summary>
	/// アセット名
	/// </summary>
	public string  AssetName ;
	/// <summary>
	/// 移動速度
	/// </summary>
	public double  Speed ;
	/// <summary>
	/// 回転するか
	/// </summary>
	public int  Rotate ;
	/// <summary>
	/// 回転角度
	/// </summary>
	public int  RotateAngle ;
	/// <summary>
	/// 表示に必要な施設ID
	/// </summary>
	public long  NeedFacilityId1 ;
	/// <summary>
	/// 表示に必要な施設ID(OR)
	/// </summary>
	public long  NeedFacilityId2 ;
	/// <summary>
	/// 演出可能なST
	/// </summary>
	public int  SeType ;
}

/// <summary>
/// FlightObject.Specながーいリスト 
/// </summary>
public class FlightObjectSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the flight object rows; IDs are long, and Speed is a double.
	/// </summary>
	public List<FlightObjectSpec> list = new List<FlightObjectSpec>();
}
