// Stand-in for the NGUI UI library (UIScrollView, UIDragScrollView, UICenterOnChild, SpringPanel, UIDraggableCamera, UIDragDropItem, UIWrapContent): plain .NET code so the client runs without NGUI.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Content under a clipping panel that can be scrolled. The position is kept in the
/// object's local position and the panel's clip offset (moving one moves the other back).
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, MomentumAndSpring }
	public enum ShowCondition { OnlyIfNeeded }

	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public float dampenStrength = 9f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	/// <summary>When set, the mouse wheel does nothing while the content fits in the view.</summary>
	public bool DontWheelMoveIfDragFit = false;
	public UICenterOnChild centerOnChild = null;

	public OnDragNotification onDragStarted;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	protected UIPanel mPanel;
	protected bool mPressed = false;
	protected Vector3 mMomentum = Vector3.zero;
	protected float mScroll = 0f;
	protected Bounds mBounds;
	protected bool mCalculatedBounds = false;
	protected bool mIgnoreCallbacks = false;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	/// <summary>Bounds of the content in this object's local space.</summary>
	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);
			}
			return mBounds;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	/// <summary>True when the content is larger than the view along a direction it can move in.</summary>
	public virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			UIPanel p = panel;
			if (p == null) return true;
			Vector4 clip = p.finalClipRegion;
			Bounds b = bounds;
			float hx = clip.z == 0f ? Screen.width : clip.z * 0.5f;
			float hy = clip.w == 0f ? Screen.height : clip.w * 0.5f;
			if (canMoveHorizontally)
			{
				if (b.min.x < clip.x - hx) return true;
				if (b.max.x > clip.x + hx) return true;
			}
			if (canMoveVertically)
			{
				if (b.min.y < clip.y - hy) return true;
				if (b.max.y > clip.y + hy) return true;
			}
			return false;
		}
	}

	/// <summary>Momentum left from dragging or the wheel (slows down each frame).</summary>
	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	protected virtual void Awake()
	{
		mPanel = GetComponent<UIPanel>();
		if (mPanel != null && mPanel.clipping == UIDrawCall.Clipping.None) mPanel.clipping = UIDrawCall.Clipping.ConstrainButDontClip;
	}

	protected virtual void Start()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
		UpdateScrollbars(true);
	}

	/// <summary>Moves the content back inside the view; with instant it jumps, otherwise a spring moves it.</summary>
	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal) constraint.x = 0f;
		if (!vertical) constraint.y = 0f;
		if (constraint.sqrMagnitude > 0.1f)
		{
			if (!instant && dragEffect == DragEffect.MomentumAndSpring)
			{
				Vector3 pos = transform.localPosition + constraint;
				pos.x = Mathf.Round(pos.x);
				pos.y = Mathf.Round(pos.y);
				SpringPanel.Begin(p.gameObject, pos, 13f).strength = 8f;
			}
			else
			{
				MoveRelative(constraint);
				if (Mathf.Abs(constraint.x) > 0.01f) mMomentum.x = 0;
				if (Mathf.Abs(constraint.y) > 0.01f) mMomentum.y = 0;
				mScroll = 0f;
			}
			return true;
		}
		return false;
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	public void UpdateScrollbars() { UpdateScrollbars(true); }

	/// <summary>Sets the scroll bars' value and size from where the content is in the view.</summary>
	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		UIPanel p = panel;
		if (p == null) return;
		if (horizontalScrollBar != null || verticalScrollBar != null)
		{
			if (recalculateBounds)
			{
				mCalculatedBounds = false;
			}
			Bounds b = bounds;
			Vector2 bmin = b.min;
			Vector2 bmax = b.max;
			Vector4 clip = p.finalClipRegion;
			if (horizontalScrollBar != null && bmax.x > bmin.x)
			{
				float hx = clip.z * 0.5f;
				float viewMin = clip.x - hx;
				float viewMax = clip.x + hx;
				UpdateScrollbar(horizontalScrollBar, viewMin - bmin.x, bmax.x - viewMax, bmax.x - bmin.x, clip.z, false);
			}
			if (verticalScrollBar != null && bmax.y > bmin.y)
			{
				float hy = clip.w * 0.5f;
				float viewMin = clip.y - hy;
				float viewMax = clip.y + hy;
				UpdateScrollbar(verticalScrollBar, viewMin - bmin.y, bmax.y - viewMax, bmax.y - bmin.y, clip.w, true);
			}
		}
		else if (recalculateBounds)
		{
			mCalculatedBounds = false;
		}
	}

	protected void UpdateScrollbar(UIProgressBar slider, float contentMin, float contentMax, float contentSize, float viewSize, bool inverted)
	{
		if (slider == null) return;
		mIgnoreCallbacks = true;
		float contentPadding = contentMin + contentMax;
		float val = contentPadding > 0.001f ? (inverted ? contentMax / contentPadding : contentMin / contentPadding) : 0f;
		UIScrollBar sb = slider as UIScrollBar;
		if (sb != null) sb.barSize = contentSize > 0f ? Mathf.Clamp01(viewSize / contentSize) : 1f;
		slider.value = Mathf.Clamp01(val);
		mIgnoreCallbacks = false;
	}

	/// <summary>Shows the part of the content given by x, y (0..1 of the scrollable range). With updateScrollbars only the clip moves.</summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		DisableSpring();
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;

		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f;
		float hy = clip.w * 0.5f;
		float left = b.min.x + hx;
		float right = b.max.x - hx;
		float bottom = b.min.y + hy;
		float top = b.max.y - hy;

		if (p.clipping == UIDrawCall.Clipping.SoftClip)
		{
			left -= p.clipSoftness.x;
			right += p.clipSoftness.x;
			bottom -= p.clipSoftness.y;
			top += p.clipSoftness.y;
		}

		float ox = Mathf.Lerp(left, right, x);
		float oy = Mathf.Lerp(top, bottom, y);

		if (!updateScrollbars)
		{
			Vector3 pos = transform.localPosition;
			if (canMoveHorizontally) pos.x += clip.x - ox;
			if (canMoveVertically) pos.y += clip.y - oy;
			transform.localPosition = pos;
		}

		if (canMoveHorizontally) clip.x = ox;
		if (canMoveVertically) clip.y = oy;

		Vector4 cr = p.baseClipRegion;
		p.clipOffset = new Vector2(clip.x - cr.x, clip.y - cr.y);

		if (updateScrollbars) UpdateScrollbars(false);
	}

	public void InvalidateBounds() { mCalculatedBounds = false; }

	/// <summary>Back to the start: the content's pivot corner (top-left by default) in view.</summary>
	public void ResetPosition()
	{
		if (NGUITools.GetActive(this))
		{
			mCalculatedBounds = false;
			Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
			SetDragAmount(pv.x, 1f - pv.y, false);
			SetDragAmount(pv.x, 1f - pv.y, true);
		}
	}

	/// <summary>Moves the content to where the scroll bars say.</summary>
	public void UpdatePosition()
	{
		if (!mIgnoreCallbacks && (horizontalScrollBar != null || verticalScrollBar != null))
		{
			mIgnoreCallbacks = true;
			mCalculatedBounds = false;
			Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
			float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : pv.x;
			float y = (verticalScrollBar != null) ? verticalScrollBar.value : 1f - pv.y;
			SetDragAmount(x, y, false);
			UpdateScrollbars(true);
			mIgnoreCallbacks = false;
		}
	}

	public void OnScrollBar()
	{
		if (!mIgnoreCallbacks)
		{
			mIgnoreCallbacks = true;
			float x = (horizontalScrollBar != null) ? horizontalScrollBar.value : 0f;
			float y = (verticalScrollBar != null) ? verticalScrollBar.value : 0f;
			SetDragAmount(x, y, false);
			mIgnoreCallbacks = false;
		}
	}

	/// <summary>Moves the content by the offset (local space); the clip offset moves the other way.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	/// <summary>Mouse wheel: adds momentum along the movement.</summary>
	public void Scroll(float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject) && scrollWheelFactor != 0f)
		{
			if (DontWheelMoveIfDragFit && !shouldMove) return;
			DisableSpring();
			if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) mScroll = 0f;
			mScroll += delta * scrollWheelFactor;
		}
	}

	/// <summary>Applies the wheel and the momentum left from dragging, slowing it down each frame.</summary>
	protected virtual void LateUpdate()
	{
		float delta = Time.unscaledDeltaTime;
		if (mPressed) return;
		if (mScroll != 0f)
		{
			Vector3 add = Vector3.zero;
			if (canMoveVertically) add.y = mScroll * 50f;
			else if (canMoveHorizontally) add.x = mScroll * 50f;
			mMomentum += add;
			mScroll = 0f;
		}
		if (mMomentum.sqrMagnitude > 0.0001f)
		{
			Vector3 offset = NGUIMath.SpringDampen(ref mMomentum, dampenStrength, delta);
			MoveRelative(offset);
			if (restrictWithinPanel && panel != null) RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically);
			if (onMomentumMove != null) onMomentumMove();
			if (mMomentum.sqrMagnitude <= 0.0001f)
			{
				mMomentum = Vector3.zero;
				if (onStoppedMoving != null) onStoppedMoving();
			}
		}
	}
}

