/*
 * Holds a ScriptableObject list of place rows, each carrying int identifiers and amounts such as
 * Spend and Span, display strings such as LocalName, Explain and Logo, an int map position, and a
 * run of int fields ending in Lv.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DestinationSpec
{
	public int PlaceId;
	public int ContinentName;
	public int Level;
	public string LocalName;
	public string LeagueName;
	public int Spend;
	public int Span;
	public int SouvenirId;
	public int SouvenirRate;
	/// <summary>
	/// PositionX and PositionY are whole numbers, so any placement is stored at integer precision.
	/// </summary>
	public int PositionX;
	public int PositionY;
	public int SpanSeries;
	public string Explain;
	public string Series;
	public string Condition;
	public string Logo;
	public int BatterEmotionalStrengthLv;
	public int RightHitLv;
	public int LeftHitLv;
	public int LongHitLv;
	public int RunningLv;
	public int RunTechnologyLv;
	public int BuntLv;
	public int CatchLv;
	public int ShoulderLv;
	public int PitchingLv;
	public int ReactionLv;
	public int CatcherLeadLv;
	public int PitcherEmotionalStrengthLv;
	public int PhysicalStrengthLv;
	public int BallSpeedLv;
	public int BallPowerLv;
	public int BallControlLv;
	public int PitchesVarietyLv;
}

public class DestinationSpecList : ScriptableObject
{
	public List<DestinationSpec> list = new List<DestinationSpec> ();

}
