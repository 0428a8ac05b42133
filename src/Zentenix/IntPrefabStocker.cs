/*
 * Looks up serialized prefabs by integer Id or by case-insensitive name. Awake builds both
 * dictionaries from PrefabPairs, so lookups work only after it runs. When two pairs share an Id or
 * a lowercase name, the later pair wins.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix {
	[System.Serializable]
	public class IntPrefabPair {
		public int Id;
		public GameObject Prefab;
	}
	
	public class IntPrefabStocker : MonoBehaviourExtends {
		public List<IntPrefabPair> PrefabPairs;
		Dictionary<string, GameObject> nameDictonary;
		Dictionary<int, GameObject> idDictonary;

		public override void Awake() {
			nameDictonary = new Dictionary<string, GameObject>();
			foreach (IntPrefabPair pair in PrefabPairs) {
				nameDictonary[pair.Prefab.name.ToLower()] = pair.Prefab;
			}

			idDictonary = new Dictionary<int, GameObject>();
			foreach (IntPrefabPair pair in PrefabPairs) {
				idDictonary[pair.Id] = pair.Prefab;
			}
		}

		public GameObject GetPrefab(int id) {
			GameObject ret;
			return idDictonary.TryGetValue(id, out ret) ? ret : null;
		}
		
		public GameObject  GetPrefab(string name) {
			// Unlike the id overload, a missing name throws KeyNotFoundException instead of
			// returning null.
			return nameDictonary[name.ToLower()];
		}

	} //class
} // namespace
