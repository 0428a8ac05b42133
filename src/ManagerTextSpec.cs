/*
 * Holds a description and two detail strings for a manager effect ID across a start and end point
 * span, in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ManagerTextSpec {
	public int ManagerEffectId;
	public int StartPoint;
	public int EndPoint;
	public string EffectDescription;
	public string Effect1Detail;
	public string Effect2Detail;
}

public class ManagerTextSpecList : ScriptableObject {
	public List<ManagerTextSpec> list= new List<ManagerTextSpec>();
}
