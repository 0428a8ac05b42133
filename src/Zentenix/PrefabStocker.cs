/*
 * Looks up prefabs from the Prefabs list by index or by case-insensitive name. Awake fills the
 * name dictionary. AddPrefabs appends and rescans the whole list, so a later prefab replaces an
 * earlier one with the same lowercase name. OnDestroy clears and nulls both collections.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Zentenix {
	public class PrefabStocker : MonoBehaviourExtends {
		public List<GameObject> Prefabs;
		Dictionary<string, GameObject> nameDictonary;
		public override void Awake() {
			this.nameDictonary = new Dictionary<string, GameObject>();
			this.UpdateDictonary();
		}

		public void OnDestroy() {
			Prefabs.Clear();
			Prefabs = null;
			nameDictonary.Clear();
			nameDictonary = null;
		}
		void UpdateDictonary() {
			foreach (GameObject prefab in Prefabs) {
				nameDictonary[prefab.name.ToLower()] = prefab;
			}
		}

		public GameObject  GetPrefab(int id) {
			// Indexes the list directly, so an out-of-range id throws instead of returning null.
			return Prefabs[id];
		}
		public GameObject GetPrefab(string name) {
			GameObject ret;
			return nameDictonary.TryGetValue(name.ToLower(), out ret) ? ret : null;
		}

		public void AddPrefabs(params GameObject[] prefabs)
		{
			this.Prefabs.AddRange(prefabs);
			
			UpdateDictonary();
		}
	} //class
} // namespace
