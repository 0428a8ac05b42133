using System;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// マップ上に配置されるオブジェクトクラス
	/// </summary>
	public class DrawnObject : MonoBehaviourExtends
	{
		/// <summary>
		/// 位置
		/// </summary>
		public GridPoint position;

		/// <summary>
		/// 幅
		/// </summary>
		public Int32 width;

		/// <summary>
		/// 高さ
		/// </summary>
		public Int32 height;

		/// <summary>
		/// タイプ
		/// </summary>
		public Int32 type;

		/// <summary>
		/// パターン.
		/// </summary>
		public int pattern;

		#region gridmapで使うためのxとy
		public int x {
			get {
				return this.position.x;
			}
			set {
				this.position.x = value;
			}
		}

		public int y {
			get {
				return this.position.y;
			}

			set {
				this.position.y = value;
			}
		}
		#endregion

		/// <summary>
		/// UnityEngineがロードされるときにやること
		/// 内容を初期化しておく
		/// </summary>
		public override void Awake()
		{
			// Resets position to 0,0 and size to 1 by 1 so unplaced objects occupy a single cell.
			base.Awake();

			this.position = new GridPoint (0, 0);
			this.width = 1;
			this.height = 1;
			this.type = 0;
			this.pattern = 0;
		}

        /// <summary>
        /// Update this instance.
        /// 毎フレーム実行
        /// </summary>
        public virtual void Update()
		{
		}

		/// <summary>
		/// Sets the position from draw grid.
		/// </summary>
		/// <param name="position">Position.</param>
		public void SetPositionFromDrawGrid(GridPoint position)
		{
			// Treats the given point as the far corner, e.g. a 2 by 3 object at 5,5 is placed at
			// 4,3.
			this.position = new GridPoint (position.x - (width - 1), position.y - (height - 1));
		}

		/// <summary>
		/// Gets the draw grid from position.
		/// </summary>
		/// <returns>The draw grid from position.</returns>
		/// <param name="position">Position.</param>
		public GridPoint GetDrawGridFromPosition(GridPoint position)
		{
			// Inverse of SetPositionFromDrawGrid, e.g. a 2 by 3 object at 4,3 gives 5,5.
			return new GridPoint(position.x + (width - 1), position.y + (height - 1));
		}

		/// <summary>
		/// Pastes the parameter.
		/// パラメーターを複製します
		/// </summary>
		/// <param name="baseParam">Base parameter.</param>
        public void PastParam(DrawnObject baseParam)
        {
            this.position.x = baseParam.position.x;
            this.position.y = baseParam.position.y;
            this.width = baseParam.width;
            this.height = baseParam.height;
        }
	}
}
