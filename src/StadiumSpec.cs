/*
 * Serializable stadium rows keyed by Level, with GradeUp, Capacity and BpIncLimit, collected in a
 * ScriptableObject list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stadium.Specクラス
/// </summary>
[System.Serializable]
public class StadiumSpec
{
	public int  Level ;
	public int  GradeUp ;
	public int  Capacity ;
	public int  BpIncLimit ;
}

/// <summary>
/// Stadium.Specながーいリスト
/// </summary>
public class StadiumSpecList : ScriptableObject
{
	public List<StadiumSpec> list = new List<StadiumSpec>();
}
