// Stand-in for the NGUI UI library (NGUITools, NGUIMath): plain .NET code so the client runs without NGUI.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Helpers for the object tree: activation, children, layers, colliders.</summary>
public static class NGUITools
{
	public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>
	/// Activates or deactivates the object. Activating also activates the children below when none
	/// of them is active (older objects keep the active state on every level).
	/// </summary>
	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		if (state) Activate(go.transform, compatibilityMode);
		else go.SetActive(false);
	}

	static void Activate(Transform t, bool compatibilityMode)
	{
		t.gameObject.SetActive(true);
		if (!compatibilityMode) return;
		int count = t.childCount;
		for (int i = 0; i < count; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < count; ++i)
			Activate(t.GetChild(i), true);
	}

	/// <summary>Creates an empty child object under the parent, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent) { return AddChild(parent, true); }

	public static GameObject AddChild(GameObject parent, bool undo)
	{
		GameObject go = new GameObject();
		Attach(go, parent);
		return go;
	}

	/// <summary>Copies the prefab under the parent, with its transform reset (zero position, no rotation, scale one).</summary>
	public static GameObject AddChild(this GameObject parent, GameObject prefab)
	{
		if (prefab == null) return AddChild(parent);
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		Attach(go, parent);
		return go;
	}

	static void Attach(GameObject go, GameObject parent)
	{
		if (parent == null) return;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>Creates a child object carrying a new component of type T.</summary>
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	/// <summary>Creates a child object carrying a new widget of type T, drawn above the widgets already under the object.</summary>
	public static T AddWidget<T>(this GameObject go) where T : UIWidget
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			if (w.depth > depth) depth = w.depth;
		T widget = AddChild<T>(go);
		widget.depth = depth + 1;
		return widget;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		if (go == null) return;
		go.layer = layer;
		Transform t = go.transform;
		for (int i = 0, imax = t.childCount; i < imax; ++i)
			SetLayer(t.GetChild(i).gameObject, layer);
	}

	/// <summary>Puts every object below t (not t itself) on the layer.</summary>
	public static void SetChildLayer(Transform t, int layer)
	{
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			child.gameObject.layer = layer;
			SetChildLayer(child, layer);
		}
	}

	/// <summary>Destroys the object; a game object (or a transform's object) is first taken out of its parent.</summary>
	public static void Destroy(UnityEngine.Object obj)
	{
		if (obj == null) return;
		Transform t = obj as Transform;
		GameObject go = t != null ? t.gameObject : obj as GameObject;
		if (go != null)
		{
			go.transform.parent = null;
			UnityEngine.Object.Destroy(go);
		}
		else UnityEngine.Object.Destroy(obj);
	}

	/// <summary>Destroys every child of the transform.</summary>
	public static void DestroyChildren(this Transform t)
	{
		for (int i = t.childCount - 1; i >= 0; --i) Destroy(t.GetChild(i).gameObject);
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		return go.GetComponentInParent<T>();
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		if (trans == null) return null;
		return trans.GetComponentInParent<T>();
	}

	/// <summary>Marks an object changed for the editor; without an editor there is nothing to do.</summary>
	public static void SetDirty(UnityEngine.Object obj) { }

	/// <summary>Tells the widgets below that their parent changed.</summary>
	public static void MarkParentAsChanged(GameObject go)
	{
		if (go == null) return;
		foreach (UIRect r in go.GetComponentsInChildren<UIRect>()) r.MarkAsChanged();
	}

	/// <summary>Adds a box collider sized to the widgets of the object (or returns the one it has).</summary>
	public static BoxCollider AddWidgetCollider(GameObject go) { return AddWidgetCollider(go, false); }

	public static BoxCollider AddWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
		{
			box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
		}
		UpdateWidgetCollider(box, considerInactive);
		return box;
	}

	public static void UpdateWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return;
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null) UpdateWidgetCollider(box, considerInactive);
	}

	/// <summary>Sizes the box to the widget on its object, or to the bounds of the widgets below.</summary>
	public static void UpdateWidgetCollider(BoxCollider box, bool considerInactive)
	{
		if (box == null) return;
		GameObject go = box.gameObject;
		UIWidget w = go.GetComponent<UIWidget>();
		if (w != null)
		{
			Vector4 dr = w.drawingDimensions;
			box.center = new Vector3((dr.x + dr.z) * 0.5f, (dr.y + dr.w) * 0.5f);
			box.size = new Vector3(dr.z - dr.x, dr.w - dr.y);
		}
		else
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, considerInactive);
			box.center = b.center;
			box.size = new Vector3(b.size.x, b.size.y, 0f);
		}
	}

	/// <summary>World corners of what an orthographic camera sees: bottom-left, top-left, top-right, bottom-right.</summary>
	public static Vector3[] GetWorldCorners(Camera cam)
	{
		Transform t = cam.transform;
		float h = cam.orthographicSize;
		float w = h * cam.aspect;
		Vector3 c = t.position;
		Vector3 right = t.right * w;
		Vector3 up = t.up * h;
		return new Vector3[] { c - right - up, c - right + up, c + right + up, c + right - up };
	}
}

