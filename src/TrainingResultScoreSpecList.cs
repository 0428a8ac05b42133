/*
 * Stores a ScriptableObject list of rows, each giving a Type, a ScoreMin to ScoreMax span, an
 * EventId and an Image string.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TrainingResultScoreSpec
{
	public int Type;
	public int ScoreMin;
	public int ScoreMax;
	public int EventId;
	public string Image;
}

public class TrainingResultScoreSpecList : ScriptableObject
{
	public List<TrainingResultScoreSpec> list = new List<TrainingResultScoreSpec> ();

}
