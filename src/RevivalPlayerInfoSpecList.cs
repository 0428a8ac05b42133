/*
 * Stores a ScriptableObject list of rows with an int PlayerCardId and RevivalState, plus StartAt
 * and EndAt kept as strings rather than parsed times.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RevivalPlayerInfoSpec
{
	public int PlayerCardId;
	public int RevivalState;
	public string StartAt;
	public string EndAt;
}

public class RevivalPlayerInfoSpecList : ScriptableObject
{
	public List<RevivalPlayerInfoSpec> list = new List<RevivalPlayerInfoSpec> ();

}
