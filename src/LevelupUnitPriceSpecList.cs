/*
 * Stores a ScriptableObject list whose rows each hold one int UnitPrice, so rows are told apart
 * only by their position.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelupUnitPriceSpec
{
	public int UnitPrice;
}

public class LevelupUnitPriceSpecList : ScriptableObject
{
	public List<LevelupUnitPriceSpec> list = new List<LevelupUnitPriceSpec> ();

}
