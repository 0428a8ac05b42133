/*
 * Stores values in a grid addressed by signed x and y centered on zero, kept as a list of rows
 * shifted by half the size. Reads outside the stored area return default(T). Writes outside it
 * first widen the grid equally on both sides of the affected axis. Clear resets every cell to
 * default(T) but keeps the grown size.
 */
namespace Zentenix {
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// データを二次元で管理する
	/// SpreadSheetを参考に半分を負にし別スレに処理させる形にしたかったので作成
	/// </summary>
	[System.Serializable]
	public class SpreadGrid<T> {
		/// <summary> 初期化時のサイズ </summary>
		const int DefaultSize = 201;

		/// <summary>
		/// The outer list is indexed by y and the inner lists by x, after the offsets are added.
		/// </summary>
		protected List<List<T>> gridList;

		/// <summary> XのSIZE </summary>
		public int SizeX { get; protected set; }
		/// <summary> YのSIZE </summary>
		public int SizeY { get; protected set; }

		/// <summary> 負のXのSIZE(-100～100なら100) </summary>
		public int SimplexSizeX { get { return (this.SizeX - 1) / 2; } }
		/// <summary> 負のYのSIZE(-100～100なら100) </summary>
		public int SimplexSizeY { get { return (this.SizeY - 1) / 2; } }

		public SpreadGrid() {

			this.SizeX = DefaultSize;
			this.SizeY = DefaultSize;

			this.gridList = new List<List<T>>(this.SizeY);
			for (int sizeY = 0; sizeY < this.SizeY; sizeY++) {
				List<T> _list = new List<T>(this.SizeX);
				for (int sizeX = 0; sizeX < this.SizeX; sizeX++) {
					_list.Add(default(T));
				}
				this.gridList.Add(_list);
			}
		}

		public T this[int x, int y] {
			get {

				// With the default 201 cells, SimplexSizeX is 100, so x = -100 maps to index 0 and
				// x = 100 to index 200.
				int _x = x + this.SimplexSizeX;
				int _y = y + this.SimplexSizeY;

				if (_x < 0 || this.SizeX <= _x || _y < 0 || this.SizeY <= _y) {
					return default(T);
				} else {
					return this.gridList[_y][_x];
				}
			}

			set {

				//　格納可能領域にない場合は領域を広げる
				if (System.Math.Abs(x) > this.SimplexSizeX) {
					this.SpreadX(System.Math.Abs(x));
				}

				// Runs after the X spread, so rows added here take the already widened SizeX.
				if (System.Math.Abs(y) > this.SimplexSizeY) {
					this.SpreadY(System.Math.Abs(y));
				}

				// Offsets are read again here because a spread changes them.
				int _x = x + this.SimplexSizeX;
				int _y = y + this.SimplexSizeY;
				
				this.gridList[_y][_x] = value;
			}
		}

		/// <summary>
		/// データクリア
		/// </summary>
		public void Clear() {
			// 範囲全てにデフォルト値を代入
			foreach( List<T> _list in this.gridList ) {
				int _count = _list.Count;
				for (int i = 0; i< _count; i++) {
					_list[i] = default(T);
				}
			}
		}

		/// <summary>
		/// フレームを広げる
		/// </summary>
		protected void SpreadX(int size) {

			// マップ範囲から外れた場合は範囲を広げる
			if (size <= this.SimplexSizeX) {
				return;
			}

			// Setting x = 150 on a 201-wide grid gives space 50, which adds 50 cells on each side
			// for a width of 301 and an offset of 150.
			int space = (size - this.SimplexSizeX);

			// 無効なデータ
			List<T> _addList = new List<T>(new T[space]);

			// X方向に下駄を履かせる
			foreach (List<T> _list in this.gridList) {

				// 左に
				_list.InsertRange(0, _addList);
				// 右に
				_list.AddRange(_addList);
			}

			//　変更を行ったためサイズを更新
			this.SizeX = this.gridList[0].Count;
		}

		protected void SpreadY(int size) {
			
			// マップ範囲から外れた場合は範囲を広げる
			if (size <= SimplexSizeY) {
				return;
			}

			int _space = (size - this.SimplexSizeY);

			// 上に
			for (int i = 0; i < _space; i++) {
				List<T> _addList = new List<T>(new T[this.SizeX]);
				this.gridList.Insert(0, _addList);
			}

			// 下に
			for (int i = 0; i < _space; i++) {
				List<T> _addList = new List<T>(new T[this.SizeX]);
				this.gridList.Add(_addList);
			}

			//　変更を行ったためサイズを更新
			this.SizeY = this.gridList.Count;
		}
	}
}
