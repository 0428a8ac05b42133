// Stand-in for the NGUI UI library (UILabel, NGUIText, UIFont, BMFont, BMGlyph): plain .NET code so the client runs without NGUI. Text is kept and measured approximately; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>A text widget: holds its text, colour and font settings; sizes are estimated from the text.</summary>
public class UILabel : UIWidget
{
	public enum Effect { None, Outline }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;

	public bool supportEncoding = true;

	/// <summary>The text as set. Setting it resizes the label when its overflow says so.</summary>
	public string text
	{
		get { return mText; }
		set
		{
			string v = value ?? "";
			if (mText == v) return;
			mText = v;
			MarkAsChanged();
			ProcessText();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			value = Mathf.Clamp(value, 0, 256);
			if (mFontSize != value)
			{
				mFontSize = value;
				MarkAsChanged();
				ProcessText();
			}
		}
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set
		{
			if (mOverflow != value)
			{
				mOverflow = value;
				MarkAsChanged();
				ProcessText();
			}
		}
	}

	public Effect effectStyle { get { return mEffectStyle; } set { if (mEffectStyle != value) { mEffectStyle = value; MarkAsChanged(); } } }

	/// <summary>Most lines shown; 0 means no limit.</summary>
	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set
		{
			if (mMaxLineCount != value)
			{
				mMaxLineCount = Mathf.Max(value, 0);
				MarkAsChanged();
				ProcessText();
			}
		}
	}

	public int spacingX { get { return mSpacingX; } set { if (mSpacingX != value) { mSpacingX = value; MarkAsChanged(); ProcessText(); } } }

	/// <summary>Size the text takes, estimated from its characters and the font size, wrapped at the label's width.</summary>
	public Vector2 printedSize
	{
		get
		{
			UpdateNGUIText();
			bool wrap = mOverflow != Overflow.ResizeFreely;
			return NGUIText.CalculatePrintedSize(wrap ? WrappedText() : mText);
		}
	}

	string WrappedText()
	{
		string s;
		NGUIText.WrapText(mText, out s, false);
		return s;
	}

	/// <summary>Loads this label's settings into NGUIText, for its measuring and wrapping functions.</summary>
	public void UpdateNGUIText()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.rectWidth = mOverflow == Overflow.ResizeFreely ? 1000000 : mWidth;
		NGUIText.rectHeight = (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ? 1000000 : mHeight;
		NGUIText.maxLines = mMaxLineCount;
		NGUIText.spacingX = mSpacingX;
		NGUIText.spacingY = mSpacingY;
		NGUIText.encoding = supportEncoding;
	}

	void ProcessText()
	{
		if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
		UpdateNGUIText();
		Vector2 size = NGUIText.CalculatePrintedSize(mOverflow == Overflow.ResizeFreely ? mText : WrappedText());
		int w = mOverflow == Overflow.ResizeFreely ? Mathf.Max(Mathf.CeilToInt(size.x), minWidth) : mWidth;
		int h = Mathf.Max(Mathf.CeilToInt(size.y), minHeight);
		if (w != mWidth || h != mHeight) SetDimensions(w, h);
	}

	/// <summary>Links ([url=...]) are not laid out here, so no position finds one.</summary>
	public string GetUrlAtPosition(Vector3 worldPos) { return null; }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ProcessText();
	}
}

/// <summary>Text measuring and wrapping with the settings a label loads (UILabel.UpdateNGUIText).</summary>
public static class NGUIText
{
	public static int fontSize = 16;
	public static float fontScale = 1f;
	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;
	public static int maxLines = 0;
	public static float spacingX = 0f;
	public static float spacingY = 0f;
	public static bool encoding = true;

