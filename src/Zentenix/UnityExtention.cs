/*
 * Extension helpers for Unity objects. They cover child searches by exact name, name prefix or
 * path, and reparenting with a short TweenPosition to the new parent's origin. They also cover
 * per-axis setters and adders for position, rotation and scale, component removal, and reflection
 * dumps of public members as comma-joined "Name:Value" text. Component lookups go through
 * GetComponentCheckNull, and the RemoveComponentsAll overloads for GameObject and Component both
 * end in the IList version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;

namespace Zentenix
{
	public static class UnityExtention
	{
		/// <summary>
		/// Tween length in seconds shared by SwapPlace and JoinPlace.
		/// </summary>
		public const float ReturnAnimationDuration = 0.1f;

		/// <summary>
		/// SEPARATOR joins the entries and FORMAT builds each "Name:Value" pair in the reflection
		/// dumps below.
		/// </summary>
		private const string SEPARATOR = ",";

		private const string FORMAT = "{0}:{1}";

		public static T GetComponentCheckNull<T>(this GameObject go) where T : Component
		{
			// Unity's == also treats a destroyed object as null, so a destroyed GameObject yields
			// null here instead of reaching GetComponent.
			return (!(go == null)) ? go.GetComponent<T>() : null;
		}

		public static GameObject FindChild(this GameObject self, string name, bool includeInactive = true)
		{
			// GetComponentsInChildren includes self, so self is returned when its own name
			// matches; otherwise the first match in hierarchy order wins. Inactive objects are
			// searched unless includeInactive is false.
			Transform[] componentsInChildren = self.GetComponentsInChildren<Transform>(includeInactive);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name == name)
				{
					return componentsInChildren[i].gameObject;
				}
			}
			return null;
		}

		public static List<GameObject> FindChildAll(this GameObject self, string name, bool includeInactive = true)
		{
			List<GameObject> list = new List<GameObject>();
			// Same search as FindChild, self included, but it collects every match; no match gives
			// an empty list, never null.
			Transform[] componentsInChildren = self.GetComponentsInChildren<Transform>(includeInactive);
			foreach (Transform transform in componentsInChildren)
			{
				if (transform.name == name)
				{
					list.Add(transform.gameObject);
				}
			}
			return list;
		}

		public static GameObject FindChildPath(this GameObject parent, string path)
		{
			// Each segment is matched only among the direct children of the current object. At the
			// first segment with no match the walk stops and returns the deepest object found so
			// far, not null: with A/B present, "A/B/X" returns B and "X" returns parent itself.
			GameObject go = parent;
			string[] segments = path.Split('/');
			for (int i = 0; i < segments.Length; i++)
			{
				GameObject child = null;
				foreach (Transform item in go.transform)
				{
					if (item.name == segments[i])
					{
						child = item.gameObject;
						break;
					}
				}
				if (child == null)
				{
					break;
				}
				go = child;
			}
			return go;
		}

		public static GameObject FindChildForwardMatch(this GameObject go, string name)
		{
			// All direct children are tested for a name starting with name before any of them is
			// searched recursively, so at each level a direct child beats a deeper match, and go's
			// own name is never tested. An empty name matches nothing, so the whole subtree is
			// walked and null returned.
			foreach (Transform item in go.transform)
			{
				if (name != string.Empty && item.name.IndexOf(name) == 0)
				{
					return item.gameObject;
				}
			}
			foreach (Transform child in go.transform)
			{
				GameObject match = FindChildForwardMatch(child.gameObject, name);
				if (match != null)
				{
					return match;
				}
			}
			return null;
		}

		public static T FindChild<T>(this GameObject self, string name, bool includeInactive = true) where T : Component
		{
			// Stops at the first object with a matching name even when it has no T, returning null
			// without checking later objects of that name.
			Transform[] componentsInChildren = self.GetComponentsInChildren<Transform>(includeInactive);
			foreach (Transform transform in componentsInChildren)
			{
				if (transform.name == name)
				{
					return transform.gameObject.GetComponentCheckNull<T>();
				}
			}
			return null;
		}

		public static List<GameObject> FindChilds(this GameObject self, string[] names, bool includeInactive = true)
		{
			// One entry per name in the same order, with null where no object matched.
			return (from name in names
				select self.FindChild(name, includeInactive)).ToList();
		}

		public static List<T> FindChilds<T>(this GameObject self, string[] names, bool includeInactive = true) where T : Component
		{
			// Unity's bool conversion of t drops names that found no T, so the result can be
			// shorter than names and its positions need not line up with them.
			return (from t in names.Select(delegate(string name)
				{
					return self.FindChild<T>(name, includeInactive);
				})
				where t
				select t).ToList();
		}

		public static T Find<T>(this GameObject self, string path) where T : Component
		{
			// Transform.Find follows a '/'-separated path from self's transform; a miss gives
			// null, as in FindGo below.
			Transform transform = self.transform.Find(path);
			return (!transform) ? null : transform.gameObject.GetComponentCheckNull<T>();
		}

		public static GameObject FindGo(this GameObject self, string path)
		{
			Transform transform = self.transform.Find(path);
			return (!transform) ? null : transform.gameObject;
		}

		/// <summary>
		/// Setting parent keeps the world position, so each object then tweens to its new parent's
		/// origin over ReturnAnimationDuration (0.1 s).
		/// </summary>
		public static void SwapPlace(GameObject obj1, GameObject obj2)
		{
			// obj2's parent is saved first because the next line overwrites it.
			Transform parent = obj2.transform.parent;
			obj2.transform.parent = obj1.transform.parent;
			obj1.transform.parent = parent;
			TweenPosition.Begin(obj1, ReturnAnimationDuration, Vector3.zero);
			TweenPosition.Begin(obj2, ReturnAnimationDuration, Vector3.zero);
		}

		public static void JoinPlace(this GameObject parent, GameObject target)
		{
			// Same reparent-and-tween as SwapPlace, for one object.
			target.transform.parent = parent.transform;
			TweenPosition.Begin(target, ReturnAnimationDuration, Vector3.zero);
		}

		public static void SetShadowCastingMode(this GameObject self, ShadowCastingMode mode)
		{
			// Only SkinnedMeshRenderer components change, inactive ones included; other renderer
			// types keep their mode.
			SkinnedMeshRenderer[] componentsInChildren = self.GetComponentsInChildren<SkinnedMeshRenderer>(true);
			foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
			{
				skinnedMeshRenderer.shadowCastingMode = mode;
			}
		}

		public static void RemoveComponentsAll<T>(this GameObject go) where T : Component
		{
			// The Unity bool check returns early for a null or destroyed object, and the
			// components found are destroyed through the IList overload.
			if (!go)
			{
				return;
			}
			T[] components = go.GetComponents<T>();
			if (components != null)
			{
				RemoveComponentsAll(components);
			}
		}

		public static T GetComponentCheckNull<T>(this Component c) where T : Component
		{
			return (!(c == null)) ? c.GetComponent<T>() : null;
		}

		public static void DestroyChildren(this GameObject go)
		{
			// Children are copied to a list before any destroy, so the loop does not enumerate the
			// transform while its children are being removed.
			foreach (Transform item in go.transform.Cast<Transform>().ToList())
			{
				NGUITools.Destroy(item.gameObject);
			}
		}

		public static void SetPositionX(this Transform transform, float x)
		{
			// World-space setters rebuild the whole Vector3 from the current value with one axis
			// replaced, and the Add variants read the current axis and set the sum.
			transform.position = new Vector3(x, transform.position.y, transform.position.z);
		}

		public static void SetPositionY(this Transform transform, float y)
		{
			transform.position = new Vector3(transform.position.x, y, transform.position.z);
		}

		public static void SetPositionZ(this Transform transform, float z)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, z);
		}

		public static void AddPositionX(this Transform transform, float x)
		{
			transform.SetPositionX(x + transform.position.x);
		}

		public static void AddPositionY(this Transform transform, float y)
		{
			transform.SetPositionY(y + transform.position.y);
		}

		public static void AddPositionZ(this Transform transform, float z)
		{
			transform.SetPositionZ(z + transform.position.z);
		}

		public static void SetLocalPositionX(this Transform transform, float x)
		{
			// Same pattern on localPosition, relative to the parent.
			transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
		}

		public static void SetLocalPositionY(this Transform transform, float y)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
		}

		public static void SetLocalPositionZ(this Transform transform, float z)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
		}

		public static void AddLocalPositionX(this Transform transform, float x)
		{
			transform.SetLocalPositionX(x + transform.localPosition.x);
		}

		public static void AddLocalPositionY(this Transform transform, float y)
		{
			transform.SetLocalPositionY(y + transform.localPosition.y);
		}

		public static void AddLocalPositionZ(this Transform transform, float z)
		{
			transform.SetLocalPositionZ(z + transform.localPosition.z);
		}

		public static void SetEulerAngleX(this Transform transform, float x)
		{
			// eulerAngles reads back normalized values, so AddEulerAngleX of 30 on a reading of
			// 350 sets 380, which then reads back as 20 for the same rotation.
			transform.eulerAngles = new Vector3(x, transform.eulerAngles.y, transform.eulerAngles.z);
		}

		public static void SetEulerAngleY(this Transform transform, float y)
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, y, transform.eulerAngles.z);
		}

		public static void SetEulerAngleZ(this Transform transform, float z)
		{
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, z);
		}

		public static void AddEulerAngleX(this Transform transform, float x)
		{
			transform.SetEulerAngleX(transform.eulerAngles.x + x);
		}

		public static void AddEulerAngleY(this Transform transform, float y)
		{
			transform.SetEulerAngleY(transform.eulerAngles.y + y);
		}

		public static void AddEulerAngleZ(this Transform transform, float z)
		{
			transform.SetEulerAngleZ(transform.eulerAngles.z + z);
		}

		public static void SetLocalEulerAngleX(this Transform transform, float x)
		{
			// Same pattern on localEulerAngles, relative to the parent's rotation.
			transform.localEulerAngles = new Vector3(x, transform.localEulerAngles.y, transform.localEulerAngles.z);
		}

		public static void SetLocalEulerAngleY(this Transform transform, float y)
		{
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, y, transform.localEulerAngles.z);
		}

		public static void SetLocalEulerAngleZ(this Transform transform, float z)
		{
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, z);
		}

		public static void AddLocalEulerAngleX(this Transform transform, float x)
		{
			transform.SetLocalEulerAngleX(transform.localEulerAngles.x + x);
		}

		public static void AddLocalEulerAngleY(this Transform transform, float y)
		{
			transform.SetLocalEulerAngleY(transform.localEulerAngles.y + y);
		}

		public static void AddLocalEulerAngleZ(this Transform transform, float z)
		{
			transform.SetLocalEulerAngleZ(transform.localEulerAngles.z + z);
		}

		public static void SetLocalScaleX(this Transform transform, float x)
		{
			// Scale helpers act on localScale only, since Transform has no writable world scale.
			transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
		}

		public static void SetLocalScaleY(this Transform transform, float y)
		{
			transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z);
		}

		public static void SetLocalScaleZ(this Transform transform, float z)
		{
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, z);
		}

		public static void AddLocalScaleX(this Transform transform, float x)
		{
			transform.SetLocalScaleX(transform.localScale.x + x);
		}

		public static void AddLocalScaleY(this Transform transform, float y)
		{
			transform.SetLocalScaleY(transform.localScale.y + y);
		}

		public static void AddLocalScaleZ(this Transform transform, float z)
		{
			transform.SetLocalScaleZ(transform.localScale.z + z);
		}

		public static string RenameWithoutClone(this UnityEngine.Object obj, string replaceString = "")
		{
			// Every "(Clone)" occurrence is replaced: "Item(Clone)(Clone)" becomes "Item", or
			// "Item_2_2" with replaceString "_2".
			obj.name = obj.name.Replace("(Clone)", replaceString);
			return obj.name;
		}

		public static string ToStringFields<T>(this T obj)
		{
			// Reads the runtime type's public instance fields; fields a=1 and b=null give
			// "a:1,b:".
			return string.Join(SEPARATOR, obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select((FieldInfo c) => string.Format(FORMAT, c.Name, c.GetValue(obj))).ToArray());
		}

		public static string ToStringProperties<T>(this T obj)
		{
			// Only readable public instance properties are listed, and a null value prints as
			// "null". A getter that throws, or an indexer that needs arguments, gives an empty
			// value instead of failing the whole dump.
			return string.Join(SEPARATOR, (from c in obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
				where c.CanRead
				select c).Select(delegate(PropertyInfo c)
			{
				try
				{
					object value = c.GetValue(obj, null);
					return string.Format(FORMAT, c.Name, (value == null) ? "null" : value.ToString());
				}
				catch (Exception)
				{
					return string.Format(FORMAT, c.Name, string.Empty);
				}
			}).ToArray());
		}

		public static string ToStringReflection<T>(this T obj)
		{
			// Fields come first, then properties, joined by one more comma; an empty side still
			// adds its comma, so "a:1," results when there are no properties.
			return string.Join(SEPARATOR, obj.ToStringFields(), obj.ToStringProperties());
		}

		public static string GetGameObjectPath(GameObject obj)
		{
			// Builds the path upward from obj, so C under B under root A gives "/A/B/C".
			string path = "/" + obj.name;
			while (obj.transform.parent != null)
			{
				obj = obj.transform.parent.gameObject;
				path = "/" + obj.name + path;
			}
			return path;
		}

		public static void RemoveComponentsAll<T>(this Component c) where T : Component
		{
			// Component version of the GameObject overload, reading components of type T through
			// c.
			if (!c)
			{
				return;
			}
			T[] components = c.GetComponents<T>();
			if (components != null)
			{
				RemoveComponentsAll(components);
			}
		}

		public static void RemoveComponentsAll<T>(this IList<T> list) where T : Component
		{
			// The list is skipped when IsNullOrEmpty reports true. Each live item goes to
			// Object.Destroy, which Unity carries out at the end of the frame, so the components
			// remain until then.
			if (!list.IsNullOrEmpty())
			{
				foreach (T item in list)
				{
					if ((bool)item)
					{
						UnityEngine.Object.Destroy(item);
					}
				}
			}
		}
	}
}
