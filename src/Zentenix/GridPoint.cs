/*
 * Serializable integer grid coordinate. GetGridListToEnd lists every cell of the axis-aligned
 * rectangle spanned by this point and end, row by row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Zentenix
{
	[Serializable]
	public class GridPoint
	{
		public int x;
		public int y;

		public GridPoint (int x = 0, int y = 0)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Returns (|dx|+1)*(|dy|+1) cells, row by row from y toward end.y and left to right from x
		/// toward end.x. Example: (0,0) to (1,-1) gives (0,0),(1,0),(0,-1),(1,-1). Equal points
		/// give one cell.
		/// </summary>
		public List<GridPoint> GetGridListToEnd (GridPoint end)
		{
			List<GridPoint> retPoint = new List<GridPoint> ();

			var deltaWidth = end.x - x;	
			var deltaHeight = end.y - y;
			var stepX = 0;
			var stepY = 0;
			if (deltaWidth != 0) {
				// The step is the sign of the delta: -1 or +1, or 0 when the delta is zero.
				stepX = deltaWidth / Math.Abs (deltaWidth);
			}
			if (deltaHeight != 0) {
				stepY = deltaHeight / Math.Abs (deltaHeight);
			}
			var tmpGridPointY = y;
			var tmpGridPointX = x;
			for (int r = 0; r < Math.Abs (deltaHeight) + 1; r++) {
				for (int c = 0; c < Math.Abs (deltaWidth) + 1; c++) {
					// 経路リストに進んだマスを追加 //
					retPoint.Add (new GridPoint (tmpGridPointX, tmpGridPointY));
					// 現在のマスを横一方向に進んだマスに進める //
					tmpGridPointX += stepX;
				}
				// 行の先頭のマスに戻す //
				tmpGridPointX = x;
				// 現在のマスを次の行のマスに進める //
				tmpGridPointY += stepY;
			}

			return retPoint;
		}

		public override string ToString ()
		{
			return "GridPoint(" + x + "," + y + ")";
		}
	}
}
