/*
 * Gives a point value for a pair of aptitude levels, one before and one after; the
 * ScriptableObject list keeps the rows in one asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AroundAptitudeBattingLinkagePointSpec {
	public int PreAptitudeLevel;
	public int PostAptitudeLevel;
	public int Point;
}

public class AroundAptitudeBattingLinkagePointSpecList : ScriptableObject {
	public List<AroundAptitudeBattingLinkagePointSpec> list= new List<AroundAptitudeBattingLinkagePointSpec>();
}
