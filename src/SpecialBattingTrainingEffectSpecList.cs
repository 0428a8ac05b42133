/*
 * Stores a ScriptableObject list with the same four int columns as the batting training effect
 * table: BattingOrder, TrainingResult, ResultParam and ComboBonusParam.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpecialBattingTrainingEffectSpec
{
	public int BattingOrder;
	public int TrainingResult;
	public int ResultParam;
	public int ComboBonusParam;
}

public class SpecialBattingTrainingEffectSpecList : ScriptableObject
{
	public List<SpecialBattingTrainingEffectSpec> list = new List<SpecialBattingTrainingEffectSpec> ();

}
