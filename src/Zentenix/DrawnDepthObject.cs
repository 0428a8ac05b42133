using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// ジムの基礎パラメータコンポーネントクラス
	/// </summary>
	public class DrawnDepthObject : DrawnObject
	{
        /// <summary>
        /// The depth.
        /// depth値
        /// デフォルトは0
        /// </summary>
        public int depth;

        /// <summary>
        /// The index of the b.
        /// </summary>
        public int bIndex;

        /// <summary>
        /// The visited.
        /// CollectObjectsの調査フラグ
        /// trueなら調査済み
        /// </summary>
        public bool visited;

        /// <summary>
        /// The with input.
        /// ボトムアップ到達かどうか
        /// ボトムアップなら到達するとtrueになる
        /// </summary>
        public bool withInput;

        /// <summary>
        /// The under list.
        /// 下に存在しているオブジェクトのキャッシュ
        /// </summary>
        public HashSet<DrawnDepthObject> underList;

        /// <summary>
        /// The over list.
        /// 上に存在しているオブジェクトのキャッシュ
        /// </summary>
        public HashSet<DrawnDepthObject> overList;

        /// <summary>
        /// Awake this instance.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            // Depth starts at 0, so ChangeDepth measures its shift from 0 on first use.
            this.depth = 0;
            this.bIndex = 0;
            this.visited = false;
            this.withInput = false;
            this.underList = new HashSet<DrawnDepthObject>();
            this.overList = new HashSet<DrawnDepthObject>();
        }

        /// <summary>
        /// Reset.
        /// </summary>
        public void Reset()
        {
            // Clears the traversal state and neighbour caches but keeps depth and bIndex.
            this.visited = false;
            this.withInput = false;
            this.overList.Clear();
            this.underList.Clear();
        }

        /// <summary>
        /// Changes the depth.
        /// </summary>
        /// <param name="depth">Depth.</param>
		public void ChangeDepth(int depth)
        {
            // Moves by the difference, e.g. depth 2 to 5 shifts the object by 3, so the depth
            // field must match the current draw depth.
            var moveDepth = depth - this.depth;
            this.gameObject.AdjustDepth(moveDepth);
            this.depth = depth;
        }
    }
}
