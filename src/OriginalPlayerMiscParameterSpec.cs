/*
 * Typed parameter rows, each carrying both an integer Value and a Stringvalue; they are stored in
 * a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OriginalPlayerMiscParameterSpec {
	public int Type;
	public int Value;
	public string Stringvalue;
}

public class OriginalPlayerMiscParameterSpecList : ScriptableObject {
	public List<OriginalPlayerMiscParameterSpec> list= new List<OriginalPlayerMiscParameterSpec>();
}
