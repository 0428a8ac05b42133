/*
 * Stores a ScriptableObject list of rows that combine FrameNum, BallSpeed and TrainingResult with
 * an int Score, shaped like the plain pitching score table.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PitchingTrainingScoreSpSpec
{
	public int FrameNum;
	public int BallSpeed;
	public int TrainingResult;
	public int Score;
}

public class PitchingTrainingScoreSpSpecList : ScriptableObject
{
	public List<PitchingTrainingScoreSpSpec> list = new List<PitchingTrainingScoreSpSpec> ();

}
