/*
 * Stores a ScriptableObject list that pairs each int SceneNo with an int DescriptionId.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FirstSecretaryDescriptionSpec
{
	public int SceneNo;
	public int DescriptionId;
}

public class FirstSecretaryDescriptionSpecList : ScriptableObject
{
	public List<FirstSecretaryDescriptionSpec> list = new List<FirstSecretaryDescriptionSpec> ();

}
