/*
 * Moves one car sprite along a list of CarMotion.Motion waypoints provided by CarManager. Drive
 * sets the route and start position, and Update then spends elapsed time leg by leg, interpolating
 * between the previous and the current waypoint. When a leg enters a new grid cell, OnNextGrid
 * updates CurrentGrid, asks CarManager for a fresh route when the list runs out or the map has
 * changed, and sets sprite depth from the nearby cells. NotifyMapChanged lets the manager fade the
 * car out when its cells become impassable.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Zentenix.HomeTown;

namespace Zentenix.Moving
{
	public class CarController : MonoBehaviourExtends
	{
		public UISprite Sprite;

		public CarCategory Category;

		public Vector2 CurrentGrid {
			get;
			private set;
		}

		CarManager carManager;

		CarMotion carMotion;

		List<CarMotion.Motion> motionList;

		Dictionary<int,string> spriteTable;

		float motionTime;

		float restTime;

		int motionIndex;

		GameObject debugLine;

		bool isMapChanged;

		/// <summary>
		/// Offsets indexed by motion pattern and added to the interpolated position. Patterns 4 to
		/// 6 raise the sprite by 2.
		/// </summary>
		static Vector3[] adjustSpritePositon = new Vector3[]{
			new Vector3(0,0,0),		// 前進
			new Vector3(0,0,0),		// 後進
			new Vector3(0,0,0),		// 右折
			new Vector3(0,0,0),		// 左折
			new Vector3(0,2,0),		// 右車線変更
			new Vector3(0,2,0),		// 左車線変更
			new Vector3(0,2,0),		// 方向転換
			new Vector3(0,0,0),		// 待機
		};

		/// <summary>
		/// The car stays hidden until Drive shows it.
		/// </summary>
		public override void Awake()
		{
			// 一旦無効化
			NGUITools.SetActive (gameObject, false);
		}

		/// <summary>
		/// Replaces any child objects with a new instance of the prefab. It must be called before
		/// Drive, because changeSprite needs Sprite and spriteTable.
		/// </summary>
		public void SetSprite(CarCategory category, GameObject spritePrefab, Dictionary<int, string> spritetable)
		{
			Category = category;
			this.gameObject.DestroyChildren();
			var obj = NGUITools.AddChild (this.gameObject, spritePrefab);
			Sprite = obj.GetComponent<UISprite> ();
			spriteTable = spritetable;
			this.name = this.name.Replace("(Clone)", " : " + spritePrefab.name);
		}

		void Update ()
		{
			// Before Drive, or while the speed is zero or negative, the car stays where it is.
			if (carMotion == null || carManager.CarSpeed <= 0) {
				return;
			}
			
			restTime -= Time.deltaTime;
			// Catches up several legs in one frame. Example: restTime 0.1, deltaTime 0.35, legs of
			// 0.2 s: -0.25 → -0.05 → 0.15, so two legs are advanced.
			while (restTime < 0) {
				// 遷移先があるか？
				var gridInfo = motionList [motionIndex].NextGrid;
				if (gridInfo != null) {
					// マスが変わった場合の処理
					OnNextGrid(gridInfo.Point, gridInfo.Direction, gridInfo.is2ndLane);
					// OnNextGrid may fade the car out and null carMotion.
					if (carMotion == null) {
						// 削除されているので、これ以上処理しない
						return;
					}
				}
				// 次の移動に移る
				motionIndex++;
				// 次の移動にかかる時間を計算
				this.motionTime = calcMotionTime();
				// 不足時間を加算
				restTime += motionTime;
				// スプライトを移動に合わせて更新
				changeSprite(motionList[motionIndex].Pattern);
			}

			// 移動時間の割合を求める
			var ratio = ((motionTime - restTime) / motionTime);

			// ワールド位置を現在の進行状況から計算した先頭からの距離から割り出す
			var nextTransform = Vector3.Lerp(motionList[motionIndex-1].WorldPoint, motionList[motionIndex].WorldPoint, ratio);

			// The offset follows the pattern of the leg being travelled.
			transform.localPosition = nextTransform + adjustSpritePositon [motionList [motionIndex].Pattern];

		}

		private void OnDestroy()
		{
			if (debugLine) {
				// The debug line is parented outside this object, so it is destroyed here.
				Destroy (debugLine.gameObject);
			}
			Sprite = null;
		}

		public void Drive (CarManager manager, CarMotion motion)
		{
			this.carManager = manager;
			this.carMotion = motion;
			this.motionList = carMotion.motionList;
			this.CurrentGrid = motion.StartPosition;

			// デバッグ用にコースを描く //
			DrawDebugRoute (carMotion);

			// 初期表示位置を算出 //

			var initPosition = QuarterGrid.GridToWorldPoint3(this.motionList [0].Point);
			// Starts at the first waypoint. Update then interpolates from index 0 toward index 1.
			transform.localPosition = initPosition;

			// スプライト表示 //
			this.changeSprite (motionList [0].Pattern);

			// 次に遷移するインデックス //
			this.motionIndex = 1;

			// Leg timing is computed only for a positive speed. Otherwise Update returns early.
			if (this.carManager.CarSpeed > 0) {
				// 次の行動にかかる時間を算出 //
				this.motionTime = this.calcMotionTime ();
				this.restTime = motionTime;
			}

			// 表示 //
			NGUITools.SetActive (gameObject, true);
		}

		/// <summary>
		/// マップが書き換わったことを通知
		/// </summary>
		public void NotifyMapChanged ()
		{
			// Forces OnNextGrid to reroute at the next cell change, even if the route is not used
			// up.
			this.isMapChanged = true;
			var nextGrid = this.NextGrid ();
			if (!this.carManager.IsPassable ((int)CurrentGrid.x, (int)CurrentGrid.y) ||
				(nextGrid != null && !this.carManager.IsPassable ((int)nextGrid.Point.x, (int)nextGrid.Point.y))) {
				// 現在地や遷移先のマスが通過不可になっている場合はフェードアウト。
				carManager.FadeoutCar (this);
			} else if (carManager.IsShortPath ((int)CurrentGrid.x, (int)CurrentGrid.y)) {
				// 現在地が短命マスだったらフェードアウト
				carManager.FadeoutCar (this);
			}
		}

		/// <summary>
		/// Returns the first motion after the current one that carries a grid transition, or null
		/// if there is none.
		/// </summary>
		CarMotion.GridInfo NextGrid ()
		{
			for (int i = motionIndex + 1; i < motionList.Count; ++i) {
				var mi = motionList [i].NextGrid;
				if (mi != null)
					return mi;
			}

			return null;
		}


		void changeSprite (int pattern)
		{
			// The table is keyed from 1, so pattern p uses key p+1. A missing key throws.
			Sprite.spriteName = this.spriteTable [pattern + 1];
		}

		void OnNextGrid (Vector2 nextGridPoint, Direction dicrection, bool is2ndLane)
		{
			var preGridPoint = this.CurrentGrid;
			this.CurrentGrid = nextGridPoint;
			// Reroutes from the entered cell when this is the last motion or the map changed. A
			// null result means no route, and the car fades out.
			if (this.motionIndex + 1 >= this.motionList.Count || this.isMapChanged) {
				this.isMapChanged = false;
				this.carMotion = carManager.CreateCarMotion ((int)nextGridPoint.x, (int)nextGridPoint.y, dicrection, is2ndLane, this.carMotion, false);
				if (this.carMotion == null) {
					// 遷移先が見つからないので、フェードアウト
					carManager.FadeoutCar (this);
					return;
				}
				this.motionList = this.carMotion.motionList;
				// Index 0, so that Update's increment lands on 1 with the new list's first
				// waypoint as the previous point.
				this.motionIndex = 0;
				this.DrawDebugRoute (carMotion);
			}

			// Depth を設定
			var nextGridInfo = this.NextGrid ();
			var preDepth = this.carManager.GetGridDepth ((int)preGridPoint.x, (int)preGridPoint.y);
			var curDepth = this.carManager.GetGridDepth ((int)this.CurrentGrid.x, (int)this.CurrentGrid.y);
			var nextDepth = nextGridInfo != null ? this.carManager.GetGridDepth ((int)nextGridInfo.Point.x, (int)nextGridInfo.Point.y) : curDepth;
			if (CarManager.DebugDrawRoute) {
				this.Sprite.depth = 100000;
			} else {
				// One above the deepest of the previous, current and next cells. Debug route
				// drawing forces a fixed high depth instead.
				this.Sprite.depth = 1 + Math.Max (Math.Max (curDepth, nextDepth), preDepth); 	
			}
		}

		void DrawDebugRoute (CarMotion carMotion)
		{
			if (CarManager.DebugDrawRoute) {
				if (this.debugLine == null) {
					// Created once, under the sprite's grandparent, and reused for later routes.
					this.debugLine = NGUITools.AddChild (this.Sprite.transform.parent.parent.gameObject, carManager.RouteLine);
					var roc = this.debugLine.GetComponent<UIRenderOrderController> ();
					roc.Target = this.Sprite;
				}

				var lineRenderer = this.debugLine.GetComponent<LineRenderer> ();
				var gridList = carMotion.GetGridPointList ();
				lineRenderer.SetVertexCount (gridList.Count);
				var cnt = gridList.Count;
				for (int i = 0; i < cnt; ++i) {
					var point = QuarterGrid.GridToWorldPoint3 (gridList [i]);
					point.z = -1;
					lineRenderer.SetPosition (i, point);
				}
			}
		}

		/// <summary>
		/// Time = distance × TimeRate / CarSpeed. Example: distance 2, rate 1.5, speed 3 gives 1 s.
		/// It needs motionIndex ≥ 1.
		/// </summary>
		float calcMotionTime ()
		{
			// 距離 //
			var rawDistance = Vector2.Distance (motionList [motionIndex - 1].Point, motionList [motionIndex].Point);
			var distance = rawDistance * motionList [motionIndex].TimeRate;
			// 時間 //
			return distance / this.carManager.CarSpeed;
		}
	}
}
