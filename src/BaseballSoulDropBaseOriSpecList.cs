/*
 * Keeps a ScriptableObject list of rows, each an int Popularity and ten int costs, laid out like
 * the other soul-drop base tables.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BaseballSoulDropBaseOriSpec
{
	public int Popularity;
	public int Cost1;
	public int Cost2;
	public int Cost3;
	public int Cost4;
	public int Cost5;
	public int Cost6;
	public int Cost7;
	public int Cost8;
	public int Cost9;
	public int Cost10;
}

public class BaseballSoulDropBaseOriSpecList : ScriptableObject
{
	public List<BaseballSoulDropBaseOriSpec> list = new List<BaseballSoulDropBaseOriSpec> ();

}
