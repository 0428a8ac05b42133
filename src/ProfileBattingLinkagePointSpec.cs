/*
 * For each type, gives three points for an exact match, a partial match and a mismatch; the rows
 * are kept in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ProfileBattingLinkagePointSpec {
	public int Type;
	public int ExactmatchPoint;
	public int PartialmatchPoint;
	public int MissmatchPoint;
}

public class ProfileBattingLinkagePointSpecList : ScriptableObject {
	public List<ProfileBattingLinkagePointSpec> list= new List<ProfileBattingLinkagePointSpec>();
}