/// <summary>Names the scroll view the object's drags would move (the one above it when none is set); no drag reaches it here.</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	void Start()
	{
		if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}
}

/// <summary>Moves a panel's content by a spring until it reaches target, then runs onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	UIPanel mPanel;
	UIScrollView mDrag;

	void Start()
	{
		mPanel = GetComponent<UIPanel>();
		mDrag = GetComponent<UIScrollView>();
	}

	void Update() { AdvanceTowardsPosition(); }

	protected virtual void AdvanceTowardsPosition()
	{
		if (mPanel == null) Start();
		float delta = Time.unscaledDeltaTime;
		bool trigger = false;
		Transform t = transform;
		Vector3 before = t.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, delta);
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
			trigger = true;
		}
		t.localPosition = after;
		Vector3 offset = after - before;
		if (mPanel != null)
		{
			Vector2 cr = mPanel.clipOffset;
			cr.x -= offset.x;
			cr.y -= offset.y;
			mPanel.clipOffset = cr;
		}
		if (mDrag != null) mDrag.UpdateScrollbars(false);
		if (trigger && onFinished != null) onFinished();
	}

	/// <summary>Starts (or redirects) the spring on the object toward pos.</summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>Centres the scroll view on one of the children of this object (the nearest one to the middle, or the one asked for).</summary>
