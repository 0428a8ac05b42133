/*
 * Draws a polyline under an NGUI widget by keeping one child UITexture per segment between
 * consecutive points in Positions. All children share one static 4x4 texture whose top and bottom
 * rows are transparent, which softens the line edges. UpdateLine first grows or shrinks the child
 * list to match the segment count, then places each child at its segment's midpoint, rotated to
 * the segment angle. UpdateColor and UpdateDepth push colour and depth to every child, and
 * SetTween staggers a scale-in animation across the segments.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Zentenix
{
	[RequireComponent(typeof(UIWidget))]
	public class UILineDrawer : MonoBehaviourExtends
	{
		/// <summary>
		/// Doubles LineWidth to get a segment's height, and doubles PlotRadius to get how much each
		/// segment is shortened.
		/// </summary>
		private const int Magnification = 2;



		public int PlotRadius;



		[SerializeField]
		private Color _lineColor = new Color(  1.0f,  1.0f,  1.0f,  1.0f );	
		
		public Color LineColor
		{
			get { return _lineColor; }
			set 
			{
				_lineColor = value;
				UpdateColor();
			}
		}

		public int              LineWidth       = 1;
		public List<Vector2>    Positions       = new List<Vector2> ();
		
		/// <summary>
		/// Shared by every instance and built lazily by UpdateLine the first time any instance
		/// draws.
		/// </summary>
		private static Texture2D	    aaLineTex;
		private List<UITexture>	        lineTextures = new List<UITexture> ();
		private UIWidget                widget;


		// Use this for initialization
		void Start()
		{
			widget    = GetComponent<UIWidget>();
			
			UpdateLine();
		}

		void OnValidate()
		{
			if (widget == null) return;
			UpdateLine();
			UpdateColor();
		}

		void Initialize()
		{
			aaLineTex = new Texture2D (4, 4, TextureFormat.ARGB32, false);

			for (int x = 0; x < 4; x++)
			{
				aaLineTex.SetPixel (x, 0, new Color ( 1, 1, 1, 0 ));
				aaLineTex.SetPixel (x, 1, Color.white);
				aaLineTex.SetPixel (x, 2, Color.white);
				aaLineTex.SetPixel (x, 3, new Color ( 1, 1, 1, 0 ));
			}
			aaLineTex.Apply ();
		}

		public void SetPosition(List<Vector2> positionList)
		{
			Positions = positionList;
			UpdateLine();
			UpdateColor();
		}
		
		public void UpdateLine ()
		{
			var count = Positions.Count - 1;
			// With fewer than two points this returns before any trimming, so segments from an
			// earlier call stay as they were.
			if (count <= 0) return;
			
			if (aaLineTex == null)
			{
				Initialize ();
			}
			if (widget == null)
			{
				widget    = GetComponent<UIWidget>();
			}

			// Positive means segments must be added and negative means segments must be removed,
			// always from the end of the list.
			int changeCount = count - lineTextures.Count;
			if (0 < changeCount)
			{
				for (int i = 0; i < changeCount; i++)
				{
					var texture = NGUITools.AddChild<UITexture>(gameObject);
					texture.height = LineWidth * Magnification;
					texture.depth = widget.depth;
					texture.mainTexture = aaLineTex;
					texture.gameObject.name = "Line" + (lineTextures.Count + 1);
					lineTextures.Add (texture);
				}
			}
			else if (changeCount < 0 )
			{
				for (int i = changeCount; i < 0; i++)
				{
					Destroy (lineTextures[lineTextures.Count - 1]);
					lineTextures.RemoveAt (lineTextures.Count - 1);
				}
			}

			// 線の長さを更新
			for (int i = 0; i < lineTextures.Count; i++)
			{
				var xdiff = Positions[i + 1].x - Positions[i].x;
				var ydiff = Positions[i + 1].y - Positions[i].y;
				var length = Mathf.Sqrt (xdiff * xdiff + ydiff * ydiff);
				var rad = Mathf.Atan2 (ydiff, xdiff);
				var line = lineTextures[i];
				// Example: for points (0,0) and (30,40), length is 50 and the angle is about 53.13
				// degrees. With PlotRadius 5 the width is 50 - 10 = 40, and the segment is centred
				// at (15,20).
				line.width = Mathf.FloorToInt (length) - (PlotRadius*Magnification);
				line.height = LineWidth * Magnification;
				line.depth = widget.depth;
				line.transform.localPosition = new Vector3 ((Positions[i].x + Positions[i + 1].x) / 2f, (Positions[i].y + Positions[i + 1].y) / 2f, 0);
				line.transform.rotation = Quaternion.Euler (0, 0, rad * Mathf.Rad2Deg);
			}
		}

		void UpdateColor()
		{
			foreach (var texture in lineTextures)
			{
				texture.color = _lineColor;
			}
		}

		public void UpdateDepth()
		{
			if (widget == null)
			{
				widget = GetComponent<UIWidget>();
			}
			foreach (var texture in lineTextures)
			{
				texture.depth = widget.depth;
			}
		}

		public void SetTween()
		{
			int count = 0;
			foreach (var texture in lineTextures)
			{
				var tweenScale = texture.GetComponent<TweenScale>();

				if( tweenScale == null)
				{
					tweenScale = texture.gameObject.AddComponent<TweenScale>();
				}

				if(tweenScale == null )
				{
					return;	
				}

				// Scales each segment along x from 0 to full length.
				tweenScale.from = new Vector3( 0 , 1, 1 );
				tweenScale.to = new Vector3( 1, 1, 1 );
				tweenScale.duration = 0.2f;
				// Segment 0 starts after 1.1 seconds, segment 1 after 1.3 and segment 2 after 1.5.
				// Each runs for 0.2 seconds, so the segments appear one after another.
				tweenScale.delay = 1.1f + 0.2f * count;
				tweenScale.tweenGroup = 1;//get から Fade判定 してるので
				tweenScale.ResetToBeginning();

				++count;
			}
		}
	}
}
