// Stand-in for the NGUI UI library (UICamera, UIEventListener, UIEventTrigger): plain .NET code so the client runs without NGUI.
// No input is read and no rays are cast: a UI event reaches an object only through SendMessage (OnClick...)
// or, for OnSelect, a change of UICamera.selectedObject.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps the selected object (sending OnSelect when it changes), the control scheme and the current touch.</summary>
public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Touch, Controller }

	public delegate void OnSchemeChange();

	/// <summary>State of one mouse button or finger.</summary>
	public class MouseOrTouch
	{
		/// <summary>Object under the touch now.</summary>
		public GameObject current;
		/// <summary>Object the touch went down on.</summary>
		public GameObject pressed;
	}

	public static UICamera current;
	public static MouseOrTouch currentTouch;
	/// <summary>-1 left mouse button, -2 right, -3 middle; 0 and up: finger.</summary>
	public static int currentTouchID = -100;
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static Vector3 lastWorldPosition = Vector3.zero;
	/// <summary>Receives the events that hit no object.</summary>
	public static GameObject fallThrough;
	public static GameObject hoveredObject;
	public static bool disableController = false;
	public static OnSchemeChange onSchemeChange;

	static ControlScheme mScheme = ControlScheme.Touch;
	static GameObject mSelected;

	public static ControlScheme currentScheme
	{
		get { return mScheme; }
		set
		{
			if (value == ControlScheme.Controller && disableController) return;
			if (mScheme != value)
			{
				mScheme = value;
				if (onSchemeChange != null) onSchemeChange();
			}
		}
	}

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			GameObject old = mSelected;
			mSelected = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	public static bool IsHighlighted(GameObject go) { return go != null && hoveredObject == go; }

	/// <summary>True when the pointer (the mouse, or else the last touch) is outside the screen.</summary>
	public static bool IsScreenOut(bool useMouse)
	{
		Vector2 p = useMouse ? (Vector2)Input.mousePosition : lastTouchPosition;
		return p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height;
	}

	/// <summary>Sends the event to the object, or to fallThrough when there is no object.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null) go = fallThrough;
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	protected virtual void OnEnable() { if (current == null) current = this; }

	protected virtual void OnDisable() { if (current == this) current = null; }
}

/// <summary>Turns the UI events an object receives into plain delegates.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public VoidDelegate onDoubleClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;
	public VoidDelegate onDragEnd;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragEnd() { if (onDragEnd != null) onDragEnd(gameObject); }

	/// <summary>The object's listener, added when it has none.</summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>Runs EventDelegate lists when the object receives UI events.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onSelect = new List<EventDelegate>();
	public List<EventDelegate> onDeselect = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();

	void Run(List<EventDelegate> list)
	{
		if (current != null) return;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = null; }
	}

	void OnPress(bool pressed) { if (pressed) Run(onPress); }
	void OnSelect(bool selected) { Run(selected ? onSelect : onDeselect); }
	void OnClick() { Run(onClick); }
	void OnDoubleClick() { Run(onDoubleClick); }
}
