/*
 * Holds a ScriptableObject list of rows, each an int Id, a float Speed and an int Rate.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BattingTrainingRateSpec
{
	public int Id;
	public float Speed;
	public int Rate;
}

public class BattingTrainingRateSpecList : ScriptableObject
{
	public List<BattingTrainingRateSpec> list = new List<BattingTrainingRateSpec> ();

}
