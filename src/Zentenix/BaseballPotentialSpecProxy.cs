/*
 * Caches the potential spec list from ApplicationModel on Load and finds entries by PotentialId
 * with a linear scan.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	public class BaseballPotentialSpecProxy
	{
		static List<PotentialInfoSpec> potentialSpec;

		public BaseballPotentialSpecProxy ()
		{
		}

		public static void Load(){
			potentialSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPotentialInfoSpecList();
		}

		public static PotentialInfoSpec GetPotentialSpec(int id){
			// Before Load, or when no id matches, the result is null; with duplicate ids the first
			// match wins.
			if (potentialSpec != null) {
				for (int i = 0; i < potentialSpec.Count; i++) {
					if (potentialSpec [i].PotentialId == id) {
						return potentialSpec [i];
					}
				}
			}
			return null;
		}
	}
}
