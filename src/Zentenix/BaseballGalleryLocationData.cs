/*
 * Asset holding parallel arrays of positions, rotations and ids for each entry, along with size
 * and priority counts, stored as a ScriptableObject.
 */
using UnityEngine;

namespace Zentenix
{
	public class BaseballGalleryLocationData : ScriptableObject
	{
		public int prioritySize;
		public int areaSize;
		public int[] priority;
		public int[] priorityNum;
		public int dataSize;
		public Vector3[] position;
		public Quaternion[] rotation;
		public int[] modelId;
		public int[] shadowId;
		public int[] chairId;
		public int[] areaId;
		public int[] flagId;
		public int[] id;
	}
}
