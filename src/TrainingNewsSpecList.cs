/*
 * Stores a ScriptableObject list of rows with int NewsId, NewsType and Transition, plus a TextId
 * kept as a string.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TrainingNewsSpec
{
	public int NewsId;
	public int NewsType;
	public int Transition;
	public string TextId;
}

public class TrainingNewsSpecList : ScriptableObject
{
	public List<TrainingNewsSpec> list = new List<TrainingNewsSpec> ();

}
