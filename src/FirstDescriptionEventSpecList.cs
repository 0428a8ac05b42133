/*
 * Stores a ScriptableObject list of rows, each a DescriptionId with eight numbered SerifId ints
 * and eight numbered SceneImage strings.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FirstDescriptionEventSpec
{
	public int DescriptionId;
	/// <summary>
	/// The slots are fixed fields numbered 1 to 8, so a ninth entry needs a new SerifId field and a
	/// new SceneImage field.
	/// </summary>
	public int SerifId1;
	public int SerifId2;
	public int SerifId3;
	public int SerifId4;
	public int SerifId5;
	public int SerifId6;
	public int SerifId7;
	public int SerifId8;
	public string SceneImage1;
	public string SceneImage2;
	public string SceneImage3;
	public string SceneImage4;
	public string SceneImage5;
	public string SceneImage6;
	public string SceneImage7;
	public string SceneImage8;
}

public class FirstDescriptionEventSpecList : ScriptableObject
{
	public List<FirstDescriptionEventSpec> list = new List<FirstDescriptionEventSpec> ();

}
