/*
 * Gift comment rows, each an ID, a gift integer and its text, kept in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GiftCommentSpec {
	public int CommentId;
	public int Gift;
	public string Comment;
}

public class GiftCommentSpecList : ScriptableObject {
	public List<GiftCommentSpec> list= new List<GiftCommentSpec>();
}
