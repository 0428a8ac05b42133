/*
 * Spawns decorative flying objects over the home-town view, one at a time, chosen from the
 * player's or the followed player's built facilities. Facilities whose company maps to a flight
 * spec are kept in a static list sorted by level, highest first; a prefab and sprite-name cache
 * per spec is filled by LoadFlightObject. A HomeTownUI CheckFlightObject cue starts or stops a
 * self-restarting coroutine that waits waitTime seconds, skips while anything is flying, and
 * otherwise spawns the spec of a random top-level facility. Routes are built from
 * RouteByDirection, so UpdateViewRange must run before any spawn. When a flight's routes end,
 * FlightFinishedCallBack either extends it off screen or fades it out and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ProtocolParam = Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Instance state covers the view area, routes and live flights; the facility list, prefab
	/// cache and sprite names are static and shared by every instance.
	/// </summary>
	public class FlightObjectManager : MonoBehaviourExtends, ICueReceiverBase, ICueReceiver<HomeTownUICue>
	{
		// === 変数 ===
		/// <summary>
		/// 補正値
		/// </summary>
		private const int RotateGridAdjustment = 3;
		/// <summary>
		/// フェードアウトの時間
		/// </summary>
		public float FadeoutDuration = 0.5f;
		/// <summary>
		/// グリットの角度
		/// </summary>
		public float GridAngle = 45f;
		/// <summary>
		/// フライトオブジェクト
		/// </summary>
		public static Dictionary<long, KeyValuePair<FlightObjectSpec, GameObject>> Prefabs = new Dictionary<long, KeyValuePair<FlightObjectSpec, GameObject>>();
		/// <summary>
		/// フライトオブジェクトのプレハブがあるオブジェクト
		/// </summary>
		public GameObject AddedPlace;
		/// <summary>
		/// UIRoot
		/// </summary>
		public UIRoot uiRoot;
		/// <summary>
		/// フライトしているオブジェクト
		/// </summary>
		public List<FlightObjectController> FlightControllers;
		/// <summary>
		/// スクリーンのカメラ
		/// </summary>
		public static Camera viewCamera;
		/// <summary>
		/// 表示領域の中心
		/// </summary>
		public Vector3 CenterPoint = Vector3.zero;
		/// <summary>
		/// 横幅
		/// </summary>
		public float EnableScreenWidth = 1f;
		/// <summary>
		/// 縦幅
		/// </summary>
		public float EnableScreenHeight = 1f;
		/// <summary>
		/// 現在の表示領域の方向の配列
		/// </summary>
		public Dictionary<DIRECTION, KeyValuePair<Vector3, Vector3>> RouteByDirection;
		/// <summary>
		/// スーパーフライトオブジェクトのリスト
		/// </summary>
		public static List<BuildedNeedFacility> BuildedNeedFacilities;
		/// <summary>
		/// フライトオブジェクトのスプライト名
		/// </summary>
		public static Dictionary<long, Dictionary<DIRECTION, List<string>>> SpriteNames = new Dictionary<long, Dictionary<DIRECTION, List<string>>>();
		/// <summary>		
		/// 影の名前
		/// </summary>		
		public static readonly string SHADOW_OBJECT_NAME = "Shadow";
		/// <summary>
		/// 待ち時間
		/// </summary>
		private float waitTime = 10f;

		// === 定数 ===
		public enum DIRECTION
		{
			/// <summary>
			/// The numeric values matter because UpdateSpriteNames casts the integer Direction of
			/// sprite specs straight to this enum. Only the four diagonals get entries in
			/// RouteByDirection; RIGHT, DOWN, LEFT and UP are used only as the turn segment that
			/// GetBetweenDirection returns.
			/// </summary>
			RIGHT_UP = 1,
			RIGHT = 2,
			RIGHT_DOWN = 3,
			DOWN = 4,
			LEFT_DOWN = 5,
			LEFT = 6,
			LEFT_UP = 7,
			UP = 8,
		}
		public enum ROTATE_DIRECTION
		{
			LEFT,
			RIGHT,
		}
		/// <summary>
		/// Cast from spec.SeType in AddFlightObject; GetSe maps these two values to sounds, and any
		/// other value plays none.
		/// </summary>
		public enum SE_TYPE
		{
			AIRPLANE = 1,
			HELICOPTER = 2,
		}

		/// <summary>
		/// FlightObjectを施設データを元に作る
		/// </summary>
		public class BuildedNeedFacility
		{
			/// <summary>
			/// Matched by DeleteFlightObjectCategory to find the entry to remove.
			/// </summary>
			public long facilityId;
			/// <summary>
			/// Dedupe key: AddBuildedNeedFacilities keeps one entry per town item and rejects zero.
			/// </summary>
			public long townItemId;
			/// <summary>
			/// Taken from the capitalized building spec, or 0 when none is found;
			/// GetTargetFlightObject matches it against a flight spec's need-facility columns.
			/// </summary>
			public int companyId;
			/// <summary>
			/// Sort key for BuildedNeedFacilitiesSortByLevel, highest first; SelectFlightObject
			/// draws only among entries sharing the top level.
			/// </summary>
			public int level;

			/// <summary>
			/// Both level and company come from the building spec; without a spec the entry gets
			/// level 1 and company 0, and company 0 makes GetTargetFlightObject return null.
			/// </summary>
			public BuildedNeedFacility(long facilityId, long townItemId) {
				this.facilityId = facilityId;
				this.townItemId = townItemId;
				TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec((int)facilityId);
				int tmpLevel = 1;
				int tmpCompanyId = 0;
				if (spec != null) {
					tmpLevel = spec.Level;
					tmpCompanyId = spec.CompanyId;
				}
				level = tmpLevel;
				companyId = tmpCompanyId;
			}

			/// <summary>
			/// Level comes from the server record itself; only the company id is looked up from the
			/// building spec, defaulting to 0.
			/// </summary>
			public BuildedNeedFacility(ProtocolParam.FacilityInfo facility) {
				this.facilityId = facility.facilityId;
				this.level = facility.level;
				this.townItemId = facility.townItemId;
				TownInstitutionSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec((int)facilityId);
				int tmpCompanyId = 0;
				if (spec != null) {
					tmpCompanyId = spec.CompanyId;
				}
				companyId = tmpCompanyId;
			}

			/// <summary>
			/// Field-by-field copy.
			/// </summary>
			public BuildedNeedFacility(BuildedNeedFacility needFacility) {
				facilityId = needFacility.facilityId;
				townItemId = needFacility.townItemId;
				companyId = needFacility.companyId;
				level = needFacility.level;
			}
			/// <summary>
			/// 会社IDに対応するFlightObjectを取得する
			/// </summary>
			/// <returns>The target flight object.</returns>
			public FlightObjectSpec GetTargetFlightObject() {
				// Company 0 means no flight object can match, so such facilities are dropped by
				// UpdateFlightObjectCategory before they reach the list.
				if (companyId == 0) {
					return null;
				}
				// Either need-facility column may name the company; when several specs match, the
				// first in the spec list's order wins.
				List<FlightObjectSpec> specList =
				  MonoBehaviourSingleton<ApplicationModel>.Instance.GetFlightObjectSpecList().FindAll(x => {
					return x.NeedFacilityId1 == companyId ||
					  x.NeedFacilityId2 == companyId; }
					);
				if (specList.Count < 1) {
					return null;
				}
				return specList[0];
			}

			/// <summary>
			/// Fixed-format block used by LogBuildedNeedFacilities.
			/// </summary>
			public string GetLog() {
				string returnString = "========= facilityId : " + facilityId + " ======\n";
				returnString += "| townitemId : " + townItemId + " \n";
				returnString += "| companyId : " + companyId + " \n";
				returnString += "| level : " + level + " \n";
				returnString += "=====================================\n";
				return returnString;
			}
		}

		/// <summary>
		/// デバック用のフラグ
		/// FlightObjectの情報を出力するか
		/// </summary>
		public static bool IsDebug = false;
		/// <summary>
		/// デバック用のフラグ
		/// SpecialFlightObjectの情報を出力するか
		/// </summary> 
		public static bool IsDebugDrawRoute = true;

		/// <summary>
		/// スタート時の処理
		/// </summary>
		private void Start()
		{
			// コールバック登録
			AddCueReceiver (Cue.Stream.HomeTownUI, this);

			// 初期化
			FlightControllers = new List<FlightObjectController>();
			RouteByDirection = new Dictionary<DIRECTION, KeyValuePair<Vector3, Vector3>> ();
			// Replaces the shared static list, dropping entries left from an earlier instance
			// before rebuilding it from current facility data on the next line.
			BuildedNeedFacilities = new List<BuildedNeedFacility> ();
			UpdateFlightObjectCategory ();
			// Reuses an existing CountDownTimer or adds one; it is cleared when flights are
			// switched off.
			timer = GetComponent<CountDownTimer>();
			if( timer == null )
			{
				timer = gameObject.AddComponent<CountDownTimer>();
			}
		}

		/// <summary>
		/// 削除前の処理
		/// </summary>
		private void OnDestroy() {
			// Empties and replaces the static prefab cache, so LoadFlightObject must run again
			// before a later manager can spawn anything; until then AddFlightObject returns early
			// because no ids are cached.
			Prefabs.Clear();
			Prefabs = new Dictionary<long, KeyValuePair<FlightObjectSpec, GameObject>> ();
			RemoveCueReceiver (this);
		}

		#region ICueReceiver implements

		/// <summary>
		/// 施設データを更新
		/// </summary>
		/// <param name="cue">Cue.</param>
		public void OnReceivedCue(HomeTownUICue cue) {
			// Built lazily on the first cue; only CheckFlightObject is dispatched, to
			// OnReceivedCue_CheckFlightObject.
			if (callBackTableHTUI == null) {
				callBackTableHTUI = new Cue.CallBackTable<HomeTownUICue>(){
					{HomeTownUICue.Id.CheckFlightObject, OnReceivedCue_CheckFlightObject},
				};
			}
			callBackTableHTUI.Execute(cue);
		}

		/// <summary>
		/// HomeTownUI側でカメラ移動したときの通知
		/// </summary>
		/// <param name="cue">Cue.</param>
		private void OnReceivedCue_CheckFlightObject(HomeTownUICue cue) {
			// The parameter must be a boxed bool; any other type, or null, makes this cast throw.
			bool isCheckFlight = (bool)cue.parameter;
			if( timer == null )
			{
				timer = gameObject.AddComponent<CountDownTimer>();
			}
			// False clears the timer and stops the current iteration of the spawn loop.
			if( !isCheckFlight )
			{
				timer.Clear ();
				if(routine != null){
					// Updateを止める
					StopCoroutine(routine);				
				}
			}
			else
			{
				// True stops any running loop before starting a new one, so repeated true cues
				// restart the wait instead of stacking loops.
				if(routine != null){
					StopCoroutine(routine);
				}
				routine = RoutineUpdate ();
				StartCoroutine (routine);
			}
		}
		#endregion

		#region 画面遷移時の処理

		private Cue.CallBackTable<HomeTownUICue> callBackTableHTUI;
		/// <summary>
		/// Holds the newest iteration of RoutineUpdate, because each iteration starts its successor
		/// and stores it here; that is what lets the cue handler stop the chain.
		/// </summary>
		private IEnumerator routine;
		private CountDownTimer timer;

		/// <summary>
		/// 呼び出し最終的にここに戻ってくればいい
		/// </summary>
		/// <returns>The update.</returns>
		private IEnumerator RoutineUpdate()
		{
			// ○secに一度の間隔でチェックする
			yield return new WaitForSeconds(waitTime);

			// 飛んでいる場合は待つ
			if (IsFlyingObject ()) {
				// Instead of looping, each iteration starts a fresh coroutine, stores it in
				// routine and ends. With waitTime 10, a new flight can only start at the first
				// 10-second check after the last one has left FlightControllers.
				routine = RoutineUpdate ();
				StartCoroutine (routine);
				yield break;
			}
			// ランダムでフライトオブジェクトを一つ選択する
			FlightObjectSpec selectObject = SelectFlightObject ();

			// 選択したものがなければRestart
			if (selectObject == null) {
				// No facility or no matching spec: try again after the next wait.
				routine = RoutineUpdate ();
				StartCoroutine (routine);
				yield break;
			}
			// AddFlightObject returns without spawning if the spec's prefab is not cached; the
			// loop continues either way.
			AddFlightObject (selectObject);
			routine = RoutineUpdate ();
			StartCoroutine (routine);
		}
		#endregion

		#region 静的メソッド

		/// <summary>
		/// FlightObjectManageがシーンを変えても残ってしまうので、データのメモリを保つ仕様になっています。
		/// </summary>
		/// <returns>The flight object.</returns>
		public static IEnumerator LoadFlightObject()
		{
			// Loads each spec's prefab in turn, waiting for each load before the next. Specs whose
			// asset comes back null are skipped, so their ids never enter Prefabs and cannot be
			// spawned.
			var loader = AssetLoader.Create();
			foreach(FlightObjectSpec model 
				in MonoBehaviourSingleton<ApplicationModel>.Instance.GetFlightObjectSpecList()){

				yield return loader.LoadAsync<GameObject>(
					AssetLoader.Type.HomeTownFlightObject, 
					model.AssetName
				);
				if( loader.GetAsset<GameObject>() == null ) {
					continue;
				}
				// Caches the prefab with its spec and rebuilds that spec's sprite names.
				UpdateObjectData(
					model.ObjectId, 
					model, 
					loader.GetAsset<GameObject>()
				);
			}
			// Runs once every spec has been processed.
			loader.UnLoadAll();
			// Debug output only when IsDebug is set.
			if( IsDebug ) {
				foreach (KeyValuePair<long,KeyValuePair<FlightObjectSpec,GameObject>> prefab in Prefabs) {
					LogFlightObjectSpecDetail (prefab.Value.Key);
				}
				LogSpriteNamesDetail ();
			}
		}

		/// <summary>
		/// フライトオブジェクトのデータを更新する
		/// </summary>
		/// <param name="ObjectId">Object identifier.</param>
		/// <param name="spec">Spec.</param>
		/// <param name="go">Go.</param>
		public static void UpdateObjectData(
			long ObjectId,
			FlightObjectSpec spec,
			GameObject go) {
			
			// Recreated when null.
			if (Prefabs == null) {
				Prefabs = new Dictionary<long, KeyValuePair<FlightObjectSpec, GameObject>> ();
			}
			KeyValuePair<FlightObjectSpec, GameObject> pair = 
				new KeyValuePair<FlightObjectSpec, GameObject>(spec, go);	
			// Inserts or overwrites by ObjectId; both branches rebuild the sprite names for the
			// spec.
			if (Prefabs.ContainsKey (ObjectId)) {
				Prefabs [ObjectId] = pair;
				UpdateSpriteNames (spec);
			} else {
				Prefabs.Add(ObjectId, pair );
				UpdateSpriteNames (spec);
			}
		}

		/// <summary>
		/// スーパーフライトオブジェクト全体のデータを更新する
		/// recacheStreamに施設データのストリームがきた時の処理
		/// </summary>
		public static void UpdateFlightObjectCategory() {
			// Uses the player's own facilities in their own town view, and the followed player's
			// facilities otherwise.
			List<ProtocolParam.FacilityInfo> facilities = 
				HomeTownSceneWorker.IsHomeTownViewTypeOwn() ? MonoBehaviourSingleton<ApplicationModel>.Instance.facilityInfo : MonoBehaviourSingleton<ApplicationModel>.Instance.followFacilityInfo;
			foreach (ProtocolParam.FacilityInfo facility in facilities) {
				// Only facilities with status 0 are counted; the rest are skipped.
				if (facility.status != 0) {
					continue;
				}
				// Sorts after each accepted add through the default isSort, and once more below in
				// case nothing was added.
				UpdateFlightObjectCategory(facility);
			}
			BuildedNeedFacilitiesSortByLevel ();
		}

		/// <summary>
		/// スーパーフライトオブジェクト全体のデータを更新する
		/// </summary>
		/// <param name="facility">Facility.</param>
		public static void UpdateFlightObjectCategory(ProtocolParam.FacilityInfo facility, bool isSort = true) {
			// Level is taken from the server record.
			UpdateFlightObjectCategory (new BuildedNeedFacility (facility), isSort);
		}

		/// <summary>
		/// スーパーフライトオブジェクト全体のデータを更新する
		/// </summary>
		/// <param name="facilityId">Facility identifier.</param>
		/// <param name="townItemId">Town item identifier.</param>
		public static void UpdateFlightObjectCategory(long facilityId, long townItemId, bool isSort = true) {
			// Level and company are looked up from the building spec.
			UpdateFlightObjectCategory (new BuildedNeedFacility(facilityId, townItemId), isSort);
		}

		/// <summary>
		/// スーパーフライトオブジェクト全体のデータを更新する
		/// </summary>
		/// <param name="needFacility">Need facility.</param>
		private static void UpdateFlightObjectCategory(BuildedNeedFacility needFacility, bool isSort = true) {
			if (needFacility == null) {
				return;
			}
			// A facility whose company has no flight spec is dropped and the list is left
			// unchanged.
			if (needFacility.GetTargetFlightObject () == null) {
				return;
			}
			// Recreated when null.
			if (BuildedNeedFacilities == null) {
				BuildedNeedFacilities = new List<BuildedNeedFacility> ();
			}
			// False when the facility was rejected for having townItemId 0.
			bool isUpdate = AddBuildedNeedFacilities (needFacility);
			// Sorts only when asked and when the list changed.
			if (!isSort || !isUpdate) {
				return;
			}
			BuildedNeedFacilitiesSortByLevel ();
		}

		/// <summary>
		/// スーパーフライトオブジェクトのデータを更新する
		/// </summary>
		/// <param name="needFacility">Need facility.</param>
		private static bool AddBuildedNeedFacilities(BuildedNeedFacility needFacility) {
			// Town item 0 is rejected, so such facilities never join the list.
			if (needFacility.townItemId == 0) {
				return false;
			}
			// Keeps one entry per town item: an upgraded facility on item 7 replaces its older
			// level 2 entry with the new level 3 one. The new entry goes to the end, so the list
			// stays unsorted until BuildedNeedFacilitiesSortByLevel runs.
			List<BuildedNeedFacility> facilities = BuildedNeedFacilities.FindAll(x => {
				return x.townItemId == needFacility.townItemId;
			});
			if (facilities.Count != 0) {
				foreach (BuildedNeedFacility tmpFacility in facilities) {
					BuildedNeedFacilities.Remove (tmpFacility);
				}
			}
			BuildedNeedFacilities.Add(needFacility);
			return true;
		}

		/// <summary>
		/// スーパーフライトオブジェクトのデータを更新する
		/// </summary>
		/// <param name="facilityId">Facility identifier.</param>
		public static void DeleteFlightObjectCategory(long facilityId) {
			// Nothing to remove from a missing or empty list.
			if (BuildedNeedFacilities == null) {
				return;
			}
			if (BuildedNeedFacilities.Count == 0) {
				return;
			}
			List<BuildedNeedFacility> facilities = BuildedNeedFacilities.FindAll(x => {
				return x.facilityId == facilityId;
			});
			if (facilities.Count == 0) {
				return;
			}
			// Removes only the first entry with this facility id; other entries with the same id
			// on different town items stay.
			BuildedNeedFacilities.Remove (facilities[0]);
		}

		/// <summary>
		/// 施設のレベル順にソート
		/// </summary>
		public static void BuildedNeedFacilitiesSortByLevel() {
			if (BuildedNeedFacilities == null) {
				return;
			}
			BuildedNeedFacilities.Sort(
				delegate(BuildedNeedFacility x, BuildedNeedFacility y) {
					// Returns y minus x, giving descending order: levels 1, 3, 2 become 3, 2, 1.
					// Ties keep no guaranteed order, since List.Sort is not stable.
					return -1 * (x.level - y.level);
				}
			);
		}
		#endregion

		#region FlightObject系
		/// <summary>
		/// フライトオブジェクトを選択する
		/// </summary>
		private FlightObjectSpec SelectFlightObject()
		{
			// Creates the list when missing, but there is nothing to choose yet.
			if (BuildedNeedFacilities == null) {
				BuildedNeedFacilities = new List<BuildedNeedFacility> ();
				return null;
			}
			if (BuildedNeedFacilities.Count < 1) {
				return null;
			}
			// デバック用ログ
			if( IsDebug ) {
				LogBuildedNeedFacilities ();
			}
			// 最初に最大レベルの施設を探す
			List<BuildedNeedFacility> bigLevelList = BuildedNeedFacilities.FindAll (x => {
				return x.level == BuildedNeedFacilities[0].level;
			});
			// For levels 3, 3, 1 two candidates remain, and Random.Range with an exclusive integer
			// upper bound picks index 0 or 1.
			int rand = 0;
			if (bigLevelList.Count > 1) {
				rand = Random.Range (0, bigLevelList.Count);
			}
			// The spec is looked up again from the current spec list rather than cached.
			return bigLevelList[rand].GetTargetFlightObject ();
		}

		/// <summary>
		/// フライトオブジェクトのスプライトの名前
		/// </summary>
		/// <param name="objectSpec">Object spec.</param>
		private static void UpdateSpriteNames(FlightObjectSpec objectSpec){
			// Groups the spec's sprite names by direction, in the order the sprite specs are
			// returned.
			List<FlightObjectSpriteSpec> specs = 
				MonoBehaviourSingleton<ApplicationModel>.Instance.GetFlightObjectSpriteSpecList(objectSpec.ObjectId);
			Dictionary<DIRECTION, List<string>> spriteNames = 
				new Dictionary<DIRECTION, List<string>>();
			// Removing first lets the Add below succeed when a spec is reloaded with an id already
			// present.
			SpriteNames.Remove (objectSpec.ObjectId);

			foreach (FlightObjectSpriteSpec spec in specs) {
				if (spriteNames.ContainsKey ((DIRECTION)spec.Direction)) {
					spriteNames [(DIRECTION)spec.Direction].Add  (spec.SpriteName);
				} else {
					List<string> sprites = new List<string> ();
					sprites.Add (spec.SpriteName);
					spriteNames.Add ((DIRECTION)spec.Direction, sprites);
				}
			}

			SpriteNames.Add (objectSpec.ObjectId, spriteNames);
		}

		/// <summary>
		/// リソース読み込みが終わったら呼ばれるので画面サイズなどはここでアップデートします
		/// </summary>
		/// <param name="center">Center.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		public void UpdateViewRange(Vector3 center, float width, float height) {
			// Stores the view area, which IsScreenOut also reads, then rebuilds the corner routes
			// for the new size.
			CenterPoint = center;
			EnableScreenWidth = width;
			EnableScreenHeight = height;
			UpdateRouteByPosition (width, height);
		}

		/// <summary>
		/// フライトオブジェクトを生成する
		/// </summary>
		/// <param name="spec">Spec.</param>
		public void AddFlightObject(FlightObjectSpec spec){
			// Null specs and specs whose prefab is not cached are ignored.
			if (spec == null) {
				return;
			}
			if (!Prefabs.ContainsKey(spec.ObjectId)) {
				return;
			}
			// The prefab is instanced under an empty wrapper child of AddedPlace, and the
			// controller goes on the wrapper, so later shader changes and the fade act on the
			// whole object.
			GameObject obj = NGUITools.AddChild(AddedPlace);
			NGUITools.AddChild(obj, Prefabs [spec.ObjectId].Value);
			FlightObjectController controller = obj.AddComponent<FlightObjectController>();
			// Returns without spawning anything if the controller could not be added.
			if (controller == null) {
				DestroyImmediate (obj);
				return;
			}
			// Applies currentShader with the shadow name list, then sets every sprite named Shadow
			// back to defaultShader, so shadows keep the normal shader.
			List<string> names = new List<string> (){ SHADOW_OBJECT_NAME };
			TownDrawSceneWorker.ChangeShader (obj, currentShader, true, names);
			foreach (UISprite sprite in obj.GetComponentsInChildren<UISprite>()) {
				if (sprite.name != SHADOW_OBJECT_NAME) {
					continue;
				}
				TownDrawSceneWorker.ChangeShader (sprite.gameObject, defaultShader, true, null);
			}
			// The route is built after the controller exists because CalculateRoute returns an
			// empty list for a null controller.
			controller.SetDetail(spec, CalculateRoute(controller, spec));
			// Routes the controller's completion back to FlightFinishedCallBack, which either
			// extends the flight or fades it out.
			controller.FlightFinishedCallBack = FlightFinishedCallBack;
			// -1 means the spec's sound type has no sound.
			int se = GetSe ((SE_TYPE)spec.SeType);
			if (se != -1) {
				SeHandler.Instance.Play(se);
			}
			controller.MoveStart();
			// While the controller stays in this list, RoutineUpdate will not spawn another
			// flight; CoFadeOut removes it.
			FlightControllers.Add (controller);

		}

		/// <summary>
		/// フライトオブジェクトを生成する
		/// </summary>
		/// <param name="ObjectId">Object identifier.</param>
		public void AddFlightObject(long ObjectId){
			// The first spec with this id is used; unknown ids spawn nothing.
			List<FlightObjectSpec> specs = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFlightObjectSpecList ();
			FlightObjectSpec spec = specs.Find (x => x.ObjectId == ObjectId);
			if (spec == null) {
				return;
			}
			AddFlightObject (spec);

		}

		#endregion
		#region Route計算系
		/// <summary>
		/// ルートの計算をする
		/// </summary>
		/// <returns>The route.</returns>
		private List<FlightObjectController.Route> CalculateRoute(FlightObjectController controller, FlightObjectSpec spec) {
			// A null controller yields an empty route list.
			List<FlightObjectController.Route> returnRoutes = new List<FlightObjectController.Route> ();
			if (controller == null) {
				return returnRoutes;
			}
			FlightObjectController.Route route = new FlightObjectController.Route ();
			// RandomSelectStartDirection can only return RIGHT_UP. The rotating branch below picks
			// its own start direction, so this one is used only for the straight path.
			route.Direction = RandomSelectStartDirection ();
			if (spec.IsRotateConsiderationProbability ()) {
				// Every leg of a rotating route gets its travel time from the same spec speed.
				returnRoutes = CalculateRotateRoute (controller, spec);
				foreach (FlightObjectController.Route r in returnRoutes) {
					r.CalculateTotalTime ((float)spec.Speed);
				}
				return returnRoutes;
			}
			// A straight flight is a single corner-to-corner leg; RIGHT_UP runs from the
			// bottom-left corner to the top-right one.
			route.StartPos = CalculateStartPos(route.Direction);
			route.EndPos = CalculateEndPos(route.Direction);
			route.CalculateTotalTime ((float)spec.Speed);
			returnRoutes.Add (route);
			return returnRoutes;
		}

		/// <summary>
		/// 回るルートを作る
		/// </summary>
		/// <param name="controller">Controller.</param>
		/// <param name="spec">Spec.</param>
		private List<FlightObjectController.Route> CalculateRotateRoute(FlightObjectController controller, FlightObjectSpec spec) {
			List<FlightObjectController.Route> returnRoutes = new List<FlightObjectController.Route> ();
			if (controller == null) {
				return returnRoutes;
			}
			FlightObjectController.Route route = new FlightObjectController.Route ();
			route.Direction = RandomSelectStartDirection ();
			// 始まりの方向から次にどの方向に行くかを取得
			List<DIRECTION> spaceTurnDirection = GetTurnDirection(route.Direction);
			// 何回転回るか
			int rotationCount = spec.GetRotateCount ();
		
			// The first leg's end is filled in when its first turn is computed.
			route.StartPos = CalculateStartPos(route.Direction);
			returnRoutes.Add (route);
		
			// 進んでいる方向が反転してる時の処理を記載
			DIRECTION prevDirection = route.Direction;
			DIRECTION nextDirection = route.Direction;
			// spaceTurnDirection holds four entries, so rotationCount must be at most four for the
			// index below to be valid.
			for (int i = 0; i < rotationCount; i++) {
				nextDirection = spaceTurnDirection[i];
				// Each clockwise diagonal pair yields the cardinal between them (RIGHT_UP to
				// RIGHT_DOWN gives RIGHT); any other pair returns prev and the turn is skipped.
				DIRECTION betweenDirection = GetBetweenDirection (prevDirection, nextDirection);
				if (prevDirection != betweenDirection) {
					Vector3 prevStartPos = CalculateStartPos(prevDirection);
					Vector3 prevEndPos = CalculateEndPos (prevDirection);
					Vector3 nextStartPos = CalculateStartPos(nextDirection);
					Vector3 nextEndPos = CalculateEndPos (nextDirection);
					// The turn happens where the straight corner-to-corner paths of the two
					// diagonals cross.
					Vector3 crossPoint = LineIntersect (prevStartPos, prevEndPos, nextStartPos, nextEndPos);
					// The crossing is nudged up by RotateGridAdjustment before being snapped to a
					// grid cell, as ScreenOutFlightPosition also does.
					GridPoint crossGridPoint = TownDrawSceneWorker.WorldToGridPoint(new Vector3 (crossPoint.x, crossPoint.y + RotateGridAdjustment));
					// The key offsets where the incoming leg ends and the value where the outgoing
					// leg starts; for RIGHT_UP to RIGHT_DOWN they are cell plus (0,3) and cell
					// plus (3,0).
					KeyValuePair<GridPoint, GridPoint> gridAdjustment = GetRotateGridAdjustmentValue (prevDirection, nextDirection);

					GridPoint flightEnd = new GridPoint(crossGridPoint.x + gridAdjustment.Key.x, crossGridPoint.y + gridAdjustment.Key.y);

					// 前までのルートを反映させる
					returnRoutes[returnRoutes.Count - 1].EndPos = TownDrawSceneWorker.GridToWorldPoint3(flightEnd);
					GridPoint nextFlightStart = new GridPoint(crossGridPoint.x + gridAdjustment.Value.x, crossGridPoint.y + gridAdjustment.Value.y);
					// 回転するルートを計算する
					FlightObjectController.Route rotateRoute = new FlightObjectController.Route ();
					rotateRoute.Direction = betweenDirection;
					// The turn segment bridges the two offset cells along the cardinal direction.
					rotateRoute.StartPos = returnRoutes[returnRoutes.Count - 1].EndPos;
					rotateRoute.EndPos = TownDrawSceneWorker.GridToWorldPoint3(nextFlightStart);
					returnRoutes.Add (rotateRoute);

					// 全ルートを計算する
					FlightObjectController.Route nextRoute = new FlightObjectController.Route ();
					// Only the leg after the final turn gets its corner end point; earlier legs
					// are closed by the next turn. With one rotation the route is RIGHT_UP leg,
					// RIGHT turn, then a RIGHT_DOWN leg to its corner.
					nextRoute.Direction = nextDirection;
					nextRoute.StartPos = rotateRoute.EndPos;
					// 回る回数がすきていたら
					if (i + 1 >= rotationCount) {
						nextRoute.EndPos = nextEndPos;
					}
					returnRoutes.Add (nextRoute);
				}
				// Advances even when a turn was skipped.
				prevDirection = spaceTurnDirection [i];
			}
			return returnRoutes;
		}

		/// <summary>
		/// 回転させるときに、宙づりにならないように元のグリッド番号から補正値を求める
		/// </summary>
		/// <returns>The rotate grid adjustment value.</returns>
		/// <param name="prev">Previous.</param>
		/// <param name="next">Next.</param>
		private KeyValuePair<GridPoint, GridPoint> GetRotateGridAdjustmentValue(DIRECTION prev, DIRECTION next) {
			// The four clockwise turns each get their own pair of grid offsets of
			// RotateGridAdjustment cells.
			if (prev == DIRECTION.RIGHT_UP && next == DIRECTION.RIGHT_DOWN) {
				return new KeyValuePair<GridPoint, GridPoint>(new GridPoint(0, RotateGridAdjustment), new GridPoint(RotateGridAdjustment, 0));
			}
			if (prev == DIRECTION.LEFT_DOWN && next == DIRECTION.LEFT_UP) {
				return new KeyValuePair<GridPoint, GridPoint>(new GridPoint(0, -RotateGridAdjustment), new GridPoint(-RotateGridAdjustment, 0));
			}
			if (prev == DIRECTION.RIGHT_DOWN && next == DIRECTION.LEFT_DOWN) {
				return new KeyValuePair<GridPoint, GridPoint>(new GridPoint(-RotateGridAdjustment, 0), new GridPoint(0, RotateGridAdjustment));
			}
			if (prev == DIRECTION.LEFT_UP && next == DIRECTION.RIGHT_UP) {
				return new KeyValuePair<GridPoint, GridPoint>(new GridPoint(RotateGridAdjustment, 0), new GridPoint(0, -RotateGridAdjustment));
			}
			// Any other pair falls back to the RIGHT_UP to RIGHT_DOWN offsets.
			return new KeyValuePair<GridPoint, GridPoint>(new GridPoint(0, RotateGridAdjustment), new GridPoint(RotateGridAdjustment, 0));
		}

		/// <summary>
		/// 線と線の交点を求める
		/// </summary>
		/// <returns>The intersect.</returns>
		/// <param name="origin1">Origin1.</param>
		/// <param name="direction1">Direction1.</param>
		/// <param name="origin2">Origin2.</param>
		/// <param name="direction2">Direction2.</param>
		private Vector3 LineIntersect(
			Vector3 origin1,
			Vector3 direction1,
			Vector3 origin2,
			Vector3 direction2) {
			// The direction parameters are second points on each line, not directions; each slope
			// is dy over dx between the two points. The lines must be neither vertical nor
			// parallel.
			Vector3 tmp = Vector3.zero;
			Vector3 target1 = origin1 - direction1;
			float a1 = target1.y / target1.x;
			Vector3 target2 = origin2 - direction2;
			float a2 = target2.y / target2.x;
			// Solves a1(x - x1) + y1 = a2(x - x2) + y2 for x. A line through (0,0) with slope 1
			// and one through (0,4) with slope -1 give x = (0 - 0 + 4 - 0) / 2 = 2, then y = 2; z
			// stays 0.
			tmp.x = (a1 * origin1.x - a2 * origin2.x + origin2.y - origin1.y) / (a1 - a2);
			tmp.y = a1 * (tmp.x - origin1.x) + origin1.y;
			return tmp;
		}

		/// <summary>
		/// 次の進む方向を求める
		/// </summary>
		/// <returns>The between direction.</returns>
		/// <param name="prev">Previous.</param>
		/// <param name="next">Next.</param>
		private DIRECTION GetBetweenDirection(DIRECTION prev, DIRECTION next) {
			// Only the four clockwise diagonal turns have a cardinal in between.
			if (prev == DIRECTION.RIGHT_UP && next == DIRECTION.RIGHT_DOWN) {
				return DIRECTION.RIGHT;
			}
			if (prev == DIRECTION.RIGHT_DOWN && next == DIRECTION.LEFT_DOWN) {
				return DIRECTION.DOWN;
			}
			if (prev == DIRECTION.LEFT_DOWN && next == DIRECTION.LEFT_UP) {
				return DIRECTION.LEFT;
			}
			if (prev == DIRECTION.LEFT_UP && next == DIRECTION.RIGHT_UP) {
				return DIRECTION.UP;
			}
			// Other pairs return prev, which CalculateRotateRoute treats as no turn.
			return prev;
		}

		/// <summary>
		/// 次にどの方向に行くか
		/// </summary>
		/// <returns>The go next direction.</returns>
		/// <param name="direction">Direction.</param>
		private List<DIRECTION> GetTurnDirection(DIRECTION direction) {
			// Rotates the clockwise diagonal list so it begins after the given direction and ends
			// with it: LEFT_DOWN gives LEFT_UP, RIGHT_UP, RIGHT_DOWN, LEFT_DOWN. A direction not
			// in the list gives index -1, so all four are returned in base order.
			List<DIRECTION> baseDirection = new List<DIRECTION> ()
			{ 
				DIRECTION.RIGHT_UP,
				DIRECTION.RIGHT_DOWN,
				DIRECTION.LEFT_DOWN,
				DIRECTION.LEFT_UP 
			};
			List<DIRECTION> tmpDirection = new List<DIRECTION> ();
			int index = baseDirection.FindIndex (x => {
				return x == direction;
			});
			for(int i = index + 1; i < baseDirection.Count; i++){
				tmpDirection.Add (baseDirection [i]);
			}
			if (index == baseDirection.Count) {
				index = baseDirection.Count - 1;
			}
			for(int i = 0; i <= index; i++){
				tmpDirection.Add (baseDirection [i]);
			}
			if( IsDebug ) {
				string returnPhrase = "====== GetTrunDirection StartDirection => " + direction + "=====\n";
				foreach (DIRECTION d in tmpDirection) {
					returnPhrase += "== " + d + "\n";
				}
				Debug.Log ("|||||| " + returnPhrase);
			}
			return tmpDirection;
		}
		
		/// <summary>
		/// ランダムで移動経路を決定する
		/// </summary>
		/// <returns>The start direction.</returns>
		private DIRECTION RandomSelectStartDirection(){
			// The list has one entry, so Random.Range(0, 1) returns 0 and the result is RIGHT_UP.
			List<DIRECTION> directionList = new List<DIRECTION> ()
			{ 
				DIRECTION.RIGHT_UP 
			};
			int randomRange = Random.Range( 0, directionList.Count );
			// Guards the index in case the range ever reaches the list length.
			if ( directionList.Count <= randomRange ) {
				return DIRECTION.RIGHT_UP; 
			}
			return directionList[randomRange];
		}

		/// <summary>
		/// 始まりのPosを計算する
		/// </summary>
		/// <returns>The start position.</returns>
		/// <param name="direction">Direction.</param>
		private Vector3 CalculateStartPos(DIRECTION direction)
		{
			// With no camera assigned, a fixed fallback point is returned instead of reading the
			// route table.
			if ( viewCamera == null ) {
				Debug.Log ("||| Camera 未設定");
				return new Vector3( -1136f, -640f );
			}
			// RouteByDirection must already hold this direction, which UpdateViewRange provides
			// for the four diagonals.
			return RouteByDirection[direction].Key;
		}

		/// <summary>
		/// 終わりのPosを計算する
		/// </summary>
		/// <returns>The end position.</returns>
		/// <param name="direction">Direction.</param>
		private Vector3 CalculateEndPos( DIRECTION direction ) {
			// Unlike CalculateStartPos this does not check the camera; it also reads the table
			// filled by UpdateViewRange.
			return RouteByDirection[direction].Value;
		}

		/// <summary>
		/// 現在のカメラで見える範囲から方向に対応するVectorの配列を求める
		/// </summary>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		private void UpdateRouteByPosition(float width, float height){
			// Fills only the four diagonal keys, adding them on the first call and overwriting
			// them afterwards.
			if (RouteByDirection == null) {
				RouteByDirection = new Dictionary<DIRECTION, KeyValuePair<Vector3, Vector3>> ();
			}
			if (!RouteByDirection.ContainsKey (DIRECTION.RIGHT_UP)) {
				RouteByDirection.Add (DIRECTION.RIGHT_UP, GetRouteByPosition (DIRECTION.RIGHT_UP, width, height));
			} else {
				RouteByDirection[DIRECTION.RIGHT_UP] =  GetRouteByPosition (DIRECTION.RIGHT_UP, width, height);
			}
			if (!RouteByDirection.ContainsKey (DIRECTION.LEFT_UP)) {
				RouteByDirection.Add (DIRECTION.LEFT_UP, GetRouteByPosition (DIRECTION.LEFT_UP, width, height));
			} else {
				RouteByDirection[DIRECTION.LEFT_UP] =  GetRouteByPosition (DIRECTION.LEFT_UP, width, height);
			}
			if (!RouteByDirection.ContainsKey (DIRECTION.RIGHT_DOWN)) {
				RouteByDirection.Add (DIRECTION.RIGHT_DOWN, GetRouteByPosition (DIRECTION.RIGHT_DOWN, width, height));
			} else {
				RouteByDirection[DIRECTION.RIGHT_DOWN] =  GetRouteByPosition (DIRECTION.RIGHT_DOWN, width, height);
			}
			if (!RouteByDirection.ContainsKey (DIRECTION.LEFT_DOWN)) {
				RouteByDirection.Add (DIRECTION.LEFT_DOWN, GetRouteByPosition (DIRECTION.LEFT_DOWN, width, height));
			} else {
				RouteByDirection[DIRECTION.LEFT_DOWN] =  GetRouteByPosition (DIRECTION.LEFT_DOWN, width, height);
			}
		}

		/// <summary>
		/// 方向に対応したVectorを求める
		/// この値なのは、たまたまPositionの正負が絶対にかみ合わなかったためでnguiで画面の大きさによって500,100あたりを調整する必要がある。Front.prefabに設置
		/// </summary>
		/// <returns>The route by position.</returns>
		/// <param name="direction">Direction.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		private KeyValuePair<Vector3, Vector3> GetRouteByPosition(DIRECTION direction, float width, float height) {
			// Corners lie 65% of the width left and right of the center and 45% of the height
			// above and below it. With center 0, width 1000 and height 600 that is x = ±650 and y
			// = ±270, beyond IsScreenOut's ±550 horizontally but inside its ±330 vertically.
			float leftRatio = 0.65f;
			float rightRatio = 0.65f;
			float topRatio = 0.45f;
			float bottomRatio = 0.45f;
			GridPoint upLeft = TownDrawSceneWorker.WorldToGridPoint(
				new Vector3(CenterPoint.x - width * leftRatio, CenterPoint.y + height * topRatio)
			);
			GridPoint downLeft = TownDrawSceneWorker.WorldToGridPoint(
				new Vector3(CenterPoint.x - width * leftRatio, CenterPoint.y - height * bottomRatio)
			);
			GridPoint upRight = TownDrawSceneWorker.WorldToGridPoint(
				new Vector3(CenterPoint.x + width * rightRatio, CenterPoint.y + height * topRatio)
			);
			GridPoint downRight = TownDrawSceneWorker.WorldToGridPoint(
				new Vector3(CenterPoint.x + width * rightRatio, CenterPoint.y - height * bottomRatio)
			);

			// Up routes force the end cell to share a grid coordinate with the start cell
			// (upRight.x for RIGHT_UP, downRight.y for LEFT_UP), so each leg moves along a single
			// grid axis, the same axis ScreenOutFlightPosition later extends.
			if (direction == DIRECTION.RIGHT_UP || direction == DIRECTION.LEFT_UP) {
				
				if (downLeft.x != upRight.x) {
					upRight.x = downLeft.x;
				}
				if (upLeft.y != downRight.y) {
					downRight.y = upLeft.y;
				}
			} else if (direction == DIRECTION.RIGHT_DOWN || direction == DIRECTION.LEFT_DOWN) {
				if (downLeft.x != upRight.x) {
					downLeft.x = upRight.x;
				}
				if (upLeft.y != downRight.y) {
					upLeft.y = downRight.y;
				}
			}

			// Converts the snapped corners back to world positions.
			Vector3 posUpLeft = TownDrawSceneWorker.GridToWorldPoint3(upLeft);
			Vector3 posDownLeft = TownDrawSceneWorker.GridToWorldPoint3(downLeft);
			Vector3 posUpRight = TownDrawSceneWorker.GridToWorldPoint3(upRight);
			Vector3 posDownRight = TownDrawSceneWorker.GridToWorldPoint3(downRight);

			// Each pair is start corner then end corner: RIGHT_UP runs bottom-left to top-right,
			// and LEFT_UP runs bottom-right to top-left.
			if (direction == DIRECTION.RIGHT_UP) {
				return new KeyValuePair<Vector3, Vector3>(posDownLeft, posUpRight);
			}
			if (direction == DIRECTION.LEFT_UP) {
				return new KeyValuePair<Vector3, Vector3>(posDownRight, posUpLeft);
			}
			if (direction == DIRECTION.RIGHT_DOWN) {
				return new KeyValuePair<Vector3, Vector3>(posUpLeft, posDownRight);
			}
			if (direction == DIRECTION.LEFT_DOWN) {
				return new KeyValuePair<Vector3, Vector3>(posUpRight, posDownLeft);
			}
			// Cardinal directions fall back to the RIGHT_UP corners.
			return new KeyValuePair<Vector3, Vector3>(posDownLeft, posUpRight);
		}

		/// <summary>
		/// 画面外にでたかどうか center誤差調整用のoffsetを見ている
		/// </summary>
		/// <returns><c>true</c>, if out was screened, <c>false</c> otherwise.</returns>
		/// <param name="pos">Position.</param>
		private bool IsScreenOut(Vector3 pos) {
			// Bounds are 55% of the stored width and height around CenterPoint; with center 0 and
			// width 1000 anything left of -550 or right of 550 is out.
			double limitLeft = CenterPoint.x + EnableScreenWidth * -0.55;
			double limitRight = CenterPoint.x + EnableScreenWidth * 0.55;
			double limitUp = CenterPoint.y + EnableScreenHeight * 0.55;
			double limitDown = CenterPoint.y + EnableScreenHeight * -0.55;
			if( pos.x < limitLeft) {
				return true;
			}
			if( pos.x > limitRight) {
				return true;
			}
			if( pos.y > limitUp) {
				return true;
			}
			if( pos.y < limitDown) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// 画面外にでるときの位置まで進む
		/// GetDistanceを何度かためそうだすと画面外は超えるため
		/// </summary>
		/// <returns>The screen out flight position.</returns>
		/// <param name="direction">Direction.</param>
		/// <param name="pos">Position.</param>
		private Vector3 ScreenOutFlightPosition(DIRECTION direction, Vector3 pos) {
			// Nudged up by RotateGridAdjustment before snapping, like the turn crossings, then
			// moved 5 cells along the single grid axis that this direction travels.
			pos = new Vector3(pos.x, pos.y + RotateGridAdjustment);
			GridPoint currentGridIndex = TownDrawSceneWorker.WorldToGridPoint (pos);
			if (direction == DIRECTION.LEFT_UP) {
				currentGridIndex.x -= 5;
			} else if (direction == DIRECTION.LEFT_DOWN) {
				currentGridIndex.y += 5;
			} else if (direction == DIRECTION.RIGHT_UP) {
				currentGridIndex.y -= 5;
			} else if (direction == DIRECTION.RIGHT_DOWN) {
				currentGridIndex.x += 5;
			}
			return TownDrawSceneWorker.GridToWorldPoint3(currentGridIndex);
		}

		/// <summary>
		/// 画面外にでなかったら、画面外にでるように進む
		/// 画面外に出たらフェードアウトさせる
		/// 画面外になるところは調整している
		/// </summary>
		/// <param name="go">Go.</param>
		/// <param name="route">Route.</param>
		private void FlightFinishedCallBack(GameObject go, FlightObjectController.Route route){
			// Tests the object's current local position, not route.EndPos.
			FlightObjectController controller = go.GetComponent<FlightObjectController>();
			// Still on screen: a leg is added from the finished end point, 5 cells further in the
			// same direction and at the spec's speed, instead of fading.
			if (!IsScreenOut(go.transform.localPosition)) {
				FlightObjectController.Route outRoute = new FlightObjectController.Route ();
				outRoute.Direction = route.Direction;
				outRoute.StartPos = route.EndPos;
				outRoute.EndPos = ScreenOutFlightPosition (route.Direction, route.EndPos);
				outRoute.CalculateTotalTime ((float)controller.spec.Speed);
				controller.AddRoute (outRoute);
				return;
			}
			// Off screen: fade and destroy.
			FadeOutAnimation( controller );
		}


		/// <summary>
		/// フェードアウトさせてフライトオブジェクトから削除する
		/// </summary>
		/// <param name="controller">Object for change.</param>
		private void FadeOutAnimation(FlightObjectController controller) {
			StartCoroutine(CoFadeOut(controller));
		}

		/// <summary>
		/// フェードアウトの処理
		/// </summary>
		/// <returns>The fade out.</returns>
		/// <param name="controller">Controller.</param>
		private IEnumerator CoFadeOut(FlightObjectController controller)
		{
			// Waits one frame before removing the controller, so removal happens outside the
			// callback that raised it.
			yield return null;
			// Removed before the fade ends, so the spawn loop may start a new flight while this
			// one is still fading.
			FlightControllers.Remove (controller);
			// Fades to alpha 0 over FadeoutDuration, then the object is destroyed once that time
			// has passed.
			TweenAlpha.Begin(controller.gameObject, FadeoutDuration, 0f);
			yield return new WaitForSeconds(FadeoutDuration);
			Destroy(controller.gameObject);
		}

		/// <summary>
		/// すでに飛んでいるオブジェクトがあるか
		/// </summary>
		/// <returns><c>true</c>, if flying object was ised, <c>false</c> otherwise.</returns>
		private bool IsFlyingObject() {
			// True while any flight is still listed; RoutineUpdate uses it to allow only one at a
			// time.
			return FlightControllers.Count >= 1;
		}
		#endregion

		#region SE関係
		/// <summary>
		/// SEのIndexを返す
		/// </summary>
		/// <returns>The se.</returns>
		/// <param name="type">Type.</param>
		public static int GetSe(SE_TYPE type) {
			// Fixed sound indices per type; -1 means no sound.
			if (type == SE_TYPE.AIRPLANE) {
				return 206;
			} else if (type == SE_TYPE.HELICOPTER) {
				return 117;
			}
			return -1;
		}

		/// <summary>
		/// 全てのSEをとめる
		/// </summary>
		public static void StopAllSe() {
			// Stops both indices GetSe can return, so the two methods must stay in step.
			SeHandler.Stop (206);
			SeHandler.Stop (117);
		}

		#endregion

		// === シェーダー関連 ===
		/// <summary>
		/// 現在のシェーダー
		/// </summary>
		private Shader currentShader;

		/// <summary>
		/// 通常のシェーダー
		/// </summary>
		private Shader defaultShader;

		/// <summary>
		/// グレースケールのシェーダー
		/// </summary>
		private Shader grayScaleShader;

		/// <summary>
		/// シェーダーを設定
		/// </summary>
		public void SetShaders (
			Shader defaultShader, 
			Shader grayScaleShader) {
			// currentShader is not set here; only ChangeFlightObjectShader sets it, while
			// AddFlightObject uses defaultShader for shadows.
			this.defaultShader = defaultShader;
			this.grayScaleShader = grayScaleShader;
		}
		
		/// <summary>
		/// フライトオブジェクトのシェーダーを切り替え
		/// </summary>
		public void ChangeFlightObjectShader (
			Shader shader
		) {
			// New flights use the stored shader in AddFlightObject.
			if( currentShader != shader ) {
				currentShader = shader;
			}
			List<string> names = new List<string> (){ SHADOW_OBJECT_NAME };
			// Applies the shader to every flight already in the air, with the shadow name list
			// passed as in AddFlightObject.
			foreach (var controller in FlightControllers) {
				TownDrawSceneWorker.ChangeShader( 
					controller.gameObject, 
					currentShader, 
					true, 
					names 
				);
			}
		}

		#region 削除するメソッド

		/// <summary>
		/// 全ての飛行物を削除する
		/// </summary>
		public void DeleteAllFlightObjects() {
			// Replaces the static facility list only when one exists, so SelectFlightObject finds
			// nothing until facilities are added again.
			if (BuildedNeedFacilities != null) {
				BuildedNeedFacilities = new List<BuildedNeedFacility>();
			}
			// Destroys every listed flight at once, without a fade, then starts a fresh list; the
			// spawn loop itself keeps running.
			if (FlightControllers != null) {
				foreach (FlightObjectController controller in FlightControllers) {
					Destroy(controller.gameObject);
				}
				FlightControllers = new List<FlightObjectController>();
			}
		}
		#endregion

		#region -- ログ --
		/// <summary>
		/// 飛行オブジェクトのスプライトを取得するためのスプライトの名前データを出力
		/// </summary>
		private static void LogSpriteNamesDetail() {
			// Builds a text dump of SpriteNames grouped by object id, then by direction.
			string returnPharase = "================LogSpriteNamesDetail======================\n";
			foreach (KeyValuePair<long,Dictionary<DIRECTION,List<string>>> pair in SpriteNames) {
				returnPharase += "======================================\n";
				returnPharase += "||| ObjectID :" + pair.Key + "\n";
				foreach (KeyValuePair<DIRECTION, List<string>> pair2 in pair.Value) {
					returnPharase += "~~~~~~~~~~\n";
					returnPharase += "Direction :" + pair2.Key + "\n";
					foreach (string s in pair2.Value) {
						returnPharase += s +"\n";
					}
					returnPharase += "~~~~~~~~~~\n";
				}
				returnPharase += "======================================\n";
			}
		}

		/// <summary>
		/// 飛行オブジェクトのデータをデバック出力
		/// </summary>
		/// <returns>The flight object spec detail.</returns>
		/// <param name="spec">Spec.</param>
		private static string LogFlightObjectSpecDetail(FlightObjectSpec spec) {
			// A null spec yields a fixed message instead of details.
			string returnPhrase = string.Empty;
			if (spec == null) {
				return "不正データ";
			}
			returnPhrase += "======================================\n";
			returnPhrase += "||| ID : " + spec.ObjectId + " AssetName : " + spec.AssetName + " Speed" + spec.Speed + "\n";
			returnPhrase += "Rotate" + spec.Rotate + " NeedFacilityId1 : " + spec.NeedFacilityId1 + " NeedFacilityId2 : " + spec.NeedFacilityId2 + " RotateAngle : " + spec.RotateAngle + "\n";
			returnPhrase += "======================================\n";
			return returnPhrase;
		}

		/// <summary>
		/// 最後に調査する施設のデータをデバック出力
		/// </summary>
		private static void LogBuildedNeedFacilities() {
			// Builds one GetLog block per facility, in current list order.
			string returnPhrase = "================= BuildedNeedFacilities ===============\n";
			foreach (BuildedNeedFacility facility in BuildedNeedFacilities) {
				returnPhrase += facility.GetLog () + " \n";
			}
		}
		#endregion
	}
}
