/*
 * One effect row for an EffectId and a manager rarity. Target filters on player type, team, cost,
 * rarity and position come first, followed by one integer for each player parameter. The parameter
 * names mirror PlayerSpec's ability fields, and ManagerSpec and PlayerSpec both carry a field
 * named EffectId. The rows sit in a ScriptableObject list, and nothing here applies them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ManagerParameterEffectSpec {
	public int EffectId;
	public int ManagerRarity;
	public int TargetPlayerType;
	public int TargetTeam;
	/// <summary>
	/// Cost and rarity filters are each a pair of minimum and maximum integers, and the row does
	/// not check that the minimum is at most the maximum.
	/// </summary>
	public int TargetCostMin;
	public int TargetCostMax;
	public int TargetRarityMin;
	public int TargetRarityMax;
	public int TargetPosition;
	/// <summary>
	/// From here on there is one integer per parameter, with Disp fields listed beside the
	/// parameters whose names they share.
	/// </summary>
	public int EmotionalStrength;
	public int RightBattingControl;
	public int LeftBattingControl;
	public int DispBattingControl;
	public int BattingEye;
	public int BattingPower;
	public int RunningAbility;
	public int RunningTechnology;
	public int DispRunningAbility;
	public int Bunt;
	public int DispDefence;
	public int Catching;
	public int Shoulder;
	public int Throwing;
	public int CatcherLead;
	public int PitcherReaction;
	public int CatcherReaction;
	public int FirstReaction;
	public int SecondReaction;
	public int ThirdReaction;
	public int ShortstopReaction;
	public int OutfieldReaction;
	public int PhysicalStrength;
	public int BallSpeed;
	public int BallPower;
	public int BallControl;
	/// <summary>
	/// Eleven levels with suffixes 0 to 10, the same suffixes as PlayerSpec's PitchesVarietyLv
	/// fields.
	/// </summary>
	public int PitchesVarietyLv0;
	public int PitchesVarietyLv1;
	public int PitchesVarietyLv2;
	public int PitchesVarietyLv3;
	public int PitchesVarietyLv4;
	public int PitchesVarietyLv5;
	public int PitchesVarietyLv6;
	public int PitchesVarietyLv7;
	public int PitchesVarietyLv8;
	public int PitchesVarietyLv9;
	public int PitchesVarietyLv10;
}

public class ManagerParameterEffectSpecList : ScriptableObject {
	public List<ManagerParameterEffectSpec> list= new List<ManagerParameterEffectSpec>();
}
