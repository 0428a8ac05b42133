/*
 * Shaped like the manager parameter effect row, but a StartPoint and EndPoint pair replaces the
 * manager rarity. After the target filters on player type, team, cost, rarity and position come
 * one integer per player parameter, named like PlayerSpec's ability fields. The rows are held in a
 * ScriptableObject list, and nothing here applies them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ManagerParameterPowerupEffectSpec {
	public int EffectId;
	/// <summary>
	/// ManagerTextSpec has the same StartPoint and EndPoint pair next to its effect ID, and this
	/// row does not check that start is at most end.
	/// </summary>
	public int StartPoint;
	public int EndPoint;
	public int TargetPlayerType;
	public int TargetTeam;
	public int TargetCostMin;
	public int TargetCostMax;
	public int TargetRarityMin;
	public int TargetRarityMax;
	public int TargetPosition;
	/// <summary>
	/// One integer per parameter follows, using the same field order as ManagerParameterEffectSpec.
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
	/// Eleven levels with suffixes 0 to 10, matching PlayerSpec's per-slot pitch levels by name.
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

public class ManagerParameterPowerupEffectSpecList : ScriptableObject {
	public List<ManagerParameterPowerupEffectSpec> list= new List<ManagerParameterPowerupEffectSpec>();
}
