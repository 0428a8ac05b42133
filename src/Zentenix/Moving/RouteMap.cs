/*
 * Answers road questions about a building grid: whether a cell holds a road piece, whether the
 * neighbour in a given direction does, whether a piece counts as a wide road, and which road cells
 * are joined to a start cell. Every query reads the grid given to the constructor, and a cell is
 * road when its drawn object is non-null with type 1. The fills walk up, right, down and left
 * recursively, and use the caller's list both as output and as the visited set, so pieces already
 * in the list stop the walk.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zentenix.Moving
{
	using Data = Zentenix.Moving;
	public class RouteMap
	{
		/// <summary>
		/// Grid read by every query; the constructor keeps this reference rather than a copy.
		/// </summary>
		private BuildingGridMap gridMap;


		public RouteMap(BuildingGridMap map)
		{
			this.gridMap = map;
		}

		/// <summary>
		/// Only cells whose drawn object has type 1 count as road; empty cells are not passable.
		/// </summary>
		public bool isPassable(int x, int y)
		{
			DrawnObject drawn = this.gridMap [x, y];
			if (drawn != null && drawn.type == 1) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Uses the same road test as isPassable but returns the piece; gives null for non-road
		/// cells, and also when a type-1 object is not a DrawnPath.
		/// </summary>
		public DrawnPath GetPassable(int x, int y)
		{
			DrawnObject drawn = this.gridMap [x, y];
			if (drawn != null && drawn.type == 1) {
				return drawn as DrawnPath;
			}
			return null;
		}

		/// <summary>
		/// (x,y)からつながっている道をリストにすべて追加します
		/// </summary>
		public void GetLinkPath (List<DrawnPath> list, int x, int y)
		{
			// A non-road cell ends this branch, so the fill stays inside one connected road.
			DrawnPath path = this.GetPassable (x, y);
			if (path == null) {
				return;
			}

			// The list is the visited set; without this check two adjacent road cells would
			// recurse into each other forever. Contains scans the list, so filling n cells costs
			// about n squared comparisons.
			if (list.Contains (path)) {
				// すでにリストにpathが含まれているなら
				return;
			}

			list.Add (path); // リストに追加

			// 上に道がつながっているか調べる
			this.GetLinkPath (list, x, y - 1);

			// 右に道がつながっているか調べる
			this.GetLinkPath (list, x + 1, y);

			// 下に道がつながっているか調べる
			this.GetLinkPath (list, x, y + 1);

			// 左に道がつながっているか調べる
			this.GetLinkPath (list, x - 1, y);
		}

        /// <summary>
        /// 上限付きのため最後はリストの要素が多い場合があります
        /// </summary>
        public bool GetLinkPathLimit(List<DrawnPath> list, int x, int y, int limit)
        {
            // True means the limit was reached, and each caller returns true at once, so the
            // remaining directions are skipped all the way up.
            DrawnPath path = this.GetPassable(x, y);
            if (path == null)
            {
                return false;
            }

            if (list.Contains(path))
            {
                // すでにリストにpathが含まれているなら
                return false;
            }

            // リストに追加
            list.Add(path); 

            // 上限超えたかチェック
            if (limit <= list.Count)
            {
                // Example: with limit 3 on a road of five cells, the third Add makes Count 3, and
                // 3 <= 3 stops the fill with three pieces. Items already in the list count toward
                // the limit, and a limit of 1 or less stops after the first piece.
                return true;
            }

            // 上に道がつながっているか調べる
            if (this.GetLinkPathLimit(list, x, y - 1, limit))
            {
                return true;
            }

            // 右に道がつながっているか調べる
            if(this.GetLinkPathLimit(list, x + 1, y, limit))
            {
                return true;
            }

            // 下に道がつながっているか調べる
            if(this.GetLinkPathLimit(list, x, y + 1, limit))
            {
                return true;
            }

            // 左に道がつながっているか調べる
            if(this.GetLinkPathLimit(list, x - 1, y, limit))
            {
                return true;
            }

            // All four neighbours were tried without reaching the limit; the pieces added so far
            // stay in the list.
            return false;
        }

        /// <summary>
        /// Up is y - 1 and Down is y + 1, matching the neighbour order used by GetLinkPath.
        /// </summary>
        public bool isPassableNext (int x, int y, Direction direction)
		{
			// Any Direction value other than these four falls through to false.
			switch (direction) {
			case Data.Direction.Up:
				return this.isPassable (x, y - 1);
				
			case Data.Direction.Right:
				return this.isPassable (x + 1, y);
				
			case Data.Direction.Down:
				return this.isPassable (x, y + 1);
				
			case Data.Direction.Left:
				return this.isPassable (x - 1, y);
			}
			return false;
		}

		/// <summary>
		/// Straight wide pieces only; these four patterns are also part of the is4Lane set.
		/// </summary>
		public bool is4LaneStraight (int x, int y)
		{
			// Only the MultiLine pattern is checked, not the tile's own PathPattern; a cell that
			// holds no DrawnPath gives false.
			DrawnPath path = this.gridMap [x, y] as DrawnPath;
			if (path != null) {
				switch (path.MultiLine.Pattern) {
				case PathPattern.StraightVertical:
				case PathPattern.StraightHorizontal:
				case PathPattern.Set2x1Vertical:
				case PathPattern.Set1x2Horizontal:
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Judged by the MultiLine pattern first; the four plain L corners on the tile's own
		/// PathPattern also count as wide.
		/// </summary>
		public bool is4Lane (int x, int y)
		{
			DrawnPath path = this.gridMap [x, y] as DrawnPath;
			if (path != null) {
				switch (path.MultiLine.Pattern) {
				// 十字
				case PathPattern.Cross2x1:
				case PathPattern.Cross1x2:

				// T字
				case PathPattern.T1x2Up:
				case PathPattern.T1x2Down:
				case PathPattern.T2x1Left:
				case PathPattern.T2x1Right:

				// S字
				case PathPattern.I1x2WalkDown:
				case PathPattern.I1x2WalkUp:
				case PathPattern.I2x1WalkRight:
				case PathPattern.I2x1WalkLeft:

				case PathPattern.Cross2x2:

				case PathPattern.L2x2UpLeft:
				case PathPattern.L2x2UpRight:
				case PathPattern.L2x2DownLeft:
				case PathPattern.L2x2DownRight:

				case PathPattern.T2x2Up:
				case PathPattern.T2x2Down:
				case PathPattern.T2x2Left:
				case PathPattern.T2x2Right:
				case PathPattern.Set2x1Vertical:
				case PathPattern.Set1x2Horizontal:

				case PathPattern.StraightVertical:
				case PathPattern.StraightHorizontal:
					return true;
				}

				// Reached only when the MultiLine pattern matched none of the cases above.
				if (path.PathPattern == PathPattern.LUpLeft || path.PathPattern == PathPattern.LUpRight || path.PathPattern == PathPattern.LDownLeft || path.PathPattern == PathPattern.LDownRight) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the same neighbour offsets as isPassableNext, applied to the wide-road test; any
		/// other Direction gives false.
		/// </summary>
		public bool is4LaneNext (int x, int y, Direction direction)
		{
			switch (direction) {
			case Data.Direction.Up:
				return this.is4Lane (x, y - 1);
				
			case Data.Direction.Right:
				return this.is4Lane (x + 1, y);
				
			case Data.Direction.Down:
				return this.is4Lane (x, y + 1);
				
			case Data.Direction.Left:
				return this.is4Lane (x - 1, y);
			}
			return false;
		}
	}
}
