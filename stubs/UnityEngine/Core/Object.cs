// Stand-in for the Unity engine (UnityEngine.Object): plain .NET code so the client runs without the engine.
// As in the engine, a destroyed object compares equal to null and converts to false; Destroy takes effect at the end of
// the frame (EngineLoop.Frame), DestroyImmediate at once. Instantiate copies a GameObject tree with its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceID;

		internal bool m_Destroyed;
		internal bool m_Destroying;
		internal string m_Name = string.Empty;
		int m_InstanceID;

		public Object()
		{
			m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
		}

		public string name
		{
			get
			{
				Component component = this as Component;
				if (component != null && component.m_GameObject != null)
				{
					return component.m_GameObject.m_Name;
				}
				return m_Name;
			}
			set
			{
				Component component = this as Component;
				if (component != null && component.m_GameObject != null)
				{
					component.m_GameObject.m_Name = value;
					return;
				}
				m_Name = value;
			}
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return m_InstanceID;
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// ---- Destroy ----

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
			{
				return;
			}
			EngineLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj))
			{
				return;
			}
			// The allowDestroyingAssets argument is ignored, so any object is destroyed at once.
			// Unity instead refuses to destroy an asset unless allowDestroyingAssets is true, and
			// logs an error.
			EngineLoop.DestroyNow(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null)
			{
				Component component = target as Component;
				if ((object)component != null)
				{
					go = component.m_GameObject;
				}
			}
			if (IsNull(go))
			{
				return;
			}
			// For a child object, or a component on one, this stub silently marks the whole root
			// tree. Unity instead logs a warning that DontDestroyOnLoad only works for root
			// GameObjects or for components on root GameObjects.
			go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// ---- Find ----

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = EngineLoop.FindObjects(type, true);
			return found.Length > 0 ? found[0] : null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] found = EngineLoop.FindObjects(typeof(T), false);
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++)
			{
				result[i] = (T)found[i];
			}
			return result;
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Clone(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null, false, null, null);
		}

		static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component component = original as Component;
			if ((object)component != null)
			{
				go = component.m_GameObject;
			}
			if ((object)go != null)
			{
				var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				GameObject copy = ObjectCloner.CloneTree(go, map);
				copy.m_Name = go.m_Name + "(Clone)";
				Transform t = copy.transform;
				if (!IsNull(parent))
				{
					t.SetParent(parent, worldPositionStays);
				}
				if (position.HasValue)
				{
					t.position = position.Value;
				}
				if (rotation.HasValue)
				{
					t.rotation = rotation.Value;
				}
				EngineLoop.ActivateClone(copy);
				return (object)component != null ? (Object)map[component] : copy;
			}
			Object clone = ObjectCloner.CloneAsset(original);
			clone.m_Name = original.m_Name + "(Clone)";
			return clone;
		}

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.AssignInstanceID();
			copy.m_Destroyed = false;
			copy.m_Destroying = false;
			return copy;
		}

		/// <summary>Gives an object made without its constructor (a copy) an id of its own.</summary>
		internal void AssignInstanceID()
		{
			m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
		}
	}
}
