/*
 * Maps a card name to a big-image position; it is a plain int here, while PlayerSpec uses
 * BigImagePositionType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OriginalPlayerImagePositionSpec {
	public string CardName;
	public int BigImagePosition;
}

public class OriginalPlayerImagePositionSpecList : ScriptableObject {
	public List<OriginalPlayerImagePositionSpec> list= new List<OriginalPlayerImagePositionSpec>();
}
