/*
 * Keeps named integer and float override values in a ScriptableObject asset, which
 * LoadFromScriptableObject loads from Resources into a static instance. The private RangeInternal
 * methods return a matching named override, clamped into range, when overwriteEnabled is set, and
 * a Unity random value otherwise. The public static Range methods return Unity random values, and
 * IsOverwrite returns false.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix {

[CreateAssetMenu(menuName = "Create BaseballRandom")]
public class BaseballRandom : ScriptableObject {
	
	[System.Serializable]
	public class IntData {
		public string name;
		public int value;
	}
	[System.Serializable]
	public class FloatData {
		public string name;
		public float value;
	}
	public bool overwriteEnabled;
	public List<IntData> intDataList = new List<IntData>();
	public List<FloatData> floatDataList = new List<FloatData>();

	private static BaseballRandom instance;

	// from Random.Rangeの独自拡張
	private int RangeInternal	(int min, int max, string name) {
		if (this.overwriteEnabled && this.intDataList.Count > 0) {
			foreach(IntData entry in this.intDataList) {
				if (entry.name.Equals(name)) {
					// The override is clamped to Unity's exclusive integer maximum: with min 0,
					// max 5 and a stored value of 9 the result is 4. A name not found in the list
					// falls through to a random draw.
					return Mathf.Clamp(entry.value, min, max - 1);
				}
			}
		}
		return UnityEngine.Random.Range(min, max);
	}

	// from Random.Rangeの独自拡張
	private float RangeInternal	(float min, float max, string name) {
		if (this.overwriteEnabled && this.floatDataList.Count > 0) {
			foreach(FloatData entry in this.floatDataList) {
				if (entry.name.Equals(name)) {
					return Mathf.Clamp(entry.value, min, max - float.Epsilon);
				}
			}
		}
		return UnityEngine.Random.Range(min, max);
	}

	public static void LoadFromScriptableObject() {
		instance = Resources.Load<BaseballRandom>("TestData/DebugRandomParameters");
	}

	public static int Range(int min, int max, string name) {
		return UnityEngine.Random.Range(min, max); 
	}

	public static float Range(float min, float max, string name) {
		return UnityEngine.Random.Range(min, max); 
	}

	public static bool IsOverwrite {
		get {
			return false; 
		}
	}
}

}
