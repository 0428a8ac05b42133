/*
 * For each logo ID it holds a texture name, two colors as separate R, G and B integers, and a logo
 * type; the rows are stored in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TeamLogoSpec {
	public int TeamLogoId;
	public string Texture;
	public int Color1R;
	public int Color1G;
	public int Color1B;
	public int Color2R;
	public int Color2G;
	public int Color2B;
	public int Logotype;
}

public class TeamLogoSpecList : ScriptableObject {
	public List<TeamLogoSpec> list= new List<TeamLogoSpec>();
}
