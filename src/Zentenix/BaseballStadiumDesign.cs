/*
 * Lists stadium layouts by level. GetLayout returns the first layout whose level matches, or it
 * logs an error and returns a new layout with distanceToFence 120 and distanceToFenceLR 0.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix {

[CreateAssetMenu(menuName = "Create BaseballStadiumDesign")]
public class BaseballStadiumDesign : ScriptableObject {
	[System.Serializable]
	public class Layout {
		public int level;
		public float distanceToFence;
		public float distanceToFenceLR;
	}

	public List<Layout> layoutList;

	public Layout GetLayout(int stadiumLevel) {
		foreach(Layout layout in layoutList) {
			if(layout.level == stadiumLevel) {
				return layout;
			}
		}
		Debug.LogError("not found layout.");
		return new Layout(){ level = stadiumLevel, distanceToFence = 120 };
	}
}

}
