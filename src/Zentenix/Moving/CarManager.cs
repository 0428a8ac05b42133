/*
 * Keeps a set of animated cars on the town's drawn roads at a target count and mix of car types.
 * AdjustCount compares the live car list with the target, placing new cars through PutCarRandom or
 * destroying surplus ones. Each new car gets a route from CarRoute.Create over a RouteMap built in
 * Start, which RouteToMotion turns into straight, corner and lane-change steps before CreateCar
 * spawns it. Faded-out cars are removed one frame later and AdjustCount runs again, so the count
 * refills from the last stored road list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.HomeTown;

namespace Zentenix.Moving {
/// <summary>
/// 車
/// </summary>
public class CarManager : MonoBehaviourSingleton<CarManager> {

	public static bool			DebugLog		= false;
	public static bool			DebugDrawRoute	= false;

	public UIRoot			Root;
	public GameObject		RouteLine;
	public GameObject		Car;
	public float			CarSpeed		= 1f;
	public float			FadeoutDuration	= 0.5f;
	public float			OddsLaneChange	= 0.1f;

	/// <summary>左側走行？</summary>
	public static bool IsLeftLane = true;

	/// <summary>
	/// Passed to CarRoute.Create as the number of route steps built per motion.
	/// </summary>
	private const int	RouteVolume	= 5;
	/// <summary>
	/// Radius in grid cells for IsNearOtherCar, so a start cell is rejected if another car is in
	/// the 3x3 block around it.
	/// </summary>
	private const int	NearField	= 1;
	/// <summary>
	/// Road groups with this many cells or fewer are treated as short: FilterPathList drops them
	/// and IsShortPath reports them.
	/// </summary>
	private const int	ShortPath	= 4;	// 2交差点以内ならショートパス

	private TownDrawSceneWorker townDraw = null;
	private SpriteSelector		spriteSelector	= new SpriteSelector();
	private List<CarController> carList = new List<CarController>();
	private readonly Dictionary<CarCategory, string>	spritePrefixList = new Dictionary<CarCategory, string> {
		{ CarCategory.AutoCar,	"ob_04" },
		{ CarCategory.Taxi,		"ob_12" },
		{ CarCategory.Bus,		"ob_13" },
		{ CarCategory.Truck,	"ob_18" }
	};
	private readonly List<string>	spriteCarPrefixList = new List<string> { "ob_01", "ob_02", "ob_03", "ob_04", "ob_05" };
	private RouteMap routeMap = null;
	private List<GameObject> pathList;			//道
	/// <summary>
	/// Target car count from the last AdjustCount call; it can differ from carList.Count while cars
	/// are added or removed.
	/// </summary>
	private int carCount;						//車の数
	/// <summary>
	/// Target number of cars per category, indexed by the category's int value and filled by
	/// CountByCategory.
	/// </summary>
	private int[] desiredCountByCategory	= new int[ 4 ];
	private List<CarCategory> carCategoryList = new List<CarCategory>();
	private bool avoidCameraOnPutCar;					//カメラ外に車を置く
	private PrefabStocker prefabStocker;
	/// <summary>
	/// Reused buffer for IsShortPath so each call does not allocate a list.
	/// </summary>
	private List<DrawnPath> tempList = new List<DrawnPath>();

	private void Start() {
		// Needs a TownDrawSceneWorker on the parent object; RouteMap is built from its building
		// grid, so everything after this depends on that lookup.
		townDraw = transform.parent.gameObject.GetComponent<TownDrawSceneWorker>();
		routeMap = new RouteMap( townDraw.getBuildingGridMap() );
		CarMotion.SetUpMotion();
		prefabStocker = GetComponent<PrefabStocker>();
	}

	private void OnDestroy() {
		RouteLine = null;
		Car = null;
		prefabStocker = null;
		spriteSelector = null;
		tempList.Clear();
	}

	/// <summary>
	/// 車の数を調整
	/// </summary>
	public void AdjustCount( List<GameObject> pathList, int newCount ) {

		this.pathList = pathList;

		// The per-category targets are redrawn only when the count changes, because
		// CountByCategory uses random picks.
		if ( newCount != carCount ) {
			carCount = newCount;
			CountByCategory();
		}

		if (carList.Count < newCount) {
			int	count = newCount - carList.Count;
			PutCarRandom( this.pathList, count, avoidCameraOnPutCar );

		} else if (carList.Count > newCount) {
			int	count = carList.Count - newCount;
			// When avoiding the camera, cars outside the camera rect go first; i-- revisits the
			// index that RemoveAt shifted down.
			if ( avoidCameraOnPutCar ) {
				Rect	cameraRect = townDraw.GetCameraRect();
				for ( int i = 0; i < carList.Count && count > 0; i++ ) {
					CarController	car		= carList[ i ];
					Vector3			pos		= QuarterGrid.GridToWorldPoint3( car.CurrentGrid.x, car.CurrentGrid.y );
					if ( !cameraRect.Contains( pos ) ) {
						GameObject.Destroy( carList[ i ].gameObject );
						carList.RemoveAt( i );
						i--;
						count--;
					}
				}
			}
			// Whatever is still over the target is removed from the front of the list, whether
			// visible or not.
			for (int i = 0; i < count; i++) {
				GameObject.Destroy( carList[0].gameObject );
				carList.RemoveAt(0);
			}
		}
	}
	public void AdjustCount() {
		AdjustCount(pathList, carCount);
	}

	/// <summary>
	/// 車をカメラ外に置く
	/// </summary>
	public void AvoidCameraOnPutCar( bool avoid ) {
		avoidCameraOnPutCar	= avoid;
	}

	/// <summary>
	/// ランダムに道路に車を配置
	/// </summary>
	public void PutCarRandom( List<GameObject> pathList, int count, bool avoidCamera ) {

		// tempPathList holds the road cells inside the camera and cameraOutPathList those outside;
		// off-camera cells are tried first for each car.
		List<DrawnPath>	filterdPathList = FilterPathList( pathList );
		List<DrawnPath>	tempPathList	= new List<DrawnPath>( filterdPathList );
		List<DrawnPath>	cameraOutPathList	= new List<DrawnPath>();
		List<int>	directionList = new List<int>();
		if ( avoidCamera ) {
			Rect	cameraRect = townDraw.GetCameraRect();
			for ( int i = 0; i < tempPathList.Count; i++ ) {
				DrawnPath	path		= tempPathList[ i ];
				Vector3		pos			= QuarterGrid.GridToWorldPoint3( path.position.x, path.position.y );
				if ( !cameraRect.Contains( pos ) ) {
					cameraOutPathList.Add( path );
					tempPathList.RemoveAt( i );
					i--;
				}
			}
		}
		// The picked direction is turned by Right under left-hand traffic, otherwise by Left,
		// through CarRoute.Turn.
		Direction	dirToLane	= IsLeftLane ? Direction.Right : Direction.Left;
		for (int i = 0; i < count; i++) {
			directionList.Clear();
			// PuttableCarPosition removes rejected cells from the list it is given, so both lists
			// shrink across iterations; once both are exhausted, the loop stops early with fewer
			// cars than requested.
			DrawnPath	startPos	= PuttableCarPosition( cameraOutPathList, directionList );
			if ( startPos == null ) {
				startPos	= PuttableCarPosition( tempPathList, directionList );
				if ( startPos == null ) {
					break;
				}
			}
			Direction	d		= (Direction)directionList[ Random.Range( 0, directionList.Count ) ];
			d	= CarRoute.Turn( d, dirToLane );

			// 車の種類の決定
			CarCategory	category = CarCategory.AutoCar;
			// Categories still below target are chosen at random; if none are short, the car stays
			// AutoCar.
			var	categories = targetCategories( true );
			if (categories.Count > 0) {
				int	rnd = Random.Range(0, categories.Count);
				category = categories[rnd];
			}
			// PutCar returns false when no motion can be built, and this loop does not place a
			// replacement.
			PutCar( startPos.position.x, startPos.position.y, d, category );
		}
	}
	/// <summary>
	/// Splits the roads into connected groups using RouteMap.GetLinkPath and keeps only groups with
	/// more than ShortPath cells. For example, a group of 3 cells is dropped and a group of 6 is
	/// kept.
	/// </summary>
	private List<DrawnPath> FilterPathList( List<GameObject> currentPathList ) {

		List<DrawnPath>	workList	= currentPathList.Select( go => go.GetComponent<DrawnPath>() ).ToList();
		List<DrawnPath>	checkedList	= new List<DrawnPath>();
		List<DrawnPath>	linkPath	= new List<DrawnPath>();
		while ( workList.Count > 0 ) {
			DrawnPath	root	= workList.First();
			linkPath.Clear();
			routeMap.GetLinkPath( linkPath, root.x, root.y );
			workList	= workList.Except( linkPath ).ToList();
			if ( linkPath.Count > ShortPath ) {
				checkedList.AddRange( linkPath );
			}
		}
		return checkedList;
	}

	/// <summary>
	/// 車を置くことができる位置を取得
	/// </summary>
	private DrawnPath PuttableCarPosition( List<DrawnPath> tempPathList, List<int> directionList ) {

		DrawnPath	startPos	= null;
		while ( tempPathList.Count > 0 ) {

			// A random cell is tried; direction i is collected when routeMap.isPassableNext
			// returns false for it.
			startPos	= tempPathList[ Random.Range( 0, tempPathList.Count) ];

			// 車が配置できる方向リストを作成
			for ( int i = 0; i < (int)Direction.Directions; i++ ) {
				// 車がいない？
				if ( true != routeMap.isPassableNext( startPos.position.x, startPos.position.y, (Direction)i ) ) {
					directionList.Add( i );
				}
			}

			// 配置方向が(0、もしくは4)車が配置できる方向リストが1つもない場合
			//       (且つ、近くに車が配置されている)
			if ( 0 < directionList.Count && directionList.Count < (int)Direction.Directions ) {
				if ( !IsNearOtherCar( startPos.position.x, startPos.position.y) ) {
					break;
				}
			}
			directionList.Clear();
			tempPathList.Remove( startPos );
		}
		// A break leaves the list non-empty, so an empty list here means no cell qualified.
		if (tempPathList.Count == 0) {
			return null;
		}
		return startPos;
	}

	/// <summary>車を置く</summary>
	public bool PutCar(int x, int y, Direction direction, CarCategory category) {

		CarMotion	motion	= CreateCarMotion( x, y, direction, false, null, true );
		if ( motion == null ) {
			return false;
		}

		CreateCar(motion, category);
		return true;
	}

	public CarMotion CreateCarMotion( int startX, int startY, Direction direction, bool is2ndLane, CarMotion motion, bool isFirst ) {
		// For a follow-up motion, the start is stepped back one cell so the car drives in from
		// behind instead of appearing ahead.
		if ( !isFirst ) {
			// 前から生えてくるのではなく、後ろから車道を進むようにするため、1つ後ろに下駄を履かせる
			CarRoute.GoBack( ref startX, ref startY, direction );
		}

		// 元進路情報取得
		List<CarRoute>	carRoute = null;
		if ( motion != null ) {
			carRoute = motion.Route;
		}

		// 進路情報作成
		List<CarRoute> route = CarRoute.Create( routeMap, startX, startY, direction, RouteVolume, is2ndLane, carRoute, isFirst );
		// 1周の場合は、まずは処理なし
		if ( IsLoopRoute( route ) ) {
			// Routes that IsLoopRoute flags produce no motion, so the caller gets null.
			return null;
		}
		return RouteToMotion(startX, startY, direction, route, is2ndLane, isFirst);
	}

	/// <summary>
	///  車の行動を作成
	/// </summary>
	CarMotion RouteToMotion(int startX, int startY, Direction direction, List<CarRoute> route, bool is2ndLane, bool isFirst ) {

		// 真後ろが道じゃないので、最初はモーションが作成されなかった場合の対応
		if ( route[ 0 ].Forward == 0 ) {
			direction	 = CarRoute.Turn( direction, route[ 0 ].Action );
			route.RemoveAt( 0 );
		}

		CarMotion	carMotion		= new CarMotion( startX, startY, route );
		carMotion.AddStartMotion(startX, startY, direction, is2ndLane ? 2 : 1, isFirst );

		int			posX			= startX;
		int			posY			= startY;
		int			currentLane		= is2ndLane ? 2 : 1;
		Direction	currentDirection= direction;
		for (int i = 0; i < route.Count; i++ ) {
			CarRoute	carRoute	= route[ i ];
			// A step with Forward n yields n-1 straight motions; the extra GoForward after this
			// loop reaches the intersection cell.
			for (int j = 0; j < carRoute.Forward - 1; j++) {
				// 直進車線を走る
				CarRoute.GoForward( ref posX, ref posY, currentDirection );
				carMotion.AddStraightMotion( posX, posY, currentDirection, currentLane);
			}
			// 交差点に行く
			CarRoute.GoForward( ref posX, ref posY, currentDirection, 1);
			int	nextLane	= CarRoute.LaneChangeNo( carRoute.Action );
			// A LaneChangeNo result of 0 means a turn. If the next step is a Forward-0 lane
			// change, both are merged into one corner motion and i++ skips that step.
			if ( nextLane == 0 ) {
				if ( i + 1 < route.Count ) {
					CarRoute	nextRoute = route[ i + 1 ];
					if ( nextRoute.Forward == 0 ) {
						switch ( nextRoute.Action ) {
						case CarAction.Change1stLane:
							nextLane = 1;
							break;
						case CarAction.Change2ndLane:
							nextLane = 2;
							break;
						}
					}
				}
				if ( nextLane > 0 ) {
					// 車線変更が付いた角を曲がる
					Direction	nextDirection	= CarRoute.Turn( currentDirection, carRoute.Action );
					carMotion.AddLaneChangeCornerMotion( posX, posY, currentDirection, nextDirection, carRoute.Action, nextLane );
					currentDirection	= nextDirection;
					currentLane			= nextLane;
					i++;
				} else {
					// 角を曲がる
					Direction nextDirection = CarRoute.Turn(currentDirection, carRoute.Action);
					carMotion.AddCornerMotion( posX, posY, currentDirection, nextDirection, carRoute.Action, currentLane );
					currentDirection	= nextDirection;
				}
			} else {
				// 行って帰ってくる
				carMotion.AddLaneChangeMotion( posX, posY, currentDirection, carRoute.Action );
				// A non-zero result means a lane change on the spot, and the lane follows it.
				currentLane		= nextLane;
			}
		}
		return carMotion;
	}

	/// <summary>
	/// 車を生成
	/// </summary>
	void CreateCar(CarMotion carMotion, CarCategory category) {
		//車を作る
		GameObject		obj		= NGUITools.AddChild( townDraw.Group.Cars, Car);
		GameObject		prefab	= prefabStocker.GetPrefab( (int)category );
		UISprite		sprite	= prefab.GetComponent<UISprite>();
		string			prefix	= spritePrefixList[ category ];
		if (category == CarCategory.AutoCar ) {
			// Ordinary cars ignore their dictionary prefix and take one of five random prefixes.
			prefix	= spriteCarPrefixList[ Random.Range( 0, spriteCarPrefixList.Count ) ];
		}
		var				spriteTable	= spriteSelector.GetTable( sprite.atlas, prefix );
		CarController	controller	= obj.GetComponent<CarController>();
		controller.SetSprite( category, prefab, spriteTable );
		controller.Drive(this, carMotion);
		carList.Add(controller);
	}
	public void NotifyMapChanged() {
		foreach ( CarController car in carList ) {
			car.NotifyMapChanged();
		}
	}
	public bool IsPassable( int x, int y ) {
		return routeMap.isPassable( x, y );
	}
	public bool IsShortPath( int x, int y ) {
		tempList.Clear();
		// The search is capped at ShortPath+1 cells, which is enough to tell whether the group
		// exceeds ShortPath.
		routeMap.GetLinkPathLimit( tempList, x, y, ShortPath + 1);
		return tempList.Count <= ShortPath;
	}

	/// <summary>車をフェードアウト</summary>
	public void FadeoutCar(CarController controller) {
		StartCoroutine( CoFadeoutCar( controller ) );
	}
	System.Collections.IEnumerator CoFadeoutCar(CarController controller) {
		// Removing the car from carList while it is still running its own update could upset the
		// list, hence the one-frame delay.
		yield return null;		// 自分の行動の中でremoveしたらおかしなことになるので、1フレーム遅らせる

		carList.Remove(controller);
		TweenAlpha.Begin( controller.gameObject, FadeoutDuration, 0f );
		yield return new WaitForSeconds(FadeoutDuration);
		GameObject.Destroy( controller.gameObject );
		// Refills using the stored pathList and carCount.
		AdjustCount();		// 減った分を増やす
	}

	/// <summary>
	/// 1周の場合はtrueを返す
	/// </summary>
	bool IsLoopRoute( List<CarRoute> route ) {
		// 左から来たとき上に曲がると、中採りの状態で再び左から進行を始め、ぐるぐるや一方通行逆走などが起きやすい。
		// 上に曲がるのは、右車線から来たときだけにしておく。
		//
		//    10→
		//    ↑←09
		//   08→10
		//    ↑←09
		//   08→10
		//    ↑←09
		//   08→↓
		//
		CarAction	dirRightLane	= IsLeftLane ? CarAction.TurnLeft : CarAction.TurnRight;
		int			down			= 0;
		foreach ( CarRoute r in route ) {
			// Counts consecutive one-cell steps ending in the turn toward the right-hand side
			// (TurnLeft under left-hand traffic). Four in a row, like the spiral drawn above,
			// marks a loop; any other step resets the count.
			if ( r.Forward == 1 && r.Action == dirRightLane ) {
				down++;
				if ( down == 4 ) {
					return true;
				}
			} else {
				down = 0;
			}
		}
		return false;
	}
	bool IsNearOtherCar( int x, int y ) {
		foreach ( CarController other in carList ) {
			Vector2		pos	= other.CurrentGrid;
			if ( pos.x - NearField <= x && x <= pos.x + NearField  &&
				 pos.y - NearField <= y && y <= pos.y + NearField ) {
				return true;
			}
		}
		return false;
	}
	public int GetGridDepth(int x, int y) {
		return townDraw.GetGridDepth(x, y);
	}
	/// <summary>車の種類設定</summary>
	public void SetCarCategory(ICollection<CarCategory> carCategories) {

		List<CarCategory>	newList;
		// Nothing is recomputed when the sorted category list is unchanged.
		if ( !checkCarCategoryChange( carCategories, out newList ) ) {
			return;
		}
		carCategoryList	= newList;

		// With no cars targeted yet, the split is left for the next AdjustCount that changes the
		// count.
		if ( carCount == 0 ) {
			return;
		}
		CountByCategory();

	}
	/// <summary>
	/// カテゴリ別目標数取得
	/// 普通車は必ず出現。そのうち、半数程度。
	/// </summary>
	void CountByCategory() {

		System.Array.Clear( desiredCountByCategory, 0, desiredCountByCategory.Length);
		if ( carCategoryList.Count == 0 ) {
			desiredCountByCategory[ (int)CarCategory.AutoCar ]	= carCount;
			return;
		}
		int	dividedCount	= carCount;
		// About half, rounded up, go to AutoCar. For example, carCount 5 gives 3 AutoCar, and the
		// other 2 are spread at random over carCategoryList, which may itself include AutoCar.
		int	autocarCount	= Mathf.CeilToInt( carCount / 2.0f );
		desiredCountByCategory[ (int)CarCategory.AutoCar ]	= autocarCount;
		dividedCount	-= autocarCount;
		int	carCategoryMax	= carCategoryList.Count;
		for ( int i = 0; i < dividedCount; i++ ) {
			int	index	= Random.Range( 0, carCategoryMax );
			desiredCountByCategory[ (int)carCategoryList[ index ] ]++;
		}
	}

	/// <summary>
	/// 車の種類の変更チェック
	/// </summary>
	bool checkCarCategoryChange( ICollection<CarCategory> newCategories, out List<CarCategory> newList ) {

		// Sorting descending makes the comparison ignore the order of the input; duplicates are
		// kept.
		List<CarCategory>	tmp	= ( from x in newCategories orderby x descending select x).ToList();
		if ( carCategoryList.Count != tmp.Count ) {
			newList	= tmp;
			return	true;
		}
		if ( !carCategoryList.SequenceEqual( tmp ) ) {
			newList	= tmp;
			return	true;
		}
		newList	= null;
		return false;
	}

	/// <summary>
	/// 車の種類が目標数を満たしていないもの（increasingがtrueのとき）か
	///            目標数を越えているもの（increasingがfalseのとき）を返す
	/// </summary>
	List<CarCategory> targetCategories( bool increasing ) {

		List<CarCategory>	result	= new List<CarCategory>();
		// Compares live counts per category with the targets: below target when increasing is
		// true, above target otherwise.
		int[] count	= CountCarByCategory();
		for ( int i = 0; i < (int)CarCategory.Count; i++ ) {
			if ( increasing ) {
				if ( count[ i ] < desiredCountByCategory[ i ] ) {
					result.Add( (CarCategory)i );
				}
			} else {
				if ( count[ i ] > desiredCountByCategory[ i ] ) {
					result.Add( (CarCategory)i );
				}
			}
		}
		return result;
	}

	/// <summary>
	/// 現在の車の個数取得（カテゴリごと）
	/// </summary>
	int[] CountCarByCategory() {

		int[]	result	= new int[ (int)CarCategory.Count ]; 
		foreach ( CarController car in carList ) {
			result[ (int)car.Category ]++;
		}
		return result;
	}
}
}
