/*
 * Each row keys on a town parameter type and value and gives twelve integer bonuses. The bonus
 * names match the twelve comment fields of OriginalPlayerDebutCommentSpec, in a different order.
 * The rows live in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TownParamTrainingBonusSpec {
	public int TownParamType;
	public int TownParam;
	public int NiceHit;
	public int LongHit;
	public int Bunt;
	public int Running;
	public int Defense;
	public int EmotionalFielder;
	public int Physical;
	public int BallSpeed;
	public int BallPower;
	public int BreakingBall;
	public int BallControl;
	public int EmotionalPitcher;
}

public class TownParamTrainingBonusSpecList : ScriptableObject {
	public List<TownParamTrainingBonusSpec> list= new List<TownParamTrainingBonusSpec>();
}
