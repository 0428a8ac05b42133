/*
 * Stores three ratio integers, for mediocre, brilliant and genius persons, against each population
 * value; the ScriptableObject list holds one row per entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CadetTalentedRatioSpec {
	public int Population;
	public int MediocrePersonRatio;
	public int BrilliantPersonRatio;
	public int GeniusPersonRatio;
}

public class CadetTalentedRatioSpecList : ScriptableObject {
	public List<CadetTalentedRatioSpec> list= new List<CadetTalentedRatioSpec>();
}
