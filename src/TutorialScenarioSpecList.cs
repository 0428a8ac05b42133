/*
 * Stores a ScriptableObject list of tutorial steps, each with int ids, a GuideSequence and
 * GuideType, and six int guide adjustments.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TutorialScenarioSpec
{
	public int ScenarioId;
	/// <summary>
	/// Image is an int here, not a string as in the training result score table.
	/// </summary>
	public int Image;
	public int SecretarySerifId;
	public int GuideSequence;
	public int GuideType;
	public int PointId;
	public int GuideAdjustTop;
	public int GuideAdjustRight;
	public int GuideAdjustBottom;
	public int GuideAdjustLeft;
	public int GuideAdjustFingerX;
	public int GuideAdjustFingerY;
}

public class TutorialScenarioSpecList : ScriptableObject
{
	public List<TutorialScenarioSpec> list = new List<TutorialScenarioSpec> ();

}
