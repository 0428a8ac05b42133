/*
 * Maps a monument type integer to an asset name string; the rows live in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MonumentInfoSpec {
	public int MonumentType;
	public string AssetName;
}

public class MonumentInfoSpecList : ScriptableObject {
	public List<MonumentInfoSpec> list= new List<MonumentInfoSpec>();
}
