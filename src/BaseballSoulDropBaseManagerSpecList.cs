/*
 * Stores rows in a ScriptableObject asset, each holding an int Type and three int values named
 * Raritya, Raritys and Rarityss.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BaseballSoulDropBaseManagerSpec
{
	public int Type;
	public int Raritya;
	public int Raritys;
	public int Rarityss;
}

public class BaseballSoulDropBaseManagerSpecList : ScriptableObject
{
	public List<BaseballSoulDropBaseManagerSpec> list = new List<BaseballSoulDropBaseManagerSpec> ();

}