public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;
	public OnCenterCallback onCenter;

	UIScrollView mScrollView;
	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start() { Recenter(); }

	void OnEnable()
	{
		if (mScrollView != null)
		{
			mScrollView.centerOnChild = this;
			Recenter();
		}
	}

	void OnDisable() { if (mScrollView != null) mScrollView.centerOnChild = null; }

	bool FindScrollView()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView == null) return false;
			mScrollView.centerOnChild = this;
		}
		return mScrollView.panel != null;
	}

	Vector3 PanelCenter()
	{
		Vector3[] corners = mScrollView.panel.worldCorners;
		return (corners[2] + corners[0]) * 0.5f;
	}

	/// <summary>Centres on the active child nearest to the middle of the view.</summary>
	public void Recenter()
	{
		if (!FindScrollView()) return;
		Vector3 panelCenter = PanelCenter();
		float min = float.MaxValue;
		Transform closest = null;
		Transform trans = transform;
		for (int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!t.gameObject.activeInHierarchy) continue;
			float sqrDist = (t.position - panelCenter).sqrMagnitude;
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
			}
		}
		CenterOn(closest, panelCenter);
	}

	/// <summary>Springs the view so the target is in its middle; null only forgets the centred object.</summary>
	public void CenterOn(Transform target)
	{
		if (FindScrollView()) CenterOn(target, PanelCenter());
	}

	void CenterOn(Transform target, Vector3 panelCenter)
	{
		if (target != null && mScrollView != null && mScrollView.panel != null)
		{
			Transform panelTrans = mScrollView.panel.transform;
			mCenteredObject = target.gameObject;
			Vector3 cp = panelTrans.InverseTransformPoint(target.position);
			Vector3 cc = panelTrans.InverseTransformPoint(panelCenter);
			Vector3 localOffset = cp - cc;
			if (!mScrollView.canMoveHorizontally) localOffset.x = 0f;
			if (!mScrollView.canMoveVertically) localOffset.y = 0f;
			localOffset.z = 0f;
			SpringPanel.Begin(mScrollView.panel.gameObject, panelTrans.localPosition - localOffset, springStrength).onFinished = onFinished;
		}
		else mCenteredObject = null;
		if (onCenter != null) onCenter(mCenteredObject);
	}
}

