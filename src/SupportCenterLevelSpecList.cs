/*
 * Stores a ScriptableObject list of rows, each giving a Level and four int values, from
 * OriginalPlayerTrainingCount through BpIncLimit.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SupportCenterLevelSpec
{
	public int Level;
	public int OriginalPlayerTrainingCount;
	public int SupportCenterDiscount;
	public int BiorhythmLength;
	public int BpIncLimit;
}

public class SupportCenterLevelSpecList : ScriptableObject
{
	public List<SupportCenterLevelSpec> list = new List<SupportCenterLevelSpec> ();

}
