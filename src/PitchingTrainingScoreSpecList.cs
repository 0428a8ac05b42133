/*
 * Stores a ScriptableObject list of rows, each an int FrameNum, BallSpeed, TrainingResult and
 * Score.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PitchingTrainingScoreSpec
{
	public int FrameNum;
	public int BallSpeed;
	public int TrainingResult;
	public int Score;
}

public class PitchingTrainingScoreSpecList : ScriptableObject
{
	public List<PitchingTrainingScoreSpec> list = new List<PitchingTrainingScoreSpec> ();

}
