using System;
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix {
	#region path
	/// <summary>
	/// パスデータクラス
	/// </summary>
	public class DrawnPath : DrawnObject 
	{
		/// <summary>
		/// パスパータンクラス.
		/// </summary>
		[Serializable]
		public class MultiLineInfo
		{
			/// <summary>
			/// パス種別
			/// </summary>
			public PathPattern Pattern = PathPattern.None;

			/// <summary>
			/// 複線チェック要求フラグ
			/// trueの場合は複線チェックを行う
			/// </summary>
			public bool NoCheckMulti = false;

			/// <summary>
			/// 複線経路チェック要求フラグ
			/// trueの場合は複線経路チェックを行う
			/// </summary>
			public bool NoCheckWalk = false;

			/// <summary>
			/// 複線経路の先頭
			/// </summary>
			public bool IsHead = false;

			/// <summary>
			/// 複線経路のリスト
			/// </summary>
			public List<DrawnPath> LinkList = new List<DrawnPath>();
		}

		/// <summary>
		/// 複線状態の詳細
		/// </summary>
		public MultiLineInfo MultiLine = new MultiLineInfo();

		/// <summary>
		/// The path pattern.
		/// </summary>
		public PathPattern PathPattern;

		/// <summary>
		/// 現在参照中のパスパターン.
		/// </summary>
		public PathPattern CurrentPattern;

		/// <summary>
		/// The path connection.
		/// パスの接続状態
		/// </summary>
		private List<RoundPath> roundPathList;

		/// <summary>
		/// The type.
		/// </summary>
		private string typeName;

		/// <summary>
		/// The atlas.
		/// </summary>
		public static UIAtlas Atlas;

		/// <summary>
		/// パス描画用図鑑オブジェクト
		/// </summary>
		private UISprite sprite;

		/// <summary>
		/// スプライトを指定するときに1ファイル複数の場合の区切りの文字
		/// </summary>
		public string splitValue = "_Atlas";

		/// <summary>
		/// Awake this instance.
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			this.roundPathList = new List<RoundPath>();
		}

		public override void Update()
		{
			base.Update();
		}

		/// <summary>
		/// ToString this instance.
		/// </summary>
		public override string ToString()
		{
			return "[" + x + "," + y + "]" + this.PathPattern;
		}

		#region public method

		/// <summary>
		/// Updates the type of the path.
		/// パスの種類を更新する
		/// </summary>
		public void UpdatePathPattern()
		{
			// Neighbours gathered into roundPathList decide the pattern; the list is cleared
			// afterwards so the next call starts empty.
			RoundPathJudger.CheckRoundPath (position, roundPathList);
			RoundPathJudger.CheckRoundTwoPath(position, roundPathList);
			PathPattern = RoundPathJudger.GetPattern (roundPathList);

			this.roundPathList.Clear ();

			// A pattern change marks both multi-lane checks as pending for the next update.
			MultiLine.NoCheckMulti = true;
			MultiLine.NoCheckWalk = true;
		}

		/// <summary>
		/// Disables the round path.
		/// すべての隣接パスに対してパス更新指示を行う
		/// </summary>
		public void DisableRoundPath()
		{
			RoundPathJudger.DisableRoundPath (position);
		}

		/// <summary>
		/// Updates the multi lane pattern.
		/// </summary>
		public List<DrawnPath> UpdateMultiLanePattern()
		{
			List<DrawnPath> checkMulti = null;

			// The flag is cleared before the check, so each pattern update triggers at most one
			// multi-lane check.
			if (this.MultiLine.NoCheckMulti) {
				this.MultiLine.NoCheckMulti = false;
				checkMulti = RoundPathJudger.CheckMultiLanePattern (this);
			}

			return checkMulti;
		}

		/// <summary>
		/// 複線パスを参照してパスの状態を更新する
		/// </summary>
		public void UpdatePathSprite()
		{
			if (this.MultiLine.NoCheckWalk) {
				this.MultiLine.NoCheckWalk = false;
				RoundPathJudger.CheckMultiLaneWalk (this);
			}

			PathPattern viewPattern = PathPattern;

			// In a multi-lane run only the head draws the combined pattern; the other members
			// hide.
			if (this.MultiLine.Pattern != PathPattern.None) {
				viewPattern = this.MultiLine.IsHead
					? this.MultiLine.Pattern
					: PathPattern.None;
			}

			if (this.sprite == null) {
				// Looks up the sprite once and caches it; a missing child would fail here.
				this.sprite = base.transform.FindChild ("PathSprite").GetComponent<UISprite> ();
			}

			if (viewPattern == PathPattern.None) 
			{
				if (this.gameObject.activeSelf) {
					NGUITools.SetActive (this.gameObject, false);
				}
			} 
			else 
			{
				if (!this.gameObject.activeSelf) {
					NGUITools.SetActive (this.gameObject, true);
				}
				// The sprite is reassigned only when the shown pattern changes, avoiding repeated
				// atlas updates.
				if (this.CurrentPattern != viewPattern) {
					var data = RoundPathJudger.SpritePropertyTable [viewPattern];
					this.sprite.atlas = DrawnPath.Atlas;
					this.sprite.spriteName = data.SpriteName;
					sprite.transform.localPosition = new Vector3 (data.X, data.Y);

					// 表示を切り替えた時にpixelサイズが変わってしまう場合にだけ、
					// pixel再測定を行わせる。
					var currentCellSize = RoundPathJudger.GetCellSize(this.CurrentPattern);
					var viewCellSize = RoundPathJudger.GetCellSize(viewPattern);
					if (currentCellSize != viewCellSize) {
						sprite.MakePixelPerfect();
					}

					// Set last so the cell-size comparison above still sees the previous pattern.
					this.CurrentPattern = viewPattern;
				}
			}
		}
		#endregion
	}

	#endregion
}
