/*
 * Maps named scene locations to transforms found under this object, and picks fielder positions
 * for a defensive shift. Start walks the child hierarchy once, turns each leaf whose name parses
 * as an Area into a Data entry, then hides the direct children. The indexer and Contains need
 * Start to have run, because the dictionary is only created there. Shift spots come from transform
 * arrays assigned in the inspector and indexed by position id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;
using ConstBaseballScene = Zentenix.Baseball.ConstBaseballScene;
using FielderShift = Zentenix.ConstBaseballCommon.FielderShift;

namespace Zentenix
{
	public class BaseballLocationBasedService : MonoBehaviour
	{
		/// <summary>
		/// Wraps one location transform. Built without a transform, it reports position zero,
		/// identity rotation, and a width and depth of 1.
		/// </summary>
		public class Data
		{
			private Transform transform;
			public Data() {}
			public Data(Transform t)
			{
				transform = t;
			}
			public Vector3 position
			{
				get {
					if (transform != null)
						return transform.position;
					return Vector3.zero;
				}
			}
			public Quaternion rotation
			{
				get {
					if (transform != null)
						return transform.rotation;
					return Quaternion.identity;
				}
			}
			/// <summary>
			/// Width and Depth reuse the marker's local x and z scale as the size of the area it
			/// covers.
			/// </summary>
			public float Width
			{
				get {
					if (transform != null)
						return transform.localScale.x;
					return 1;
				}
			}
			public float Depth
			{
				get {
					if (transform != null)
						return transform.localScale.z;
					return 1;
				}
			}
			public bool TryGet(out Vector3 pos, out Quaternion rot)
			{
				pos = transform.position;
				rot = transform.rotation;
				return true;
			}
			/// <summary>
			/// Picks a random point inside the marker's width-by-depth rectangle, turned by its
			/// rotation. For Width 4 and Random.value 0.25, offset.x is 0.25*4 - 2 = -1. Only x and
			/// z of the rotated offset are added, so the height stays at the marker's y.
			/// </summary>
			public bool TryGetRange(out Vector3 pos, out Quaternion rot)
			{
				var wdth = Width;
				var dpth = Depth;
				var offset = Vector3.zero;
				offset.x = UnityEngine.Random.value * wdth - wdth * 0.5f; // -w/2~w/2
				offset.z = UnityEngine.Random.value * dpth - dpth * 0.5f; // -d/2~d/2
				offset = Matrix4x4.TRS(Vector3.zero, transform.rotation, Vector3.one).MultiplyVector(offset);
				pos = transform.position;
				pos.x += offset.x;
				pos.z += offset.z;
				rot = transform.rotation;
				return true;
			}
		}

		private Dictionary<ConstBaseballScene.Area, Data> innerDictionary;

		/// <summary>
		/// A missing area logs an error and returns an empty Data instead of throwing, so the
		/// caller gets the origin with identity rotation.
		/// </summary>
		public Data this [ConstBaseballScene.Area k]
		{
			get {
				if (innerDictionary.ContainsKey(k))
				{
					return innerDictionary[k];
				}
				Debug.LogError("not found location[ " + k + " ].");
				return new Data();
			}
		}

		public bool Contains(ConstBaseballScene.Area area)
		{
			return innerDictionary.ContainsKey(area);
		}

		void Start ()
		{
			innerDictionary = new Dictionary<ConstBaseballScene.Area, Data>();
			GetDataRecursively(innerDictionary, transform);
			// Children are hidden only after collection. Data keeps the Transform, so positions
			// stay readable while the markers are inactive.
			InactiveChildren();
		}

		void Update ()
		{
		}

		void InactiveChildren()
		{
			for (var i=0; i < transform.childCount; i++)
			{
				var child = transform.GetChild(i);
				child.gameObject.SetActive(false);
			}
		}

		[Serializable]
		public class FielderShiftData
		{
			public Transform[] normal;
			public Transform[] bunt;
			public Transform[] cornersIn;
			public Transform[] doublePlayDepth;
			public Transform[] forward;
			public Transform[] backward;
		}
		[SerializeField]
		private FielderShiftData fielderShiftData = new FielderShiftData();

		/// <summary>
		/// Infielders use the in-field shift and outfielders the out-field shift. Pitcher, catcher
		/// and any other id keep None and read the normal array. Each array is indexed by the
		/// numeric PosId, and an index error is caught and logged. That case, like a null entry,
		/// returns false with zero position and identity rotation.
		/// </summary>
		public bool TryGetFielderShiftLocation(out Vector3 pos, out Quaternion rot, ConstBaseballCommon.PosId posId, BaseballSceneAtBatData data)
		{
			pos = Vector3.zero;
			rot = Quaternion.identity;
			try
			{
				var shift = ConstBaseballCommon.FielderShift.None;
				switch (posId)
				{
				case ConstBaseballCommon.PosId.First:
				case ConstBaseballCommon.PosId.Second:
				case ConstBaseballCommon.PosId.Third:
				case ConstBaseballCommon.PosId.Shortstop:
					shift = data.FielderShift.InFielderShift;
					break;
				case ConstBaseballCommon.PosId.Left:
				case ConstBaseballCommon.PosId.Center:
				case ConstBaseballCommon.PosId.Right:
					shift = data.FielderShift.OutFielderShift;
					break;
				case ConstBaseballCommon.PosId.Pitcher:
				case ConstBaseballCommon.PosId.Catcher:
					break;
				default:
					Debug.LogError(posId + " is not fielder.");
					break;
				}

				Transform t = null;
				switch (shift)
				{
				case FielderShift.Forward:
					t = fielderShiftData.forward[(int)posId];
					break;
				case FielderShift.Backward:
					t = fielderShiftData.backward[(int)posId];
					break;
				case FielderShift.Bunt:
					t = fielderShiftData.bunt[(int)posId];
					break;
				case FielderShift.CornersIn:
					t = fielderShiftData.cornersIn[(int)posId];
					break;
				case FielderShift.DoublePlayDepth:
					t = fielderShiftData.doublePlayDepth[(int)posId];
					break;
				case FielderShift.None:
				case FielderShift.Normal:
					t = fielderShiftData.normal[(int)posId];
					break;
				default:
					break;
				}
				if (t != null)
				{
					pos = t.position;
					rot = t.rotation;
					return true;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.Message);
			}
			return false;
		}

		/// <summary>
		/// Depth-first walk that skips any child whose name starts with an underscore, together
		/// with its subtree. Only leaves become entries, keyed by their name parsed as an Area, and
		/// the first leaf for an area wins. A leaf name that fails to parse throws inside its own
		/// call, so it is logged and skipped while its siblings are still visited.
		/// </summary>
		public static void GetDataRecursively(IDictionary<ConstBaseballScene.Area, Data> dict, Transform t)
		{
			try
			{
				if (t.childCount > 0)
				{
					for (var i=0; i < t.childCount; i++)
					{
						var child = t.GetChild(i);
						if (child.name.StartsWith("_"))
						{
							continue;
						}
						GetDataRecursively(dict, child);
					}
				}
				else
				{
					var eName = (ConstBaseballScene.Area)Enum.Parse(typeof(ConstBaseballScene.Area), t.name);
					if (dict.ContainsKey(eName))
					{
						return;
					}
					dict.Add(eName, new Data(t));
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.Message);
			}
		}

		/// <summary>
		/// Same walk as GetDataRecursively, but it keeps leaf names as text, once each, in visit
		/// order.
		/// </summary>
		public static void GetNameRecursively(IList<string> list, Transform t)
		{
			try
			{
				if (t.childCount > 0)
				{
					for (var i=0; i < t.childCount; i++)
					{
						var child = t.GetChild(i);
						if (child.name.StartsWith("_"))
						{
							continue;
						}
						GetNameRecursively(list, child);
					}
				}
				else
				{
					if (list.Contains(t.name))
					{
						return;
					}
					list.Add(t.name);
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.Message);
			}
		}
	}
}
