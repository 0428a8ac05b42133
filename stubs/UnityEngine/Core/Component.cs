// Stand-in for the Unity engine (UnityEngine.Component, UnityEngine.Behaviour): plain .NET code so the client runs
// without the engine. A component belongs to one GameObject and forwards the component and message calls to it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return (object)m_GameObject != null ? m_GameObject.transform : null; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public void GetComponents<T>(List<T> results)
		{
			m_GameObject.GetComponents(results);
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			m_GameObject.GetComponentsInChildren(includeInactive, results);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName)
		{
			m_GameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			m_GameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			m_GameObject.BroadcastMessage(methodName, parameter, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		/// <summary>Enabling or disabling a script runs its OnEnable or OnDisable while its object is active.</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				MonoBehaviour behaviour = this as MonoBehaviour;
				if ((object)behaviour != null && (object)m_GameObject != null && !m_Destroyed && m_GameObject.activeInHierarchy)
				{
					if (value)
					{
						EngineLoop.AwakeAndEnable(behaviour);
					}
					else
					{
						EngineLoop.Disable(behaviour);
					}
				}
			}
		}
	}
}
