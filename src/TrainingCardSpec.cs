/*
 * Card rows giving an ID, name, player kind and parameter type, stored in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TrainingCardSpec {
	public int CardId;
	public string Name;
	public int PlayerKind;
	public int ParameterType;
}

public class TrainingCardSpecList : ScriptableObject {
	public List<TrainingCardSpec> list= new List<TrainingCardSpec>();
}
