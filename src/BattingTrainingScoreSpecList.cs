/*
 * Holds a ScriptableObject list of rows that pair BattingResult and TrainingResult with an int
 * ResultScore and ComboBonusScore.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BattingTrainingScoreSpec
{
	public int BattingResult;
	public int TrainingResult;
	public int ResultScore;
	public int ComboBonusScore;
}

public class BattingTrainingScoreSpecList : ScriptableObject
{
	public List<BattingTrainingScoreSpec> list = new List<BattingTrainingScoreSpec> ();

}
