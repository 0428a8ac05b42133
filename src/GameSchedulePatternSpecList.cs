/*
 * Unity asset holding a list of schedule pattern rows: week, time text, type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so Unity saves each row in the asset's list.
/// </summary>
[System.Serializable]
public class GameSchedulePatternSpec
{
	public int Week;
	public string Time;
	public int Type;
}
public class GameSchedulePatternSpecList : ScriptableObject
{
	public List<GameSchedulePatternSpec> list = new List<GameSchedulePatternSpec>();
}
