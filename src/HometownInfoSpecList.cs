/*
 * Asset holding HometownInfoSpec rows; the list starts empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

public class HometownInfoSpecList : ScriptableObject {
	public List<HometownInfoSpec> list= new List<HometownInfoSpec>();
}
