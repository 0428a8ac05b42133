/*
 * Holds a ScriptableObject list of rows, each an int Popularity and ten int columns, Cost1 to
 * Cost10.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BaseballSoulDropBaseSpec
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

public class BaseballSoulDropBaseSpecList : ScriptableObject
{
	/// <summary>
	/// Starts as an empty list, so a fresh instance reports Count 0 rather than a null list.
	/// </summary>
	public List<BaseballSoulDropBaseSpec> list = new List<BaseballSoulDropBaseSpec> ();

}