/// <summary>A camera moved by dragging (the town view): Drag moves it by the delta times scale.</summary>
public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;

	bool mPressed = false;

	/// <summary>Press starts a drag; the release ends it.</summary>
	public void Press(bool isPressed)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		mPressed = isPressed;
	}

	/// <summary>Moves the camera against the drag, so the content follows the finger.</summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled || !mPressed) return;
		Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f), -new Vector3(scale.x, scale.y, 0f));
		transform.localPosition += offset;
	}
}

/// <summary>Base of a drag-and-drop item: the OnDragDropStart/Move/Release steps its subclasses override (no drag starts here).</summary>
public class UIDragDropItem : MonoBehaviour
{
	protected virtual void OnDragDropStart()
	{
	}

	protected virtual void OnDragDropMove(Vector2 delta)
	{
		transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
	}
}

/// <summary>Keeps a row of children under a scroll view and moves those that leave the view to the other end.</summary>
public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public int minIndex = 0;
	public int maxIndex = 0;
	public OnInitializeItem onInitializeItem;

	protected UIPanel mPanel;
	protected UIScrollView mScroll;
	protected bool mHorizontal = false;
	protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
	}

	protected bool CacheScrollView()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
		if (mScroll == null) return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal) mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical) mHorizontal = false;
		else return false;
		return true;
	}

	/// <summary>Orders the children by their place along the movement and lines them up itemSize apart.</summary>
	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	/// <summary>Moves the children that left the view by the row's length to the other end and lets them be filled again.</summary>
	public void WrapContent()
	{
		if (mPanel == null && !CacheScrollView()) return;
		if (mChildren.Count == 0) return;
		float extents = itemSize * mChildren.Count * 0.5f;
		Vector3[] corners = mPanel.worldCorners;
		for (int i = 0; i < 4; ++i) corners[i] = transform.InverseTransformPoint(corners[i]);
		Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
		float ext2 = extents * 2f;
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			float distance = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
			Vector3 pos = t.localPosition;
			bool moved = false;
			if (distance < -extents)
			{
				if (mHorizontal) pos.x += ext2; else pos.y += ext2;
				moved = true;
			}
			else if (distance > extents)
			{
				if (mHorizontal) pos.x -= ext2; else pos.y -= ext2;
				moved = true;
			}
			if (moved)
			{
				int realIndex = mHorizontal ? Mathf.RoundToInt(pos.x / itemSize) : -Mathf.RoundToInt(pos.y / itemSize);
				if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
				{
					t.localPosition = pos;
					UpdateItem(t, i);
				}
			}
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem != null)
		{
			int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : -Mathf.RoundToInt(item.localPosition.y / itemSize);
			onInitializeItem(item.gameObject, index, realIndex);
		}
	}
}
