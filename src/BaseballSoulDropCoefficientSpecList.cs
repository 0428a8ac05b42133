/*
 * Stores a ScriptableObject list that pairs an int Rarity with an int Coefficient, one pair per
 * row.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BaseballSoulDropCoefficientSpec
{
	public int Rarity;
	public int Coefficient;
}

public class BaseballSoulDropCoefficientSpecList : ScriptableObject
{
	public List<BaseballSoulDropCoefficientSpec> list = new List<BaseballSoulDropCoefficientSpec> ();

}