/// <summary>UI math: pivots, widget bounds, fitting rectangles.</summary>
public static class NGUIMath
{
	/// <summary>Pivot as fractions of the size: (0,0) bottom-left, (0.5,0.5) centre, (1,1) top-right.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		else v.x = 0f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		else v.y = 0f;
		return v;
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans, false, true); }
	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive) { return CalculateRelativeWidgetBounds(trans, trans, considerInactive, true); }
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content) { return CalculateRelativeWidgetBounds(relativeTo, content, false, true); }
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive) { return CalculateRelativeWidgetBounds(relativeTo, content, considerInactive, true); }

	/// <summary>Bounds of the widgets of content (and below it when considerChildren), in relativeTo's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive, bool considerChildren)
	{
		if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
		bool found = false;
		Vector3 vMin = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 vMax = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		UIWidget[] widgets = considerChildren ? content.GetComponentsInChildren<UIWidget>(considerInactive) : content.GetComponents<UIWidget>();
		foreach (UIWidget w in widgets)
		{
			if (w == null) continue;
			if (!considerInactive && (!w.enabled || !w.gameObject.activeInHierarchy)) continue;
			Vector3[] corners = w.worldCorners;
			for (int j = 0; j < 4; ++j)
			{
				Vector3 v = relativeTo.InverseTransformPoint(corners[j]);
				vMin = Vector3.Min(v, vMin);
				vMax = Vector3.Max(v, vMax);
			}
			found = true;
		}
		if (!found) return new Bounds(Vector3.zero, Vector3.zero);
		Bounds b = new Bounds(vMin, Vector3.zero);
		b.Encapsulate(vMax);
		return b;
	}

	/// <summary>Offset that moves the rectangle min..max into the area minArea..maxArea (zero when it is inside).</summary>
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float contentX = maxRect.x - minRect.x;
		float contentY = maxRect.y - minRect.y;
		float areaX = maxArea.x - minArea.x;
		float areaY = maxArea.y - minArea.y;
		if (contentX > areaX)
		{
			float diff = contentX - areaX;
			minArea.x -= diff;
			maxArea.x += diff;
		}
		if (contentY > areaY)
		{
			float diff = contentY - areaY;
			minArea.y -= diff;
			maxArea.y += diff;
		}
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	/// <summary>Moves current toward target; strength is per second, deltaTime the time passed.</summary>
	public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		return Vector3.Lerp(from, to, SpringLerp(strength, deltaTime));
	}

	public static float SpringLerp(float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		deltaTime = 0.001f * strength;
		float cumulative = 0f;
		for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, deltaTime);
		return cumulative;
	}

	/// <summary>Momentum slowing down, applied over deltaTime; returns the distance to move.</summary>
	public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		float dampeningFactor = 1f - strength * 0.001f;
		int ms = Mathf.RoundToInt(deltaTime * 1000f);
		float totalDampening = Mathf.Pow(dampeningFactor, ms);
		Vector3 vTotal = velocity * ((totalDampening - 1f) / Mathf.Log(dampeningFactor));
		velocity = velocity * totalDampening;
		return vTotal * 0.06f;
	}
}
