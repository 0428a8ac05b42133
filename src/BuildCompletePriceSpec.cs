using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// BuildCompletePrice.Specクラス 
/// </summary>
[System.Serializable]
public class BuildCompletePriceSpec 
{
	/// <summary>
	/// 基準値（秒）
	/// </summary>
	public long  BaseSecond ;
	/// <summary>
	/// 料金
	/// </summary>
	public int  Price ;
}

/// <summary>
/// BuildCompletePrice.Specながーいリスト 
/// </summary>
public class BuildCompletePriceSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the completion price rows, each pairing a base time in seconds with a
	/// price.
	/// </summary>
	public List<BuildCompletePriceSpec> list = new List<BuildCompletePriceSpec>();
}
