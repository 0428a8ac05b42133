/*
 * Comment text keyed by ID, player type and growth type; the rows live in a ScriptableObject's
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GrowthTypeCommentSpec {
	public int CommentId;
	public int PlayerType;
	public int GrowthType;
	public string Comment;
}

public class GrowthTypeCommentSpecList : ScriptableObject {
	public List<GrowthTypeCommentSpec> list= new List<GrowthTypeCommentSpec>();
}
