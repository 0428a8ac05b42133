/*
 * Stores a ScriptableObject list of choices, each an int ChoiceId, an int PlayerType and
 * ParameterType, and a Text string.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EncouragementChoiceSpec
{
	public int ChoiceId;
	public int PlayerType;
	public int ParameterType;
	public string Text;
}

public class EncouragementChoiceSpecList : ScriptableObject
{
	public List<EncouragementChoiceSpec> list = new List<EncouragementChoiceSpec> ();

}
