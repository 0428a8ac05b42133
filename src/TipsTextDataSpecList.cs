/*
 * Stores a ScriptableObject list of tips, each an int TipsId with a Title string and a Message
 * string.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TipsTextDataSpec
{
	public int TipsId;
	public string Title;
	public string Message;
}

public class TipsTextDataSpecList : ScriptableObject
{
	public List<TipsTextDataSpec> list = new List<TipsTextDataSpec> ();

}
