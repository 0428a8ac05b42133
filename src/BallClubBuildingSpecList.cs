/*
 * ScriptableObject asset whose serialized list holds BallClubBuildingSpec records, starting empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallClubBuildingSpecList : ScriptableObject
{
	public List<BallClubBuildingSpec> list = new List<BallClubBuildingSpec>();
}
