/*
 * Stores a ScriptableObject list of rows by Level, each giving an available count and a name for
 * ground, bullpen and indoor.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TrainingFieldSpec
{
	public int Level;
	public int GroundAvailableNum;
	public int BullpenAvailableNum;
	public int IndoorAvailableNum;
	public string GroundName;
	public string BullpenName;
	public string IndoorName;
}

public class TrainingFieldSpecList : ScriptableObject
{
	public List<TrainingFieldSpec> list = new List<TrainingFieldSpec> ();

}
