/*
 * A named card set with a type, a player kind and an item ID, plus the types of its two cards;
 * held in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TrainingCardSetSpec {
	public int CardSetId;
	public string Name;
	public int Type;
	public int PlayerKind;
	public int ItemId;
	public int Card1Type;
	public int Card2Type;
}

public class TrainingCardSetSpecList : ScriptableObject {
	public List<TrainingCardSetSpec> list= new List<TrainingCardSetSpec>();
}
