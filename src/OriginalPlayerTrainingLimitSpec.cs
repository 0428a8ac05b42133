/*
 * One row of level integers, one for each of twenty-four abilities, followed by seven aptitude
 * integers. The rows are kept in a ScriptableObject list, and nothing here compares them with a
 * player's levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OriginalPlayerTrainingLimitSpec {
	/// <summary>
	/// Most Lv names match PlayerSpec's level fields, but PowerLv and ControlLv differ from
	/// PlayerSpec's BallPowerLv and BallControlLv. PitchesVarietyLv is a single value, while
	/// PlayerSpec has eleven per-slot levels.
	/// </summary>
	public int EmotionalStrengthLv;
	public int PhysicalStrengthLv;
	public int CatchLv;
	public int ShoulderLv;
	public int PitchingLv;
	public int PitcherReactionLv;
	public int CatcherReactionLv;
	public int FirstReactionLv;
	public int SecondReactionLv;
	public int ThirdReactionLv;
	public int ShortstopReactionLv;
	public int OutfieldReactionLv;
	public int BallSpeedLv;
	public int PowerLv;
	public int ControlLv;
	public int PitchesVarietyLv;
	public int RightHitLv;
	public int LeftHitLv;
	public int BattingEyeLv;
	public int LongHitLv;
	public int RunningLv;
	public int RunTechnologyLv;
	public int BuntLv;
	public int CatcherLeadLv;
	/// <summary>
	/// The seven integers closing the row end in Aptitude rather than Lv.
	/// </summary>
	public int TopBattingOrderAptitude;
	public int CleanupAptitude;
	public int BottomBattingOrderAptitude;
	public int ForerunnerAptitude;
	public int RelayAptitude;
	public int SetupperAptitude;
	public int PreventionAptitude;
}

public class OriginalPlayerTrainingLimitSpecList : ScriptableObject {
	public List<OriginalPlayerTrainingLimitSpec> list= new List<OriginalPlayerTrainingLimitSpec>();
}
