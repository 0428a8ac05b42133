/*
 * Moves a UI object along a queue of straight route segments while animating its sprites.
 * SetDetail stores the spec and the route list, loads per-direction sprite name lists from
 * FlightObjectManager.SpriteNames, and finds the main and shadow UISprite children. AddRoute or
 * MoveStart then places the object at the first segment's start and sets isMoving. On each Update
 * the object is interpolated along the head segment by elapsed time over its TotalTime. On arrival
 * that segment is removed and the sprite switches to the next segment's direction, and after the
 * last segment FlightFinishedCallBack is called. Route holds one segment and derives its duration
 * from its length.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class FlightObjectController : MonoBehaviourExtends
    {
        //アニメーションの切り替え時間
        private const float AnimationTime = 0.07f;
        /// <summary>
        /// Sorting depth; the debug route line is drawn one below this value so it sits under the
        /// object.
        /// </summary>
        public int depth = 500000;
        /// <summary>
        /// Seconds elapsed on the current segment. It starts at 0.0001 and is reset to 0.0001
        /// rather than 0, so the fraction on a segment's first frame is already slightly above
        /// zero.
        /// </summary>
        private float moveTime = 0.0001f;

        //オブジェクトの詳細
        public FlightObjectSpec spec;

        //スプライト名(ディレクトリ別)
        private Dictionary<FlightObjectManager.DIRECTION, List<string>> spriteNames;

        //シャドウスプライト名(ディレクトリ別)
        private Dictionary<FlightObjectManager.DIRECTION, List<string>> shadowSpriteNames;

        //移動経路
        private List<Route> RouteList;

        //移動終了時に呼ばれるコールバック
        public Action<GameObject, Route> FlightFinishedCallBack;

        //オブジェクトのスプライト
        private UISprite sprite;

        //シャドウスプライト
        private UISprite shadowSprite;
        //動いているかどうか
        private bool isMoving;

        //アニメーションの切り替え時間を判定するタイマー
        private float animationTime;

        //スプライトのインデックス
        private int animationSpriteIndex;

        /// <summary>
        /// Line object created by DebugDrawRouteLine as a child of this object's parent; it is
        /// destroyed when a new line is drawn or when the last segment ends.
        /// </summary>
        private GameObject debugLine;

        //開始
        private void Start()
        {
        }

        //ゲームループ更新
        private void Update()
        {
            // Only movement runs per frame, and nothing moves until MoveStart has set isMoving.
            MoveAnimation();
        }

        /// <summary>
        /// 移動アニメーションの制御を行う
        /// </summary>
        private void MoveAnimation()
        {

			// Example: with TotalTime 2 s, after about 1 s moveTime is about 1.0001, so the
			// fraction is about 0.5 and the object sits halfway. Vector3.Lerp clamps the fraction
			// to 1, so an overshooting frame lands exactly on EndPos. A TotalTime of 0 leaves the
			// fraction at 1, so the segment completes on its first frame.
			if (!isMoving) return;

            //移動経路が無ければ，移動終了
			if ( RouteList.Count == 0 )
			{
				// An emptied queue stops movement here silently; FlightFinishedCallBack is fired
				// only from the arrival branch below.
				isMoving = false;
				return;
			}

            //移動時間が0であれば即座に到着とする(ゼロ除算回避)
			float percentTime = 1;

			//移動開始からの時間を更新
			moveTime += Time.deltaTime;

			//移動の時間を移動する時間で除算することで，今どれくらい進んだかを算出
			if ( RouteList[0].TotalTime != 0 ) percentTime = moveTime / RouteList[0].TotalTime;

            //最終位置を求める
			var pos = Vector3.Lerp (RouteList[0].StartPos, RouteList[0].EndPos, percentTime);

            //実際に移動する位置を代入
			transform.localPosition = pos;

			//移動が終了しているならば次の移動経路へ
			if ( percentTime >= 1 )
			{
                //今回の移動経路を保管
				Route ro = RouteList[0];

                //移動が終了したので，配列の先頭の経路を削除
				RouteList.RemoveAt(0);

                //移動時間初期化
				moveTime = 0.0001f;

				//移動経路が無ければ
				if ( RouteList.Count == 0 )
				{
					// Reached only when the finished segment was the last one. The debug line is
					// removed, movement stops, and the callback receives this GameObject and that
					// final Route, which has already been taken out of the queue.
					if ( debugLine != null ) DestroyImmediate(debugLine);

                    //移動終了
					isMoving = false;

                    //移動終了時に"FlightFinishedCallBack"に渡したメソッドの実行。オブジェクト削除処理や他クラスでの処理を行う
					if ( FlightFinishedCallBack != null ) FlightFinishedCallBack (base.gameObject, ro);
					return;
				}

				//今回進んだ方向のスプライトに変更する
				sprite.spriteName = GetSpriteName (RouteList[0].Direction, 0);
				// The next segment opens on frame 0 of its direction. The shadow is updated only
				// when a child named SHADOW_OBJECT_NAME was found.
				if (shadowSprite != null) shadowSprite.spriteName = GetShadowSpriteName (RouteList[0].Direction, 0);
				// Returning here skips frame animation on the frame a segment changes, so the new
				// direction shows frame 0 for at least that frame.
				return;
			}

            //スプライトが1枚であればスプライトの切り替えを行わない
			if ( GetSpiteNamesCount( RouteList[0].Direction ) < 2 ) return;

            //アニメーションの切り替え時間をはかる
			animationTime += Time.deltaTime;

            //アニメーションの時間がAnimationTime以上の場合，次のスプライトに変更する
			if ( animationTime > AnimationTime)
			{
                //アニメーション時間初期化
				animationTime = 0;

                //スプライトのインデックスを加算する
				animationSpriteIndex ++;

                //加算した結果，ディレクトリ内のスプライトの枚数以上である場合，0に戻す
				if ( animationSpriteIndex >= GetSpiteNamesCount( RouteList[0].Direction ) ) animationSpriteIndex = 0;

                //スプライトのインデックスに合わせて表示するスプライトを変更
				sprite.spriteName = GetSpriteName (RouteList[0].Direction, animationSpriteIndex);
				// Frames advance only after more than 0.07 s have accumulated. At 60 fps (about
				// 0.0167 s per frame) that means every fifth frame; with three names the index
				// cycles 0, 1, 2, 0. Directions with fewer than two names never reach this point.
				if (shadowSprite != null) shadowSprite.spriteName = GetShadowSpriteName (RouteList[0].Direction, animationSpriteIndex);
			}
        }

        /// <summary>
        /// Must run before MoveStart or AddRoute, because CheckParam fails without the spec, the
        /// sprite name table and a UISprite. It also renames the GameObject from the spec's id and
        /// asset name.
        /// </summary>
        public void SetDetail(FlightObjectSpec spec, List<Route> route)
        {
            this.spec = spec;

			name = "ObjectId:" + spec.ObjectId+ " AssetName : " + spec.AssetName;

            // If the ObjectId has no entry, spriteNames stays null and CheckParam refuses to
            // start. The shadow table is read from the same SpriteNames entry as the main one.
            if (FlightObjectManager.SpriteNames.ContainsKey(spec.ObjectId))
			{
                spriteNames = FlightObjectManager.SpriteNames[spec.ObjectId];
                shadowSpriteNames = FlightObjectManager.SpriteNames[spec.ObjectId];
            }

            // The list is kept by reference, so removing finished segments in MoveAnimation also
            // shortens the caller's list.
            RouteList = route;

			// The first UISprite found on this object or its children becomes the main sprite.
			sprite = GetComponentInChildren<UISprite> ();

			//シャドウスプライトがあるならば取得する
			UISprite[] sprs = GetComponentsInChildren<UISprite> ();

			// If several children carry the shadow name, the last one found is kept.
			foreach ( UISprite spr in sprs )
			{
				//名前がシャドウオブジェクト名ならばシャドウスプライトとして取得
				if ( spr.name != FlightObjectManager.SHADOW_OBJECT_NAME )continue;

				shadowSprite = spr;

			}

            //メインスプライトの初期化
            if (sprite != null && route.Count != 0)
            {
                // Shows frame 0 of the first segment's direction. This fails if no name table was
                // loaded or if the table has no list for that direction.
                sprite.spriteName = spriteNames[route[0].Direction][0];
            }

            //シャドウスプライトの初期化
            if (shadowSprite != null && route.Count != 0)
            {
                shadowSprite.spriteName = shadowSpriteNames[route[0].Direction][0];
            }
        }

        /// <summary>
        /// Does nothing unless CheckParam passes. Otherwise it snaps the object to the first
        /// segment's start, so interpolation begins from that point.
        /// </summary>
        public void MoveStart()
        {
            //必要なパラメータが有るかどうか判定する
            if (!CheckParam()) return;

			transform.localPosition = RouteList[0].StartPos;

            isMoving = true;
        }

        /// <summary>
        /// Creates the queue on first use and appends the route only when the queue is empty; a
        /// route passed while another is still queued is not added. Movement starts at once if it
        /// is not already running.
        /// </summary>
        public void AddRoute(Route route)
        {
            if (RouteList == null)
            {
                RouteList = new List<Route>();
            }

            if (RouteList.Count == 0)
            {
                RouteList.Add(route);
            }

            if (!isMoving)
            {
                MoveStart();
            }


        }

        /// <summary>
        /// Shadow sprites are optional. Only the spec, a non-empty route queue, the main sprite
        /// name table and the main UISprite are required.
        /// </summary>
        private bool CheckParam()
        {
            if (spec == null) return false;

            if (RouteList == null || RouteList.Count <= 0) return false;

            if (spriteNames == null) return false;

            if (sprite == null) return false;

            return true;
        }

        /// <summary>
        /// An out-of-range index falls back to the direction's first name.
        /// </summary>
        private string GetSpriteName(FlightObjectManager.DIRECTION direction, int index)
        {
            if (index >= GetSpiteNamesCount (direction))
            {
                return spriteNames[direction][0];
            }
            else
            {
                return spriteNames[direction][index];
            }
        }

        /// <summary>
        /// Returns string.Empty when no shadow table is loaded. Otherwise it uses the same fallback
        /// to frame 0 as GetSpriteName.
        /// </summary>
        private string GetShadowSpriteName(FlightObjectManager.DIRECTION direction, int index)
        {
            if (shadowSpriteNames == null || shadowSpriteNames.Count <= 0)
            {
                return string.Empty;
            }

            if (index >= GetShadowSpiteNamesCount(direction))
            {
                return shadowSpriteNames[direction][0];
            }
            else
            {
                return shadowSpriteNames[direction][index];
            }
        }

        /// <summary>
        /// Indexes the table directly, so a direction with no entry throws KeyNotFoundException.
        /// </summary>
        private int GetSpiteNamesCount(FlightObjectManager.DIRECTION direction)
        {
            return spriteNames[direction].Count;
        }

        private int GetShadowSpiteNamesCount(FlightObjectManager.DIRECTION direction)
        {
            if (shadowSpriteNames == null || shadowSpriteNames.Count <= 0)
            {
                return 0;
            }

            return shadowSpriteNames[direction].Count;
        }

        /// <summary>
        /// Recomputes the duration of every segment still queued. The running segment keeps its
        /// elapsed moveTime, so its fraction changes at once.
        /// </summary>
        public void CalculateTotalTime(float speedPerGrid)
        {
            foreach (Route ro in RouteList)
            {
                ro.CalculateTotalTime(speedPerGrid);
            }
        }

        private void DebugLogRouteList()
        {
            if (RouteList == null) return;
            string log = "======== RouteList =======\n";

            foreach (Route ro in RouteList)
            {
                log = log + "Start [x:" + ro.StartPos.x + "y:" + ro.StartPos.y + "]";
                log = log + "End [x:" + ro.EndPos.x + "y:" + ro.EndPos.y + "]";
                log = log + "Direction :" + ro.Direction;
                log = log + "TotalTime :" + ro.TotalTime;
            }
        }

        /// <summary>
        /// Draws the queued route as red lines of width 5, one start/end pair per segment, with z
        /// dropped. The line goes in a sibling object one depth below this one, and any previous
        /// line is replaced.
        /// </summary>
        public void DebugDrawRouteLine()
        {
            if (debugLine != null)
            {
                DestroyImmediate(debugLine);
            }

            debugLine = NGUITools.AddChild(gameObject.transform.parent.gameObject);

            UIWidget widget = debugLine.AddComponent<UIWidget>();
            widget.depth = this.depth - 1;

            UILineDrawer drawer = debugLine.AddComponent<UILineDrawer>();

            drawer.LineColor = Color.red;
            drawer.LineWidth = 5;

            debugLine.name = "DebugRoute " + spec.ObjectId + " : " + spec.AssetName;

            List<Vector2> posList = new List<Vector2>();
            foreach (Route ro in RouteList)
            {
                posList.Add(new Vector2(ro.StartPos.x, ro.StartPos.y));
                posList.Add(new Vector2(ro.EndPos.x, ro.EndPos.y));
            }

            drawer.SetPosition(posList);

        }
        /// <summary>
        /// Works like the overload above but draws an arbitrary point list, passing the points to
        /// SetPosition in order with z dropped.
        /// </summary>
        public void DebugDrawRouteLine(List<Vector3> posList)
        {
            if (debugLine != null)
            {
                DestroyImmediate(debugLine);
            }

            debugLine = NGUITools.AddChild(gameObject.transform.parent.gameObject);

            UIWidget widget = debugLine.AddComponent<UIWidget>();
            widget.depth = this.depth - 1;

            UILineDrawer drawer = debugLine.AddComponent<UILineDrawer>();

            drawer.LineColor = Color.red;
            drawer.LineWidth = 5;

            debugLine.name = "DebugRoute " ;

            List<Vector2> list = new List<Vector2>();
            foreach (Vector3 v in posList)
            {
                list.Add(new Vector2(v.x, v.y));
            }

            drawer.SetPosition(list);

        }

        /// <summary>
        /// One straight leg: start and end in local coordinates, the direction used to pick
        /// sprites, and the duration in seconds.
        /// </summary>
        public class Route
        {
            public Vector3 StartPos;
            public Vector3 EndPos;
            public FlightObjectManager.DIRECTION Direction;
            /// <summary>
            /// The 1 s default applies only to the parameterless constructor.
            /// </summary>
            public float TotalTime = 1;

            public Route(Vector3 s, Vector3 e, FlightObjectManager.DIRECTION d, float speedPerGrid)
            {
                StartPos = s;
                EndPos = e;
                Direction = d;
                CalculateTotalTime(speedPerGrid);
            }

            public Route()
            {

            }

            /// <summary>
            /// Copies all four fields into a new, separate Route.
            /// </summary>
            public Route(Route route)
            {
                this.StartPos = route.StartPos;
                this.EndPos = route.EndPos;
                this.Direction = route.Direction;
                this.TotalTime = route.TotalTime;
            }

            /// <summary>
            /// Uses only x and y, at 64 units per grid cell. Example: (0,0) to (128,0) is 2 cells,
            /// so with speedPerGrid 0.5 TotalTime is 1 s. Zero distance gives 0, which
            /// MoveAnimation completes on its first frame.
            /// </summary>
            public void CalculateTotalTime(float speedPerGrid)
            {
                float dist = Vector2.Distance(new Vector2(StartPos.x, StartPos.y), new Vector2(EndPos.x, EndPos.y));

                if (dist == 0)
                {
                    TotalTime = 0;
                    return;
                }

                TotalTime = (dist / 64) * speedPerGrid;
            }
        }
    }
}
