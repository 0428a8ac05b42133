/*
 * Holds a ScriptableObject list of rows that pair BattingOrder and TrainingResult with an int
 * ResultParam and ComboBonusParam.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BattingTrainingEffectSpec
{
	public int BattingOrder;
	public int TrainingResult;
	public int ResultParam;
	public int ComboBonusParam;
}

public class BattingTrainingEffectSpecList : ScriptableObject
{
	public List<BattingTrainingEffectSpec> list = new List<BattingTrainingEffectSpec> ();

}
