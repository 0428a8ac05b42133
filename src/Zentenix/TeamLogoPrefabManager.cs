/*
 * A PrefabStocker subclass that declares no members of its own.
 */
using UnityEngine;

namespace Zentenix{
	public class TeamLogoPrefabManager : PrefabStocker
	{
	}
}
