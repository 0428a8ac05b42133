/*
 * Pairs a player condition value with a point; the ScriptableObject list holds these rows as one
 * serialized asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ConditionBattingLinkagePointSpec {
	public int PlayerCondition;
	public int Point;
}

public class ConditionBattingLinkagePointSpecList : ScriptableObject {
	public List<ConditionBattingLinkagePointSpec> list= new List<ConditionBattingLinkagePointSpec>();
}
