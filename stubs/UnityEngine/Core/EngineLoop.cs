// Not an engine class: the driver that does the engine's frame loop for the start program and the tests.
// Stand-in for the Unity engine's player loop: keeps every live GameObject, script and ScriptableObject, runs the
// messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke and
// deferred Destroy, and advances Time. Exceptions thrown by scripts are logged (Debug.LogException) and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		sealed class Invocation
		{
			public MonoBehaviour Owner;
			public string MethodName;
			public float Time;
			public float RepeatRate;
			public int Frame;
			public bool Cancelled;
		}

		struct PendingDestroy
		{
			public Object Target;
			public float Time;
		}

		const BindingFlags DeclaredMethods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool s_InFrame;
		static bool s_Dirty;

		// ================= Public driver =================

		/// <summary>Runs one frame: pending Starts, FixedUpdate, Update, coroutines and Invoke, LateUpdate,
		/// end-of-frame waits, then the objects Destroy was called on.</summary>
		public static void Frame(float deltaTime = 1f / 30f)
		{
			if (s_InFrame)
			{
				throw new InvalidOperationException("EngineLoop.Frame was called from inside a frame.");
			}
			s_InFrame = true;
			try
			{
				Compact();
				Time.s_FrameCount++;
				// Time advances by the deltaTime passed in (one thirtieth of a second by default),
				// not by measured wall-clock time as in Unity, so a caller fully controls how fast
				// frames and timers move.
				Time.s_UnscaledDeltaTime = deltaTime;
				Time.s_DeltaTime = deltaTime * Time.s_TimeScale;
				Time.s_UnscaledTime += deltaTime;
				Time.s_Time += Time.s_DeltaTime;

				RunPendingStarts();

				int steps = 0;
				while (Time.s_FixedTime + Time.s_FixedDeltaTime <= Time.s_Time)
				{
					// At most ten fixed steps run per frame. Any that are still owed are dropped
					// by moving fixedTime up to time. Unity instead limits the catch-up by
					// clamping deltaTime with Time.maximumDeltaTime.
					if (++steps > 10)
					{
						Time.s_FixedTime = Time.s_Time;
						break;
					}
					Time.s_FixedTime += Time.s_FixedDeltaTime;
					Time.s_InFixedStep = true;
					try
					{
						CallOnAll("FixedUpdate");
						ResumeCoroutines(Coroutine.Wait.FixedUpdate);
					}
					finally
					{
						Time.s_InFixedStep = false;
					}
				}

				CallOnAll("Update");
				ResumeCoroutines(Coroutine.Wait.NextFrame);
				RunInvokes();
				CallOnAll("LateUpdate");
				RunDestroys();
				ResumeCoroutines(Coroutine.Wait.EndOfFrame);
				RunDestroys();
			}
			finally
			{
				s_InFrame = false;
			}
		}

		/// <summary>Destroys every object and clears all state (time, coroutines, pending calls).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null)
				{
					DestroyNow(go);
				}
			}
			foreach (ScriptableObject so in s_ScriptableObjects.ToArray())
			{
				DestroyNow(so);
			}
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_ScriptableObjects.Clear();
			s_PendingStart.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_InFrame = false;
			s_Dirty = false;
			Time.Reset();
			Application.ResetState();
		}

		/// <summary>Destroys every root object not marked DontDestroyOnLoad (a single-mode scene load).</summary>
		internal static void DestroySceneObjects()
		{
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
				{
					DestroyNow(go);
				}
			}
		}

		/// <summary>Sends an application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit...) to every active script.</summary>
		internal static void SendApplicationMessage(string methodName, object value)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
				{
					SendMessageToBehaviour(mb, methodName, value);
				}
			}
		}

		// ================= Registry =================

		internal static void Register(GameObject go)
		{
			s_GameObjects.Add(go);
		}

		internal static void RegisterBehaviour(MonoBehaviour mb)
		{
			s_Behaviours.Add(mb);
		}

		internal static void RegisterScriptableObject(ScriptableObject so)
		{
			s_ScriptableObjects.Add(so);
		}

		internal static IEnumerable<GameObject> AllGameObjects()
		{
			for (int i = 0; i < s_GameObjects.Count; i++)
			{
				GameObject go = s_GameObjects[i];
				if (!go.m_Destroyed)
				{
					yield return go;
				}
			}
		}

		internal static Object[] FindObjects(Type type, bool firstOnly)
		{
			var result = new List<Object>();
			if (type == null)
			{
				return result.ToArray();
			}
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				foreach (GameObject go in AllGameObjects())
				{
					if (go.activeInHierarchy)
					{
						result.Add(go);
						if (firstOnly) return result.ToArray();
					}
				}
			}
			if (typeof(Component).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(Component)) || type.IsInterface)
			{
				foreach (GameObject go in AllGameObjects())
				{
					if (!go.activeInHierarchy)
					{
						continue;
					}
					foreach (Component c in go.m_Components)
					{
						if (!c.m_Destroyed && type.IsInstanceOfType(c))
						{
							result.Add(c);
							if (firstOnly) return result.ToArray();
						}
					}
				}
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(ScriptableObject)) || type.IsInterface)
			{
				foreach (ScriptableObject so in s_ScriptableObjects)
				{
					if (!so.m_Destroyed && type.IsInstanceOfType(so))
					{
						result.Add(so);
						if (firstOnly) return result.ToArray();
					}
				}
			}
			return result.ToArray();
		}

		static void Compact()
		{
			if (!s_Dirty)
			{
				return;
			}
			s_Dirty = false;
			s_GameObjects.RemoveAll(go => go.m_Destroyed);
			s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
			s_ScriptableObjects.RemoveAll(so => so.m_Destroyed);
		}

		// ================= Messages =================

		/// <summary>The parameterless method of that name the type (or a base script class) declares, private ones too.</summary>
		static MethodInfo GetMessage(Type type, string name)
		{
			lock (s_Messages)
			{
				Dictionary<string, MethodInfo> byName;
				if (!s_Messages.TryGetValue(type, out byName))
				{
					byName = new Dictionary<string, MethodInfo>();
					s_Messages[type] = byName;
				}
				MethodInfo method;
				if (!byName.TryGetValue(name, out method))
				{
					method = FindMethod(type, name, null, false);
					if (method != null && method.GetParameters().Length != 0)
					{
						method = null;
					}
					byName[name] = method;
				}
				return method;
			}
		}

		static bool IsEngineType(Type t)
		{
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(ScriptableObject)
				|| t == typeof(Object) || t == typeof(object);
		}

		/// <summary>The method a message of that name reaches: the most derived one; with a value, one taking that value is
		/// preferred, else one taking nothing.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			for (Type t = type; t != null && !IsEngineType(t); t = t.BaseType)
			{
				MethodInfo none = null;
				MethodInfo one = null;
				foreach (MethodInfo m in t.GetMethods(DeclaredMethods))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0)
					{
						none = none ?? m;
					}
					else if (ps.Length == 1 && one == null)
					{
						Type pt = ps[0].ParameterType;
						if (value == null ? (!pt.IsValueType || !hasValue) : pt.IsInstanceOfType(value))
						{
							one = m;
						}
					}
				}
				if (hasValue && one != null)
				{
					return one;
				}
				if (none != null)
				{
					return none;
				}
				if (one != null)
				{
					return one;
				}
			}
			return null;
		}

		static object Call(Object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		static object CallMessage(Object target, string name)
		{
			MethodInfo method = GetMessage(target.GetType(), name);
			return method == null ? null : Call(target, method, null);
		}

		static bool SendMessageToBehaviour(MonoBehaviour mb, string methodName, object value)
		{
			MethodInfo method = FindMethod(mb.GetType(), methodName, value, value != null);
			if (method == null)
			{
				return false;
			}
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			object result = Call(mb, method, args);
			IEnumerator routine = result as IEnumerator;
			if (routine != null && typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
			{
				mb.StartCoroutine(routine);
			}
			return true;
		}

		/// <summary>Calls the method on every script of the object; true if any script has it.</summary>
		internal static bool SendMessageTo(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_Destroyed)
				{
					received |= SendMessageToBehaviour(mb, methodName, value);
				}
			}
			return received;
		}

		static void CallOnAll(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				if (mb.m_Started && mb.m_EnabledCalled && !mb.m_Destroyed)
				{
					MethodInfo method = GetMessage(mb.GetType(), message);
					if (method != null)
					{
						Call(mb, method, null);
					}
				}
			}
		}

		// ================= Life cycle =================

		/// <summary>Awake (once), then OnEnable if the script is enabled, and queues its Start.</summary>
		internal static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (mb.m_Destroyed)
			{
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				CallMessage(mb, "Awake");
			}
			if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy || !mb.m_Enabled)
			{
				return;
			}
			if (!mb.m_EnabledCalled)
			{
				mb.m_EnabledCalled = true;
				CallMessage(mb, "OnEnable");
			}
			if (!mb.m_Started && !mb.m_StartQueued && mb.m_EnabledCalled && !mb.m_Destroyed)
			{
				mb.m_StartQueued = true;
				s_PendingStart.Add(mb);
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (mb.m_EnabledCalled)
			{
				mb.m_EnabledCalled = false;
				CallMessage(mb, "OnDisable");
			}
		}

		/// <summary>The object became active in the hierarchy: wake and enable its scripts and those of its active children.</summary>
		internal static void ActivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_Destroyed && go.activeInHierarchy)
				{
					AwakeAndEnable(mb);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				GameObject cgo = child.m_GameObject;
				if (!cgo.m_Destroyed && cgo.m_ActiveSelf && cgo.activeInHierarchy)
				{
					ActivateTree(cgo);
				}
			}
		}

		/// <summary>The object became inactive in the hierarchy: OnDisable and stop the coroutines of it and its children.</summary>
		internal static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_Destroyed)
				{
					Disable(mb);
					StopCoroutines(mb, null, null);
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (!child.m_GameObject.m_Destroyed && child.m_GameObject.m_ActiveSelf)
				{
					DeactivateTree(child.m_GameObject);
				}
			}
		}

		internal static void ActivateClone(GameObject root)
		{
			if (root.activeInHierarchy)
			{
				ActivateTree(root);
			}
		}

		internal static void ScriptableObjectCreated(ScriptableObject so)
		{
			if (!s_ScriptableObjects.Contains(so))
			{
				s_ScriptableObjects.Add(so);
			}
			if (!so.m_Awoken)
			{
				so.m_Awoken = true;
				CallMessage(so, "Awake");
			}
			if (!so.m_EnabledCalled && !so.m_Destroyed)
			{
				so.m_EnabledCalled = true;
				CallMessage(so, "OnEnable");
			}
		}

		static void RunPendingStarts()
		{
			for (int pass = 0; pass < 100 && s_PendingStart.Count > 0; pass++)
			{
				MonoBehaviour[] batch = s_PendingStart.ToArray();
				s_PendingStart.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb.m_StartQueued = false;
					if (mb.m_Destroyed || mb.m_Started || !mb.m_EnabledCalled)
					{
						continue;
					}
					mb.m_Started = true;
					IEnumerator routine = CallMessage(mb, "Start") as IEnumerator;
					if (routine != null && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
					{
						StartCoroutine(mb, routine, null);
					}
				}
			}
		}

		// ================= Destroy =================

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_Destroys.Add(new PendingDestroy { Target = obj, Time = Time.s_Time + Math.Max(0f, delay) });
		}

		static void RunDestroys()
		{
			if (s_Destroys.Count == 0)
			{
				return;
			}
			var due = new List<Object>();
			for (int i = 0; i < s_Destroys.Count; i++)
			{
				if (s_Destroys[i].Time <= Time.s_Time)
				{
					due.Add(s_Destroys[i].Target);
					s_Destroys.RemoveAt(i);
					i--;
				}
			}
			foreach (Object obj in due)
			{
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.m_Destroyed || obj.m_Destroying)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				DestroyGameObject(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
				return;
			}
			Component component = obj as Component;
			if ((object)component != null)
			{
				DestroyComponent(component);
				if ((object)component.m_GameObject != null)
				{
					component.m_GameObject.m_Components.RemoveAll(c => ReferenceEquals(c, component));
				}
				return;
			}
			ScriptableObject so = obj as ScriptableObject;
			obj.m_Destroying = true;
			if ((object)so != null)
			{
				if (so.m_EnabledCalled)
				{
					so.m_EnabledCalled = false;
					CallMessage(so, "OnDisable");
				}
				if (so.m_Awoken)
				{
					CallMessage(so, "OnDestroy");
				}
				s_Dirty = true;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component component)
		{
			component.m_Destroying = true;
			MonoBehaviour mb = component as MonoBehaviour;
			if ((object)mb != null)
			{
				Disable(mb);
				StopCoroutines(mb, null, null);
				CancelInvoke(mb, null);
				if (mb.m_Awoken)
				{
					CallMessage(mb, "OnDestroy");
				}
				s_Dirty = true;
			}
			component.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			go.m_Destroying = true;
			if (go.activeInHierarchy)
			{
				DeactivateTree(go);
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is Transform) && !c.m_Destroyed && !c.m_Destroying)
				{
					DestroyComponent(c);
				}
			}
			Transform t = go.transform;
			foreach (Transform child in t.m_Children.ToArray())
			{
				if (!child.m_GameObject.m_Destroyed)
				{
					DestroyGameObject(child.m_GameObject);
				}
			}
			if ((object)t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
			}
			t.m_Destroyed = true;
			go.m_Destroyed = true;
			s_Dirty = true;
		}

		// ================= Invoke =================

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			s_Invokes.Add(new Invocation
			{
				Owner = owner,
				MethodName = methodName,
				Time = Time.s_Time + time,
				RepeatRate = repeatRate,
				Frame = Time.s_FrameCount,
			});
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			foreach (Invocation inv in s_Invokes)
			{
				if (ReferenceEquals(inv.Owner, owner) && (methodName == null || inv.MethodName == methodName))
				{
					inv.Cancelled = true;
				}
			}
			s_Invokes.RemoveAll(inv => inv.Cancelled);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (inv.Cancelled || inv.Frame >= Time.s_FrameCount || inv.Time > Time.s_Time)
				{
					continue;
				}
				if (inv.Owner.m_Destroyed)
				{
					inv.Cancelled = true;
					continue;
				}
				if (inv.RepeatRate > 0f)
				{
					inv.Time += inv.RepeatRate;
				}
				else
				{
					inv.Cancelled = true;
				}
				MethodInfo method = GetMessage(inv.Owner.GetType(), inv.MethodName);
				if (method == null)
				{
					Debug.LogError("Trying to Invoke method: " + inv.Owner.GetType().Name + "." + inv.MethodName + " couldn't be called.");
					inv.Cancelled = true;
					continue;
				}
				Call(inv.Owner, method, null);
			}
			s_Invokes.RemoveAll(inv => inv.Cancelled);
		}

		// ================= Coroutines =================

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			var coroutine = new Coroutine(owner, routine, methodName);
			s_Coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			foreach (Coroutine c in s_Coroutines)
			{
				if (c.m_Done || !ReferenceEquals(c.m_Owner, owner))
				{
					continue;
				}
				if (routine != null && !ReferenceEquals(c.m_Routine, routine))
				{
					continue;
				}
				if (methodName != null && c.m_MethodName != methodName)
				{
					continue;
				}
				c.Stop();
			}
		}

		/// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
		static void Step(Coroutine c)
		{
			if (c.m_Running)
			{
				return;
			}
			c.m_Running = true;
			try
			{
				while (!c.m_Done)
				{
					if (c.m_Stack.Count == 0)
					{
						c.m_Done = true;
						return;
					}
					IEnumerator top = c.m_Stack.Peek();
					bool moved;
					try
					{
						moved = top.MoveNext();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
						c.Stop();
						return;
					}
					if (c.m_Done)
					{
						return;
					}
					if (!moved)
					{
						c.m_Stack.Pop();
						continue;
					}
					object current = top.Current;
					c.m_YieldFrame = Time.s_FrameCount;
					if (current == null)
					{
						c.m_Wait = Coroutine.Wait.NextFrame;
						return;
					}
					WaitForSeconds seconds = current as WaitForSeconds;
					if (seconds != null)
					{
						c.m_Wait = Coroutine.Wait.Seconds;
						c.m_WaitUntil = Time.s_Time + seconds.m_Seconds;
						return;
					}
					if (current is WaitForEndOfFrame)
					{
						c.m_Wait = Coroutine.Wait.EndOfFrame;
						return;
					}
					if (current is WaitForFixedUpdate)
					{
						c.m_Wait = Coroutine.Wait.FixedUpdate;
						return;
					}
					Coroutine other = current as Coroutine;
					if (other != null)
					{
						c.m_Wait = Coroutine.Wait.Coroutine;
						c.m_WaitFor = other;
						return;
					}
					AsyncOperation operation = current as AsyncOperation;
					if (operation != null)
					{
						c.m_Wait = Coroutine.Wait.Operation;
						c.m_WaitOperation = operation;
						return;
					}
					IEnumerator nested = current as IEnumerator;
					if (nested != null)
					{
						c.m_Stack.Push(nested);
						continue;
					}
					c.m_Wait = Coroutine.Wait.NextFrame;
					return;
				}
			}
			finally
			{
				c.m_Running = false;
			}
		}

		static void ResumeCoroutines(Coroutine.Wait phase)
		{
			if (s_Coroutines.Count == 0)
			{
				return;
			}
			int frame = Time.s_FrameCount;
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done)
				{
					continue;
				}
				if (c.m_Owner.m_Destroyed)
				{
					c.Stop();
					continue;
				}
				bool ready;
				switch (c.m_Wait)
				{
					case Coroutine.Wait.EndOfFrame:
						ready = phase == Coroutine.Wait.EndOfFrame;
						break;
					case Coroutine.Wait.FixedUpdate:
						ready = phase == Coroutine.Wait.FixedUpdate && frame > c.m_YieldFrame;
						break;
					case Coroutine.Wait.NextFrame:
						ready = phase == Coroutine.Wait.NextFrame && frame > c.m_YieldFrame;
						break;
					case Coroutine.Wait.Seconds:
						ready = phase == Coroutine.Wait.NextFrame && frame > c.m_YieldFrame && Time.s_Time >= c.m_WaitUntil;
						break;
					case Coroutine.Wait.Coroutine:
						ready = phase == Coroutine.Wait.NextFrame && (c.m_WaitFor == null || c.m_WaitFor.m_Done);
						break;
					case Coroutine.Wait.Operation:
						ready = phase == Coroutine.Wait.NextFrame && c.m_WaitOperation.isDone;
						break;
					default:
						ready = false;
						break;
				}
				if (ready)
				{
					c.m_WaitFor = null;
					c.m_WaitOperation = null;
					Step(c);
				}
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}
	}
}
