using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// ConditionCorrection.Specクラス 
/// </summary>
[System.Serializable]
public class ConditionCorrectionSpec 
{
	/// <summary>
	/// 能力の種類
	/// </summary>
	public int  Ability ;
	/// <summary>
	/// 絶不調の加算値
	/// </summary>
	public int  VeryBad ;
	/// <summary>
	/// 不調の加算値
	/// </summary>
	public int  Bad ;
	/// <summary>
	/// 普段の加算値
	/// </summary>
	public int  Normal ;
	/// <summary>
	/// 好調の加算値
	/// </summary>
	public int  Good ;
	/// <summary>
	/// 絶好調の加算値
	/// </summary>
	public int  VeryGood ;
	/// <summary>
	/// スランプの加算値
	/// </summary>
	public int  Slump ;
}

/// <summary>
/// ConditionCorrection.Specながーいリスト 
/// </summary>
public class ConditionCorrectionSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the correction rows; each row has one value per condition state.
	/// </summary>
	public List<ConditionCorrectionSpec> list = new List<ConditionCorrectionSpec>();
}
