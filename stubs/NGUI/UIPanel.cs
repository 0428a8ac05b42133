// Stand-in for the NGUI UI library (UIPanel, UIRoot, UIAtlas, UISpriteData, UIDrawCall): plain .NET code so the client runs without NGUI. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A group of widgets with a depth, an alpha and an optional clip rectangle (the view of a scroll view).</summary>
public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	/// <summary>Every enabled panel.</summary>
	public static List<UIPanel> list = new List<UIPanel>();

	public OnClippingMoved onClipMove;

	/// <summary>The enabled widgets under this panel.</summary>
	public List<UIWidget> widgets = new List<UIWidget>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	/// <summary>First render queue of the panel's batches.</summary>
	public int startingRenderQueue = 3000;

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	public override float alpha
	{
		get { return mAlpha; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mAlpha != val)
			{
				mAlpha = val;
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
				list.Sort(CompareFunc);
			}
		}
	}

	public static int CompareFunc(UIPanel a, UIPanel b)
	{
		if (a == b) return 0;
		if (a == null) return 1;
		if (b == null) return -1;
		return a.mDepth.CompareTo(b.mDepth);
	}

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; MarkAsChanged(); } }
	public bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask; } }
	public Vector2 clipSoftness { get { return mClipSoftness; } set { mClipSoftness = value; } }

	/// <summary>Offset of the clip rectangle (moved by scrolling).</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset != value)
			{
				mClipOffset = value;
				if (onClipMove != null) onClipMove(this);
			}
		}
	}

	/// <summary>Clip rectangle as (centre x, centre y, width, height) before the offset.</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set
		{
			if (mClipRange != value)
			{
				mClipRange = value;
				if (onClipMove != null) onClipMove(this);
			}
		}
	}

	/// <summary>Clip rectangle with the offset added, as (centre x, centre y, width, height).</summary>
	public Vector4 finalClipRegion
	{
		get
		{
			Vector2 size = GetViewSize();
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, size.x, size.y);
		}
	}

	/// <summary>Size of the visible area: the clip rectangle, or the screen when nothing is clipped.</summary>
	public Vector2 GetViewSize()
	{
		if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		return NGUITools.screenSize;
	}

	public float width { get { return GetViewSize().x; } }
	public float height { get { return GetViewSize().y; } }

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 r = finalClipRegion;
			float x0 = r.x - 0.5f * r.z;
			float y0 = r.y - 0.5f * r.w;
			float x1 = x0 + r.z;
			float y1 = y0 + r.w;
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

	/// <summary>Offset that brings the bounds inside the clip rectangle (zero when they are inside).</summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		float offsetX = cr.z * 0.5f;
		float offsetY = cr.w * 0.5f;
		Vector2 minRect = new Vector2(min.x, min.y);
		Vector2 maxRect = new Vector2(max.x, max.y);
		Vector2 minArea = new Vector2(cr.x - offsetX, cr.y - offsetY);
		Vector2 maxArea = new Vector2(cr.x + offsetX, cr.y + offsetY);
		if (hasClipping)
		{
			minArea.x += mClipSoftness.x;
			minArea.y += mClipSoftness.y;
			maxArea.x -= mClipSoftness.x;
			maxArea.y -= mClipSoftness.y;
		}
		return NGUIMath.ConstrainRect(minRect, maxRect, minArea, maxArea);
	}

	public void Refresh() { Invalidate(true); }

	public override void Invalidate(bool includeChildren)
	{
		base.Invalidate(includeChildren);
		if (includeChildren)
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) w.MarkAsChanged();
	}
}

/// <summary>The top of a UI tree (the game finds it with GetComponent / FindInParents). No screen scaling is done here.</summary>
public class UIRoot : MonoBehaviour { }

/// <summary>Where one sprite sits in its atlas.</summary>
[Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int width = 0;
	public int height = 0;
	public int paddingLeft = 0;
	public int paddingRight = 0;
	public int paddingTop = 0;
	public int paddingBottom = 0;

}

/// <summary>A texture holding many sprites, with their names and places; may hand on to a replacement atlas.</summary>
public class UIAtlas : MonoBehaviour
{
	[SerializeField] Material material;
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
	[SerializeField] UIAtlas mReplacement;

	public Material spriteMaterial
	{
		get { return mReplacement != null ? mReplacement.spriteMaterial : material; }
		set
		{
			if (mReplacement != null) mReplacement.spriteMaterial = value;
			else material = value;
		}
	}

	public List<UISpriteData> spriteList
	{
		get { return mReplacement != null ? mReplacement.spriteList : mSprites; }
		set
		{
			if (mReplacement != null) mReplacement.spriteList = value;
			else mSprites = value;
		}
	}

	/// <summary>The atlas this one hands on to (null: none). An atlas cannot replace itself.</summary>
	public UIAtlas replacement
	{
		get { return mReplacement; }
		set
		{
			UIAtlas rep = value;
			if (rep == this) rep = null;
			mReplacement = rep;
		}
	}

	public UISpriteData GetSprite(string name)
	{
		if (mReplacement != null) return mReplacement.GetSprite(name);
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0; i < mSprites.Count; ++i)
		{
			UISpriteData s = mSprites[i];
			if (s != null && s.name == name) return s;
		}
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		BetterList<string> list = new BetterList<string>();
		foreach (UISpriteData s in spriteList)
			if (s != null && !string.IsNullOrEmpty(s.name)) list.Add(s.name);
		return list;
	}
}

/// <summary>NGUI's batched draw calls. Nothing is drawn here, so there is nothing to release.</summary>
public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }

	/// <summary>Render queue the batch would be drawn in.</summary>
	public int renderQueue { get; set; }

	public static void ReleaseInactive() { }
}
