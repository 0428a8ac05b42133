/*
 * Stores a ScriptableObject list of rows that hold only a Name string.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TeamNameSpec
{
	public string Name;
}

public class TeamNameSpecList : ScriptableObject
{
	public List<TeamNameSpec> list = new List<TeamNameSpec> ();

}
