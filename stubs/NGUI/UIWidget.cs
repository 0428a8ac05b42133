// Stand-in for the NGUI UI library (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture): plain .NET code so the client runs without NGUI. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of widgets and panels: a rectangle with an alpha and four anchors.</summary>
public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public int absolute = 0;

		public AnchorPoint() { }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	/// <summary>The UIRoot above this rectangle, or null.</summary>
	public UIRoot root { get { return NGUITools.FindInParents<UIRoot>(gameObject); } }

	public abstract float alpha { get; set; }

	/// <summary>Corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
	public abstract Vector3[] localCorners { get; }
	public abstract Vector3[] worldCorners { get; }

	public virtual void Invalidate(bool includeChildren) { }

	public virtual void MarkAsChanged() { }

	/// <summary>Per-frame refresh (also called directly by the game).</summary>
	public void Update()
	{
		OnUpdate();
	}

	protected virtual void OnUpdate() { }
}

/// <summary>A rectangle of the UI with a colour, a depth, a size and a pivot.</summary>
public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	public delegate void OnRenderCallback(Material mat);

	/// <summary>Would be called with the material before drawing; nothing is drawn here, so it is only kept.</summary>
	public OnRenderCallback onRender;

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	/// <summary>Part of the rectangle drawn, as (left, bottom, right, top) fractions.</summary>
	public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

	/// <summary>The panel above the widget, found when the widget is enabled.</summary>
	public UIPanel panel;
	/// <summary>The draw call the widget would be batched into; nothing is drawn here, so it stays null.</summary>
	public UIDrawCall drawCall;

	protected virtual void OnEnable()
	{
		if (panel == null) panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel != null && !panel.widgets.Contains(this)) panel.widgets.Add(this);
		MarkAsChanged();
	}

	protected virtual void OnDisable()
	{
		if (panel != null) panel.widgets.Remove(this);
		panel = null;
	}

	public Color color
	{
		get { return mColor; }
		set
		{
			if (mColor != value)
			{
				mColor = value;
				MarkAsChanged();
			}
		}
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			if (mColor.a != value)
			{
				mColor.a = value;
				MarkAsChanged();
			}
		}
	}

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				MarkAsChanged();
			}
		}
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public int width
	{
		get { return mWidth; }
		set { SetDimensions(value, mHeight); }
	}

	public int height
	{
		get { return mHeight; }
		set { SetDimensions(mWidth, value); }
	}

	/// <summary>Setting the pivot keeps the rectangle where it is on screen (the position moves).</summary>
	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value) return;
			Vector3 before = worldCorners[0];
			mPivot = value;
			Vector3 after = worldCorners[0];
			Transform t = transform;
			t.position = t.position + (before - after);
			MarkAsChanged();
		}
	}

	/// <summary>Setting the raw pivot leaves the position as it is (the rectangle moves).</summary>
	public Pivot rawPivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot != value)
			{
				mPivot = value;
				MarkAsChanged();
			}
		}
	}

	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public virtual Material material { get; set; }
	public virtual Texture mainTexture { get { Material m = material; return m != null ? m.mainTexture : null; } set { } }

	/// <summary>Rectangle in local space as (left, bottom, right, top), after the draw region.</summary>
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector4(
				drawRegion.x == 0f ? x0 : Mathf.Lerp(x0, x1, drawRegion.x),
				drawRegion.y == 0f ? y0 : Mathf.Lerp(y0, y1, drawRegion.y),
				drawRegion.z == 1f ? x1 : Mathf.Lerp(x0, x1, drawRegion.z),
				drawRegion.w == 1f ? y1 : Mathf.Lerp(y0, y1, drawRegion.w));
		}
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector2 offset = pivotOffset;
			float x0 = -offset.x * mWidth;
			float y0 = -offset.y * mHeight;
			float x1 = x0 + mWidth;
			float y1 = y0 + mHeight;
			return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			Transform t = transform;
			for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
			return c;
		}
	}

	public virtual void SetDimensions(int w, int h)
	{
		w = Mathf.Max(w, minWidth);
		h = Mathf.Max(h, minHeight);
		if (mWidth != w || mHeight != h)
		{
			mWidth = w;
			mHeight = h;
			MarkAsChanged();
		}
	}

	/// <summary>Places the rectangle: x, y is its bottom-left corner in the parent's space.</summary>
	public void SetRect(float x, float y, float width, float height)
	{
		Vector2 po = pivotOffset;
		float fx = Mathf.Lerp(x, x + width, po.x);
		float fy = Mathf.Lerp(y, y + height, po.y);
		int finalWidth = Mathf.FloorToInt(width + 0.5f);
		int finalHeight = Mathf.FloorToInt(height + 0.5f);
		if (po.x == 0.5f) finalWidth = ((finalWidth >> 1) << 1);
		if (po.y == 0.5f) finalHeight = ((finalHeight >> 1) << 1);
		Transform t = transform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.Floor(fx + 0.5f);
		pos.y = Mathf.Floor(fy + 0.5f);
		if (finalWidth < minWidth) finalWidth = minWidth;
		if (finalHeight < minHeight) finalHeight = minHeight;
		t.localPosition = pos;
		SetDimensions(finalWidth, finalHeight);
	}

	public virtual void MakePixelPerfect()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		t.localPosition = pos;
	}

	public override void MarkAsChanged()
	{
		base.MarkAsChanged();
	}
}

/// <summary>Base of sprites and textures: kind and fill amount.</summary>
public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected float mFillAmount = 1f;

	public virtual Type type { get { return mType; } set { if (mType != value) { mType = value; MarkAsChanged(); } } }

	/// <summary>Part of a filled sprite that shows, 0 to 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mFillAmount != val)
			{
				mFillAmount = val;
				MarkAsChanged();
			}
		}
	}
}

/// <summary>A sprite: one named picture of an atlas.</summary>
public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas != value)
			{
				mAtlas = value;
				MarkAsChanged();
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (mSpriteName != value)
			{
				mSpriteName = value;
				MarkAsChanged();
			}
		}
	}

	/// <summary>The sprite's data in its atlas, or null.</summary>
	public UISpriteData GetAtlasSprite()
	{
		return (mAtlas != null && !string.IsNullOrEmpty(mSpriteName)) ? mAtlas.GetSprite(mSpriteName) : null;
	}

	/// <summary>True when the atlas holds a sprite of this name.</summary>
	public bool isValid { get { return GetAtlasSprite() != null; } }

	public override Material material
	{
		get { return mAtlas != null ? mAtlas.spriteMaterial : null; }
		set { }
	}

	/// <summary>Gives the widget the size of its sprite in the atlas.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		if (mType == Type.Simple || mType == Type.Filled)
		{
			int w = sp.width + sp.paddingLeft + sp.paddingRight;
			int h = sp.height + sp.paddingTop + sp.paddingBottom;
			if (w > 0 && h > 0) SetDimensions(w, h);
		}
	}
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;

	public override Texture mainTexture
	{
		get
		{
			if (mTexture != null) return mTexture;
			return mMat != null ? mMat.mainTexture : null;
		}
		set
		{
			if (mTexture != value)
			{
				mTexture = value;
				MarkAsChanged();
			}
		}
	}

	public override Material material
	{
		get { return mMat; }
		set
		{
			if (mMat != value)
			{
				mMat = value;
				MarkAsChanged();
			}
		}
	}

	/// <summary>Gives the widget the size of its texture.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null && tex.width > 0 && tex.height > 0) SetDimensions(tex.width, tex.height);
	}
}
