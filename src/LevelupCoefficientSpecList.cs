/*
 * Stores a ScriptableObject list of rows that pair an int RarityUp with an int Coefficient.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelupCoefficientSpec
{
	public int RarityUp;
	public int Coefficient;
}

public class LevelupCoefficientSpecList : ScriptableObject
{
	public List<LevelupCoefficientSpec> list = new List<LevelupCoefficientSpec> ();

}
