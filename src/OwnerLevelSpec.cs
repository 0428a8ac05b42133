using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// OwnerLevel.Specクラス 
/// </summary>
[System.Serializable]
public class OwnerLevelSpec 
{
	/// <summary>
	/// レベル
	/// </summary>
	public int  Level ;
	/// <summary>
	/// 必要経験値
	/// </summary>
	public int  Exp ;
}

/// <summary>
/// OwnerLevel.Specながーいリスト 
/// </summary>
public class OwnerLevelSpecList : ScriptableObject
{
	/// <summary>
	/// Asset container for the owner level rows, each giving the experience needed for its level.
	/// </summary>
	public List<OwnerLevelSpec> list = new List<OwnerLevelSpec>();
}
