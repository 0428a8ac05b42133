/*
 * Pairs a platform integer with license text; the rows are kept in a ScriptableObject list asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LicenseDataSpec {
	public int Platform;
	public string Text;
}

public class LicenseDataSpecList : ScriptableObject {
	public List<LicenseDataSpec> list= new List<LicenseDataSpec>();
}
