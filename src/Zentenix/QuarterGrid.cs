/*
 * Converts isometric grid coordinates to world positions for 64 by 42 diamond tiles.
 */
using UnityEngine;

namespace Zentenix {
    /// <summary>
    /// Quarter grid.
    /// </summary>
    public class QuarterGrid {

        public const float GridWidth = 64f;
        public const float GridHeight = 42f;

        public QuarterGrid () {
        }

		/// <summary>
		/// タイルのグリッド座標を指定し、タイルの上のワールド座標を取得します。
		/// </summary>
		public static Vector3 GridToWorldPoint3(float x, float y) {
			// Each step in x moves half a tile right and down: (1,0) gives (32,-21,0), and (1,1)
			// gives (0,-42,0).
			return new Vector3((GridWidth / 2f) * (x - y), (-GridHeight / 2f) * (x + y), 0f);
		}

		public static Vector3 GridToWorldPoint3(Vector2 point) {
			return new Vector3((GridWidth / 2f) * (point.x - point.y), (-GridHeight / 2f) * (point.x + point.y), 0f);
		}
    }
}
