/*
 * Stores a ScriptableObject list with the same four int columns as the batting training score
 * table, ending in ResultScore and ComboBonusScore.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpecialBattingTrainingScoreSpec
{
	public int BattingResult;
	public int TrainingResult;
	public int ResultScore;
	public int ComboBonusScore;
}

public class SpecialBattingTrainingScoreSpecList : ScriptableObject
{
	public List<SpecialBattingTrainingScoreSpec> list = new List<SpecialBattingTrainingScoreSpec> ();

}
