/*
 * One image row for each ImageId and player type. It holds card names for the right and left sides
 * in three sizes, plus priority and condition integers, and the rows are kept in a
 * ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OriginalPlayerImageSpec {
	public int ImageId;
	public int PlayerType;
	public string RightCardName;
	public string RightMiddleCardName;
	public string RightMiniCardName;
	public string LeftCardNameLeft;
	public string LeftMiddleCardName;
	public string LeftMiniCardName;
	public int Priority;
	public int Condition;
}

public class OriginalPlayerImageSpecList : ScriptableObject {
	public List<OriginalPlayerImageSpec> list= new List<OriginalPlayerImageSpec>();
}
