// Stand-in for the Unity engine (UnityEngine.GameObject): plain .NET code so the client runs without the engine.
// A GameObject holds a Transform and components; AddComponent runs Awake and OnEnable when the object is active,
// SetActive runs OnEnable/OnDisable down the tree, and messages are found by method name as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		Transform m_Transform;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		/// <summary>A new object with only its Transform; activeSelf as given, nothing run yet (Instantiate fills it in).</summary>
		internal GameObject(string name, bool activeSelf)
		{
			m_Name = name ?? string.Empty;
			m_ActiveSelf = activeSelf;
			m_Transform = new Transform();
			Attach(m_Transform);
			EngineLoop.Register(this);
		}

		internal void Attach(Component component)
		{
			component.m_GameObject = this;
			m_Components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if ((object)behaviour != null)
			{
				EngineLoop.RegisterBehaviour(behaviour);
			}
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any int is stored as the layer here. Unity only accepts layers 0 to 31 and logs an error
		/// for others.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return m_Tag; }
			// Any non-empty string is taken as the tag, and null or empty becomes "Untagged".
			// Unity instead rejects a tag that is not defined in its tag manager with an error.
			set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
					{
						return false;
					}
				}
				return !m_Destroyed;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			bool nowActive = activeInHierarchy;
			if (!wasActive && nowActive)
			{
				EngineLoop.ActivateTree(this);
			}
			else if (wasActive && !nowActive)
			{
				EngineLoop.DeactivateTree(this);
			}
		}

		/// <summary>Sets this object and every object below it active or inactive (the engine 4.x call).</summary>
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				child.m_GameObject.SetActiveRecursively(state);
			}
			SetActive(state);
		}

		// ---- Components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			if (componentType == typeof(Transform))
			{
				return m_Transform;
			}
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (required != null && (object)GetComponent(required) == null)
					{
						AddComponent(required);
					}
				}
			}
			Component component = ObjectCloner.CreateComponent(componentType);
			if ((object)component == null)
			{
				return null;
			}
			Attach(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if ((object)behaviour != null && activeInHierarchy)
			{
				EngineLoop.AwakeAndEnable(behaviour);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
			{
				Type t = c.GetType();
				if (t.Name == type || t.FullName == type)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			var result = new List<T>();
			GetComponents(result);
			return result.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in m_Components)
			{
				if (c is T)
				{
					results.Add((T)(object)c);
				}
			}
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy)
			{
				Component own = GetComponent(type);
				if ((object)own != null)
				{
					return own;
				}
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				Component found = child.m_GameObject.GetComponentInChildren(type, includeInactive);
				if ((object)found != null)
				{
					return found;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var result = new List<T>();
			GetComponentsInChildren(includeInactive, result);
			return result.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			CollectInChildren(typeof(T), includeInactive, results);
		}

		void CollectInChildren<T>(Type type, bool includeInactive, List<T> results)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					results.Add((T)(object)c);
				}
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				child.m_GameObject.CollectInChildren(type, includeInactive, results);
			}
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				GameObject go = t.m_GameObject;
				if (go.activeInHierarchy)
				{
					Component found = go.GetComponent(type);
					if ((object)found != null)
					{
						return found;
					}
				}
			}
			return null;
		}

		// ---- Messages ----

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = EngineLoop.SendMessageTo(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool received = Broadcast(methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}

		bool Broadcast(string methodName, object parameter)
		{
			if (!activeInHierarchy)
			{
				return false;
			}
			bool received = EngineLoop.SendMessageTo(this, methodName, parameter);
			foreach (Transform child in m_Transform.m_Children.ToArray())
			{
				if (!child.m_Destroyed)
				{
					received |= child.m_GameObject.Broadcast(methodName, parameter);
				}
			}
			return received;
		}

		// ---- Static finds ----

		/// <summary>The first active object with the name; a name with '/' is a path of parent and child names.</summary>
		public static GameObject Find(string name)
		{
			if (name == null)
			{
				return null;
			}
			string[] parts = name.Split('/');
			bool fromRoot = name.StartsWith("/", StringComparison.Ordinal);
			var segments = new List<string>();
			foreach (string part in parts)
			{
				if (part.Length > 0)
				{
					segments.Add(part);
				}
			}
			if (segments.Count == 0)
			{
				return null;
			}
			foreach (GameObject go in EngineLoop.AllGameObjects())
			{
				if (go.m_Name != segments[segments.Count - 1] || !go.activeInHierarchy)
				{
					continue;
				}
				Transform t = go.m_Transform;
				bool match = true;
				for (int i = segments.Count - 2; i >= 0; i--)
				{
					t = t.m_Parent;
					if ((object)t == null || t.m_GameObject.m_Name != segments[i])
					{
						match = false;
						break;
					}
				}
				if (match && fromRoot && (object)t.m_Parent != null)
				{
					match = false;
				}
				if (match)
				{
					return go;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag no object carries simply gives an empty array in this stub, unlike Unity, which
		/// throws when the tag is not defined. Only active, undestroyed objects are returned,
		/// compared by exact ordinal string match.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var result = new List<GameObject>();
			foreach (GameObject go in EngineLoop.AllGameObjects())
			{
				if (go.m_Tag == tag && go.activeInHierarchy)
				{
					result.Add(go);
				}
			}
			return result.ToArray();
		}
	}
}
