/*
 * Pairs a team logo ID with a color ID; the rows live in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TeamLogoPresetSpec {
	public int TeamLogoId;
	public int ColorId;
}

public class TeamLogoPresetSpecList : ScriptableObject {
	public List<TeamLogoPresetSpec> list= new List<TeamLogoPresetSpec>();
}
