// Stand-in for the Unity engine (the copying behind UnityEngine.Object.Instantiate): plain .NET code so the client runs
// without the engine. Script components are copied by the engine's serialization rules (public or [SerializeField]
// fields that are not [NonSerialized] or readonly, of serializable types; other fields keep the values the new
// component's constructor gives them); the engine's own components (namespace UnityEngine) have all their fields of such
// types copied, private ones too.
// References to objects inside the copied tree are pointed at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCloner
	{
		const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject root = CloneObject(source, map, null);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
			{
				Component src = pair.Key as Component;
				if ((object)src == null || src is Transform)
				{
					continue;
				}
				Component dst = (Component)pair.Value;
				Behaviour srcBehaviour = src as Behaviour;
				if ((object)srcBehaviour != null)
				{
					((Behaviour)dst).m_Enabled = srcBehaviour.m_Enabled;
				}
				CopyFields(src, dst, map);
			}
			return root;
		}

		static GameObject CloneObject(GameObject source, Dictionary<object, object> map, Transform parent)
		{
			GameObject copy = new GameObject(source.m_Name, source.m_ActiveSelf);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.hideFlags = source.hideFlags;
			map[source] = copy;
			Transform st = source.transform;
			Transform dt = copy.transform;
			map[st] = dt;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if ((object)parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			foreach (Component component in source.m_Components.ToArray())
			{
				if (component is Transform || component.m_Destroyed)
				{
					continue;
				}
				Component c = CreateComponent(component.GetType());
				if ((object)c == null)
				{
					continue;
				}
				copy.Attach(c);
				map[component] = c;
			}
			foreach (Transform child in st.m_Children.ToArray())
			{
				if (!child.m_Destroyed)
				{
					CloneObject(child.m_GameObject, map, dt);
				}
			}
			return copy;
		}

		internal static Component CreateComponent(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
				c.AssignInstanceID();
				c.m_Name = string.Empty;
				Behaviour behaviour = c as Behaviour;
				if ((object)behaviour != null)
				{
					behaviour.m_Enabled = true;
				}
				return c;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}

		/// <summary>Copies an object that is not part of a GameObject (a ScriptableObject, a material...).</summary>
		internal static Object CloneAsset(Object original)
		{
			Object copy = original.ShallowCopy();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			map[original] = copy;
			for (Type t = original.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				foreach (FieldInfo f in Fields(t))
				{
					object value = f.GetValue(original);
					if (value is Array || IsList(value) || (value != null && IsSerializableClass(value.GetType())))
					{
						f.SetValue(copy, CloneValue(value, map, !IsNative(t)));
					}
					else if (value != null && IsSetOrDictionary(value.GetType()))
					{
						// A table of its own for the copy (a material's colours and textures, say).
						Type vt = value.GetType();
						object comparer = vt.GetProperty("Comparer").GetValue(value);
						f.SetValue(copy, Activator.CreateInstance(vt, value, comparer));
					}
				}
			}
			ScriptableObject so = copy as ScriptableObject;
			if ((object)so != null)
			{
				so.m_Awoken = false;
				so.m_EnabledCalled = false;
				EngineLoop.ScriptableObjectCreated(so);
			}
			return copy;
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(Transform) || t == typeof(ScriptableObject) || t == typeof(GameObject) || t == typeof(object);
		}

		static bool IsNative(Type t)
		{
			return t.Assembly == typeof(Object).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
		}

		static FieldInfo[] Fields(Type t)
		{
			lock (s_FieldCache)
			{
				FieldInfo[] fields;
				if (!s_FieldCache.TryGetValue(t, out fields))
				{
					fields = t.GetFields(InstanceFields);
					s_FieldCache[t] = fields;
				}
				return fields;
			}
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				bool native = IsNative(t);
				foreach (FieldInfo f in Fields(t))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					if (!native)
					{
						if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						{
							continue;
						}
						object v = f.GetValue(src);
						Type declared = f.FieldType;
						if (declared == typeof(object) || declared.IsInterface)
						{
							if (v == null || !IsSerializableType(v.GetType()))
							{
								continue;
							}
						}
						else if (!IsSerializableType(declared))
						{
							continue;
						}
						f.SetValue(dst, CloneValue(v, map, true));
					}
					else
					{
						// The engine's own components: every field of a copyable type; others (caches, tables of
						// runtime state) keep what the new component's constructor gave them.
						object v = f.GetValue(src);
						if (v == null ? IsSerializableType(f.FieldType) : IsSerializableType(v.GetType()))
						{
							f.SetValue(dst, CloneValue(v, map, false));
						}
					}
				}
			}
		}

		static bool IsList(object value)
		{
			return value != null && IsListType(value.GetType());
		}

		static bool IsListType(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static bool IsSetOrDictionary(Type t)
		{
			if (!t.IsGenericType)
			{
				return false;
			}
			Type d = t.GetGenericTypeDefinition();
			return d == typeof(Dictionary<,>) || d == typeof(HashSet<>);
		}

		static bool IsSystemType(Type t)
		{
			return t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System.", StringComparison.Ordinal));
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !IsSystemType(t) && !typeof(Delegate).IsAssignableFrom(t)
				&& !typeof(Object).IsAssignableFrom(t);
		}

		/// <summary>Whether the engine's serializer keeps a field of this type.</summary>
		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
			{
				return true;
			}
			if (typeof(Object).IsAssignableFrom(t) || t.IsValueType)
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			}
			if (IsListType(t))
			{
				return IsSerializableType(t.GetGenericArguments()[0]);
			}
			return IsSerializableClass(t);
		}

		static object CloneValue(object value, Dictionary<object, object> map, bool scriptRules)
		{
			if (value == null)
			{
				return null;
			}
			Object obj = value as Object;
			if ((object)obj != null)
			{
				object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || value is decimal)
			{
				return value;
			}
			if (t.IsValueType)
			{
				if (!t.IsDefined(typeof(SerializableAttribute), false) || IsSystemType(t) || IsNative(t))
				{
					return value;
				}
				object boxed = RuntimeHelpers.GetObjectValue(value);
				CopyNested(value, boxed, map, scriptRules);
				return boxed;
			}
			object known;
			if (map.TryGetValue(value, out known))
			{
				return known;
			}
			Array array = value as Array;
			if (array != null)
			{
				if (array.Rank != 1)
				{
					return array.Clone();
				}
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				map[value] = copy;
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CloneValue(array.GetValue(i), map, scriptRules), i);
				}
				return copy;
			}
			if (IsListType(t))
			{
				IList list = (IList)value;
				IList copy = (IList)Activator.CreateInstance(t, list.Count);
				map[value] = copy;
				foreach (object item in list)
				{
					copy.Add(CloneValue(item, map, scriptRules));
				}
				return copy;
			}
			if (IsSerializableClass(t))
			{
				object copy;
				try
				{
					copy = Activator.CreateInstance(t, true);
				}
				catch (Exception)
				{
					copy = RuntimeHelpers.GetUninitializedObject(t);
				}
				map[value] = copy;
				// An engine class (an AnimationCurve, say) keeps all its fields, its private keys too.
				CopyNested(value, copy, map, scriptRules && !IsNative(t));
				return copy;
			}
			return value;
		}

		static void CopyNested(object src, object dst, Dictionary<object, object> map, bool scriptRules)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				foreach (FieldInfo f in Fields(t))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					if (scriptRules)
					{
						if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !IsSerializableType(f.FieldType))
						{
							continue;
						}
					}
					f.SetValue(dst, CloneValue(f.GetValue(src), map, scriptRules));
				}
			}
		}
	}
}
