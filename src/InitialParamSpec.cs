/*
 * Game-wide tuning values in one serializable row: integer counts, costs and limits sit beside
 * double coefficients, weights and ranges. InitialParamSpecList stores the rows in a
 * ScriptableObject asset, and no code here derives or checks any of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InitialParamSpec {
	public int LoginBonusRewardId;
	/// <summary>
	/// Stored as a double, unlike the integer point fields nearby, so it can hold a fractional
	/// value.
	/// </summary>
	public double AdjustGamePoint;
	public int AppPoint;
	public int Population;
	public int ManPower;
	public string Url;
	/// <summary>
	/// The start and end values for X and Y are four separate integers, not one rectangle type.
	/// </summary>
	public int StartX;
	public int EndX;
	public int StartY;
	public int EndY;
	public int AdjustMpMax;
	public int AdjustMpRec;
	public int FatigueMode;
	public int OriginalPlayerCost;
	public int TownPramMin;
	public int TownPramMax;
	public int PopulationMin;
	public int PopulationMax;
	public double PopulationGrowth;
	public double DeviationCoefficient;
	public double LoginRateRange;
	public double WinRateRange;
	public double RandomRange;
	public double TeamPopularityCoefficientMin;
	public int AverageDailyHomeGameNum;
	/// <summary>
	/// Four double weights; nothing here requires them to add up to any total.
	/// </summary>
	public double LoginRateWeight;
	public double WinRateWeight;
	public double PlayerTotalPopularityWeight;
	public double FanclubSatisfactionWeight;
	public int AddTaskFrameCost;
	public int MaxTask;
	public int ExciteMatchMaxCost;
	public int ExciteMatchMaxLegend;
	public int ExciteMatchMaxOriginal;
	public int VeteranAge;
	public int ContractDays;
	public int ShortContractDays;
	public int ExtensionDays;
	public double FollowCoefficient;
	public int MaxFollowEvent;
}

public class InitialParamSpecList : ScriptableObject {
	public List<InitialParamSpec> list= new List<InitialParamSpec>();
}