	static readonly Regex sSymbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuBISU]|/?sub|/?sup|/?c|/?url(?:=[^\]]*)?)\]");

	/// <summary>Text without its colour and style codes ([ff0000], [-], [b], [url=...]...).</summary>
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		return sSymbols.Replace(text, "");
	}

	/// <summary>Estimated width of one character: full size for wide (CJK) characters, half for narrow ones.</summary>
	public static float GetGlyphWidth(char ch)
	{
		float size = fontSize * fontScale;
		if (ch == '\n') return 0f;
		bool wide = ch >= 0x1100 && !(ch >= 0xFF61 && ch <= 0xFFDC);
		return (wide ? size : Mathf.Round(size * 0.5f)) + spacingX;
	}

	static float LineHeight { get { return fontSize * fontScale + spacingY; } }

	/// <summary>Width of the widest line and height of all lines.</summary>
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		if (encoding) text = StripSymbols(text);
		string[] lines = text.Split('\n');
		float maxWidth = 0f;
		foreach (string line in lines)
		{
			float w = 0f;
			foreach (char ch in line) w += GetGlyphWidth(ch);
			if (line.Length > 0) w -= spacingX;
			if (w > maxWidth) maxWidth = w;
		}
		return new Vector2(maxWidth, lines.Length * LineHeight - spacingY);
	}

	/// <summary>
	/// Breaks the text into lines no wider than rectWidth, keeping at most maxLines lines (0: no
	/// limit) that fit rectHeight. Returns true when all of the text fits.
	/// </summary>
	public static bool WrapText(string text, out string finalText, bool keepCharCount = false)
	{
		if (string.IsNullOrEmpty(text))
		{
			finalText = "";
			return true;
		}
		int lineLimit = maxLines > 0 ? maxLines : int.MaxValue;
		if (rectHeight < 1000000 && LineHeight > 0f)
			lineLimit = Mathf.Min(lineLimit, Mathf.Max(1, Mathf.FloorToInt((rectHeight + spacingY) / LineHeight)));
		StringBuilder sb = new StringBuilder();
		int lineCount = 1;
		float x = 0f;
		bool fits = true;
		int i = 0;
		while (i < text.Length)
		{
			char ch = text[i];
			if (encoding && ch == '[')
			{
				Match m = sSymbols.Match(text, i);
				if (m.Success && m.Index == i)
				{
					sb.Append(m.Value);
					i += m.Length;
					continue;
				}
			}
			if (ch == '\n')
			{
				if (lineCount >= lineLimit) { fits = false; break; }
				sb.Append('\n');
				++lineCount;
				x = 0f;
				++i;
				continue;
			}
			float w = GetGlyphWidth(ch);
			if (x > 0f && x + w - spacingX > rectWidth)
			{
				if (lineCount >= lineLimit) { fits = false; break; }
				if (ch == ' ' && !keepCharCount)
				{
					sb.Append('\n');
					++lineCount;
					x = 0f;
					++i;
					continue;
				}
				sb.Append('\n');
				++lineCount;
				x = 0f;
			}
			sb.Append(ch);
			x += w;
			++i;
		}
		finalText = sb.ToString();
		return fits;
	}
}

/// <summary>A bitmap font: its glyph table and texture.</summary>
public class UIFont : MonoBehaviour
{
	[SerializeField] Material mMat;
	[SerializeField] BMFont mFont = new BMFont();

	public BMFont bmFont { get { return mFont; } set { mFont = value; } }
	public Material material { get { return mMat; } set { mMat = value; } }
	public Texture2D texture { get { Material m = material; return m != null ? m.mainTexture as Texture2D : null; } }
}

/// <summary>Glyph table of a bitmap font.</summary>
[Serializable]
public class BMFont
{
	[SerializeField] List<BMGlyph> mSaved = new List<BMGlyph>();
	Dictionary<int, BMGlyph> mDict = new Dictionary<int, BMGlyph>();

	/// <summary>The glyph of a character; with createIfMissing a new empty glyph is added.</summary>
	public BMGlyph GetGlyph(int index, bool createIfMissing)
	{
		BMGlyph glyph;
		if (mDict.Count != mSaved.Count)
		{
			mDict.Clear();
			foreach (BMGlyph g in mSaved) mDict[g.index] = g;
		}
		if (mDict.TryGetValue(index, out glyph)) return glyph;
		if (!createIfMissing) return null;
		glyph = new BMGlyph();
		glyph.index = index;
		mSaved.Add(glyph);
		mDict[index] = glyph;
		return glyph;
	}
}

/// <summary>One character of a bitmap font: where it is in the texture and how it is placed.</summary>
[Serializable]
public class BMGlyph
{
	public int index;
	public int x;
	public int y;
	public int width;
	public int height;
	public int offsetX;
	public int advance;
}
