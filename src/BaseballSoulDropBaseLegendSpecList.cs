/*
 * Stores a list of rows in a Unity ScriptableObject asset, each row an int Popularity with ten int
 * cost columns, Cost1 to Cost10.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BaseballSoulDropBaseLegendSpec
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

public class BaseballSoulDropBaseLegendSpecList : ScriptableObject
{
	public List<BaseballSoulDropBaseLegendSpec> list = new List<BaseballSoulDropBaseLegendSpec> ();

}
