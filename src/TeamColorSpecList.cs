/*
 * Stores a ScriptableObject list of rows with an int No, Rank and Category and three strings:
 * Name, NoGetText and Text.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TeamColorSpec
{
	public int No;
	public int Rank;
	public string Name;
	public int Category;
	public string NoGetText;
	public string Text;
}

public class TeamColorSpecList : ScriptableObject
{
	public List<TeamColorSpec> list = new List<TeamColorSpec> ();

}
