/*
 * Stores a ScriptableObject list with the same four int columns as both pitching training score
 * tables: FrameNum, BallSpeed, TrainingResult and Score.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SpecialPitchingTrainingScoreSpec
{
	public int FrameNum;
	public int BallSpeed;
	public int TrainingResult;
	public int Score;
}

public class SpecialPitchingTrainingScoreSpecList : ScriptableObject
{
	public List<SpecialPitchingTrainingScoreSpec> list = new List<SpecialPitchingTrainingScoreSpec> ();

}
