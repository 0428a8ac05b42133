/*
 * A single owner name string per row, collected in a ScriptableObject list asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OwnerNameSpec {
	public string Name;
}

public class OwnerNameSpecList : ScriptableObject {
	public List<OwnerNameSpec> list= new List<OwnerNameSpec>();
}
