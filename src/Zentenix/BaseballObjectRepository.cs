/*
 * Tracks one active GameObject per scene role, so other code can look up characters by role or by
 * fielding position. The repository is reached through the playback engine rather than through a
 * static field of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using ConstBaseballScene = Zentenix.Baseball.ConstBaseballScene;

namespace Zentenix
{
	public class BaseballObjectRepository : MonoBehaviour
	{
		private Dictionary<ConstBaseballScene.Role, GameObject> activeObjects = new Dictionary<ConstBaseballScene.Role, GameObject>();

		/// <summary>
		/// Returns null whenever no playback engine instance exists.
		/// </summary>
		public static BaseballObjectRepository Instance
		{
			get {
				if (BaseballPlaybackEngine.Instance != null)
				{
					return BaseballPlaybackEngine.Instance.objectRepository;
				}
				return null;
			}
		}

		void Start ()
		{
		}

		void Update ()
		{
		}

		/// <summary>
		/// Registering a role that already has an object replaces that object.
		/// </summary>
		public void Register(ConstBaseballScene.Role role, GameObject obj)
		{
			if (activeObjects.ContainsKey(role))
			{
				activeObjects[role] = obj;
			}
			else
			{
				activeObjects.Add(role, obj);
			}
		}

		/// <summary>
		/// Removing a role that is not registered logs an error.
		/// </summary>
		public void Unregister(ConstBaseballScene.Role role)
		{
			if (activeObjects.ContainsKey(role))
			{
				activeObjects.Remove(role);
			}
			else
			{
				Debug.LogError(role.ToString() + " not found.");
			}
		}

		public GameObject Get(ConstBaseballScene.Role role)
		{
			if (activeObjects.ContainsKey(role))
			{
				return activeObjects[role];
			}
			return null;
		}

		public BaseballBehavior GetBehavior(ConstBaseballScene.Role role)
		{
			var go = Get(role);
			if (go != null)
			{
				return go.GetComponent<BaseballBehavior>();
			}
			return null;
		}

		/// <summary>
		/// Converts the position id to a role with ToRole. Returns null if nothing is registered
		/// for that role.
		/// </summary>
		public GameObject Get(ConstBaseballCommon.PosId posId)
		{
			return Get(posId.ToRole());
		}
	}
}
