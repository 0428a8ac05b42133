/*
 * Loads both teams' uniform and logo appearance data, builds per-player appearance records from
 * the scene data, and instantiates every character (ball, umpires, managers, coaches, bench
 * figures, fielders, runners, pitcher, batter, catcher), parked at a standby position until the
 * playback scene uses them. A full setup runs BeginSetup → CoBeginSetup, which expects
 * CoLoadTeamLogoResources to have already assigned homeAppearanceData and visitorAppearanceData,
 * because uniform loading and appearance records dereference them. Each character's look is
 * reduced to a Visual key from throwing or batting hand, pants hem and body type, and that key
 * selects a PC or mobile prefab name. Pitcher, catcher and batter keep one instance per Visual and
 * toggle between them, while fielders and runners draw from per-Visual pools in which
 * Visual.Invalid marks a free entry. Several coroutines hand their result back through the shared
 * currentBehavior field, so only one setup coroutine may run at a time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix {

/// <summary>
/// Baseballのプレイヤー周りのリソースを管理するクラス
/// </summary>
public class BaseballPlayerResources : MonoBehaviour 
{
	/// <summary>
	/// Awake moves this marker to ConstBaseballScene.StandByPosition. Each character is placed at
	/// its position after set-up, and the current bat instance is parented under it.
	/// </summary>
	[SerializeField]
	private GameObject standbyPosition;

	/// <summary>
	/// Assigned only in CoLoadTeamLogoResources, as an Instantiate copy of the loaded asset, so
	/// home and visitor can hold different logos and uniforms; OnDestroy calls UnloadAssets on it.
	/// </summary>
	public BaseballTeamAppearanceData homeAppearanceData { get; private set; }	//ホーム側プレイヤーアピアランス情報参照用
	public BaseballTeamAppearanceData visitorAppearanceData { get; private set; } //ビジター側プレイヤーアピアランス情報参照用
	/// <summary>
	/// Keyed by PlayerId and filled by InitializeAppearanceData. The CoSetup methods index these
	/// directly, so a player with no entry throws KeyNotFoundException there.
	/// </summary>
	private Dictionary<long, BaseballPersonalAppearanceData> homePersonalAppearanceData;	//パーソナルアピアランス情報
	private Dictionary<long, BaseballPersonalAppearanceData> visitorPersonalAppearanceData;	//パーソナルアピアランス情報
	/// <summary>
	/// Each list holds exactly two entries after InitializeAppearanceData: index 0 built from
	/// Coach1BCardId and index 1 from Coach3BCardId. CoSetupCoach depends on that order.
	/// </summary>
	private List<BaseballBenchAppearanceData> homeCoachAppearanceData;	//ベンチコーチ情報参照用
	private List<BaseballBenchAppearanceData> visitorCoachAppearanceData;	//ベンチコーチ情報参照用
	/// <summary>
	/// Points at either characterMobilePrefabList or characterWindowsPrefabList, chosen in
	/// CoLoadAllResources; it is null until then, so no character can be instantiated before that
	/// call.
	/// </summary>
	private Dictionary<Visual, string> characterPrefabList;
	/// <summary>
	/// Created in CoLoadAllResources as the "CharacterList" child of this object; active
	/// characters, props and shadow projectors are parented here.
	/// </summary>
	private GameObject parentObject;			//プレファブ生成時の親オブジェクト
	/// <summary>
	/// The "ReserveList" child placed 10000 units above this object; sleeping pooled characters are
	/// parked under it, out of view.
	/// </summary>
	private GameObject reserveParentObject;		//プレファブ予備用オブジェクト
	/// <summary>
	/// Not loaded from assets: the BaseballPlayerNameplate object found under the scene's UI root
	/// is cloned once per role in SetNamePlate.
	/// </summary>
	private GameObject playerNameplatePrefab;	// 選手名板UIプレハブ参照用.
	/// <summary>
	/// Null on PC when neither night game nor HS stadium applies, and in that case no character
	/// gets a projector shadow on PC.
	/// </summary>
	private GameObject playerProjectorPrefab;   // プロジェクター用プレハブ.
	/// <summary>
	/// Only loaded on mobile; on PC it is null and SetupShadow never uses it.
	/// </summary>
	private GameObject playerTinyShadowPrefab;  // モバイル用簡易シャドウプレハブ.
	/// <summary>
	/// One nameplate object per role, created lazily by SetNamePlate and reused for whatever
	/// behavior next takes that role. Recreated empty on every CoLoadAllResources.
	/// </summary>
	private Dictionary<ConstBaseballScene.Role, GameObject> namePlateList;	// 現在シーンにいる選手の分
	/// <summary>
	/// Output slot for the instantiate coroutines: callers clear it, start the coroutine, then read
	/// the behavior it left here. GetInstanceFromReserveList treats null as "nothing found yet".
	/// </summary>
	private BaseballBehavior currentBehavior;	//セットした人格
	/// <summary>
	/// Chosen in CoLoadAllResources to match characterPrefabList; used for every load and unload
	/// through BaseballAssetBundleManager.
	/// </summary>
	private AssetLoader.Type characterAssetType;

	/// <summary>
	/// Card ids passed to ApplicationModel.Instance.GetPlayerSpec to build the two base-coach
	/// appearance records for each team.
	/// </summary>
	private const int Coach1BCardId = 100001;	// 一塁側コーチカードID.
	private const int Coach3BCardId = 100002;	// 三塁側コーチカードID.

	#region 初期化
	/// <summary>
	/// PC prefab names. Every Visual except Invalid has an entry, so looking up Visual.Invalid here
	/// throws KeyNotFoundException.
	/// </summary>
	private Dictionary<Visual, string> characterWindowsPrefabList = new Dictionary<Visual, string>() 
	{
		{ Visual.PitcherRightLong,  "BaseballCharacter_PitcherR_long" },
		{ Visual.PitcherRightShort, "BaseballCharacter_PitcherR_short" },
		{ Visual.PitcherLeftLong,   "BaseballCharacter_PitcherL_long" },
		{ Visual.PitcherLeftShort,  "BaseballCharacter_PitcherL_short" },
		{ Visual.PitcherRightLongF,  "BaseballCharacter_PitcherR_long_F" },
		{ Visual.PitcherRightShortF, "BaseballCharacter_PitcherR_short_F" },
		{ Visual.PitcherLeftLongF,   "BaseballCharacter_PitcherL_long_F" },
		{ Visual.PitcherLeftShortF,  "BaseballCharacter_PitcherL_short_F" },
		{ Visual.PitcherRightLongS,  "BaseballCharacter_PitcherR_long_S" },
		{ Visual.PitcherRightShortS, "BaseballCharacter_PitcherR_short_S" },
		{ Visual.PitcherLeftLongS,   "BaseballCharacter_PitcherL_long_S" },
		{ Visual.PitcherLeftShortS,  "BaseballCharacter_PitcherL_short_S" },
		{ Visual.BatterRightLong,   "BaseballCharacter_BatterR_long" },
		{ Visual.BatterRightShort,  "BaseballCharacter_BatterR_short" },
		{ Visual.BatterLeftLong,    "BaseballCharacter_BatterL_long" },
		{ Visual.BatterLeftShort,   "BaseballCharacter_BatterL_short" },
		{ Visual.BatterRightLongF,  "BaseballCharacter_BatterR_long_F" },
		{ Visual.BatterRightShortF, "BaseballCharacter_BatterR_short_F" },
		{ Visual.BatterLeftLongF,   "BaseballCharacter_BatterL_long_F" },
		{ Visual.BatterLeftShortF,  "BaseballCharacter_BatterL_short_F" },
		{ Visual.BatterRightLongS,  "BaseballCharacter_BatterR_long_S" },
		{ Visual.BatterRightShortS, "BaseballCharacter_BatterR_short_S" },
		{ Visual.BatterLeftLongS,   "BaseballCharacter_BatterL_long_S" },
		{ Visual.BatterLeftShortS,  "BaseballCharacter_BatterL_short_S" },
		{ Visual.CatcherRightLong,  "BaseballCharacter_CatcherR_long" },
		{ Visual.CatcherRightShort, "BaseballCharacter_CatcherR_short" },
		{ Visual.CatcherLeftLong,   "BaseballCharacter_CatcherL_long" },
		{ Visual.CatcherLeftShort,  "BaseballCharacter_CatcherL_short" },
		{ Visual.FielderRightLong,  "BaseballCharacter_FielderR_long" },
		{ Visual.FielderRightShort, "BaseballCharacter_FielderR_short" },
		{ Visual.FielderLeftLong,   "BaseballCharacter_FielderL_long" },
		{ Visual.FielderLeftShort,  "BaseballCharacter_FielderL_short" },
		{ Visual.Umpire,            "BaseballCharacter_Umpire01" },
		{ Visual.UmpireField,       "BaseballCharacter_Umpire02" },
		{ Visual.RunnerLong,        "BaseballCharacter_Runner_long" },
		{ Visual.RunnerShort,       "BaseballCharacter_Runner_short" },
		{ Visual.Manager,           "BaseballCharacter_Manager" },
		{ Visual.Coach,             "BaseballCharacter_Coach" },
		{ Visual.BenchShort,        "BaseballCharacter_Bench_short" },
		{ Visual.BenchLong,         "BaseballCharacter_Bench_long" },
	};

	/// <summary>
	/// Mobile prefab names with LOD suffixes; on mobile RunnerLong and RunnerShort both resolve to
	/// the same short runner prefab.
	/// </summary>
	private Dictionary<Visual, string> characterMobilePrefabList = new Dictionary<Visual, string> 
	{
		{ Visual.PitcherRightLong,  "BaseballCharacter_PitcherR_long_mobile_LOD1" },
		{ Visual.PitcherRightShort, "BaseballCharacter_PitcherR_short_mobile_LOD1" },
		{ Visual.PitcherLeftLong,   "BaseballCharacter_PitcherL_long_mobile_LOD1" },
		{ Visual.PitcherLeftShort,  "BaseballCharacter_PitcherL_short_mobile_LOD1" },
		{ Visual.PitcherRightLongF,  "BaseballCharacter_PitcherR_long_F_mobile_LOD1" },
		{ Visual.PitcherRightShortF, "BaseballCharacter_PitcherR_short_F_mobile_LOD1" },
		{ Visual.PitcherLeftLongF,   "BaseballCharacter_PitcherL_long_F_mobile_LOD1" },
		{ Visual.PitcherLeftShortF,  "BaseballCharacter_PitcherL_short_F_mobile_LOD1" },
		{ Visual.PitcherRightLongS,  "BaseballCharacter_PitcherR_long_S_mobile_LOD1" },
		{ Visual.PitcherRightShortS, "BaseballCharacter_PitcherR_short_S_mobile_LOD1" },
		{ Visual.PitcherLeftLongS,   "BaseballCharacter_PitcherL_long_S_mobile_LOD1" },
		{ Visual.PitcherLeftShortS,  "BaseballCharacter_PitcherL_short_S_mobile_LOD1" },
		{ Visual.BatterRightLong,   "BaseballCharacter_BatterR_long_mobile_LOD1" },
		{ Visual.BatterRightShort,  "BaseballCharacter_BatterR_short_mobile_LOD1" },
		{ Visual.BatterLeftLong,    "BaseballCharacter_BatterL_long_mobile_LOD1" },
		{ Visual.BatterLeftShort,   "BaseballCharacter_BatterL_short_mobile_LOD1" },
		{ Visual.BatterRightLongF,  "BaseballCharacter_BatterR_long_F_mobile_LOD1" },
		{ Visual.BatterRightShortF, "BaseballCharacter_BatterR_short_F_mobile_LOD1" },
		{ Visual.BatterLeftLongF,   "BaseballCharacter_BatterL_long_F_mobile_LOD1" },
		{ Visual.BatterLeftShortF,  "BaseballCharacter_BatterL_short_F_mobile_LOD1" },
		{ Visual.BatterRightLongS,  "BaseballCharacter_BatterR_long_S_mobile_LOD1" },
		{ Visual.BatterRightShortS, "BaseballCharacter_BatterR_short_S_mobile_LOD1" },
		{ Visual.BatterLeftLongS,   "BaseballCharacter_BatterL_long_S_mobile_LOD1" },
		{ Visual.BatterLeftShortS,  "BaseballCharacter_BatterL_short_S_mobile_LOD1" },
		{ Visual.CatcherRightLong,  "BaseballCharacter_CatcherR_long_mobile_LOD2" },
		{ Visual.CatcherRightShort, "BaseballCharacter_CatcherR_short_mobile_LOD2" },
		{ Visual.CatcherLeftLong,   "BaseballCharacter_CatcherL_long_mobile_LOD2" },
		{ Visual.CatcherLeftShort,  "BaseballCharacter_CatcherL_short_mobile_LOD2" },
		{ Visual.FielderRightLong,  "BaseballCharacter_FielderR_long_mobile_LOD2" },
		{ Visual.FielderRightShort, "BaseballCharacter_FielderR_short_mobile_LOD2" },
		{ Visual.FielderLeftLong,   "BaseballCharacter_FielderL_long_mobile_LOD2" },
		{ Visual.FielderLeftShort,  "BaseballCharacter_FielderL_short_mobile_LOD2" },
		{ Visual.Umpire,			"BaseballCharacter_Umpire01_mobile_LOD2" },
		{ Visual.UmpireField,       "BaseballCharacter_Umpire02_mobile_LOD2" },
		{ Visual.RunnerLong,        "BaseballCharacter_Runner_short_mobile_LOD2" },
		{ Visual.RunnerShort,       "BaseballCharacter_Runner_short_mobile_LOD2" },
		{ Visual.Manager,			"BaseballCharacter_Manager_mobile_LOD2" },
		{ Visual.Coach,				"BaseballCharacter_Coach_mobile_LOD3" },
		{ Visual.BenchShort,        "BaseballCharacter_Bench_short_mobile_LOD3" },
		{ Visual.BenchLong,         "BaseballCharacter_Bench_long_mobile_LOD3" },
	};
	#endregion
	#region 内部クラス、列挙子、定数
	/// <summary>
	/// Pairs a spawned BaseballBehavior with the Visual it was built from. In fielder and runner
	/// pools a visual of Invalid means the instance is parked and free to claim.
	/// </summary>
	private class InstantiateObjectData
	{
		/// <summary>
		/// Set to Invalid by UnusedPlayerAssets and back to a real Visual when the entry is
		/// claimed.
		/// </summary>
		public Visual visual;
		public BaseballBehavior behavior;
	}

	/// <summary>
	/// Invalid is the first member and therefore the default value, which is what a new
	/// InstantiateObjectData starts with.
	/// </summary>
	private enum Visual
	{
		Invalid,
		PitcherRightLong,
		PitcherRightShort,
		PitcherLeftLong,
		PitcherLeftShort,
		PitcherRightLongF,
		PitcherRightShortF,
		PitcherLeftLongF,
		PitcherLeftShortF,
		PitcherRightLongS,
		PitcherRightShortS,
		PitcherLeftLongS,
		PitcherLeftShortS,
		BatterRightLong,
		BatterRightShort,
		BatterLeftLong,
		BatterLeftShort,
		BatterRightLongF,
		BatterRightShortF,
		BatterLeftLongF,
		BatterLeftShortF,
		BatterRightLongS,
		BatterRightShortS,
		BatterLeftLongS,
		BatterLeftShortS,
		CatcherRightLong,
		CatcherRightShort,
		CatcherLeftLong,
		CatcherLeftShort,
		FielderRightLong,
		FielderRightShort,
		FielderLeftLong,
		FielderLeftShort,
		Umpire,
		UmpireField,
		RunnerLong,
		RunnerShort,
		Manager,
		Coach,
		BenchShort,
		BenchLong,
	}

	/// <summary>
	/// Prefab names for props and shadows; the mobile and night variants are selected in
	/// InstantiateAllObjects.
	/// </summary>
	private readonly string ballProjector				= "BaseballPropsBallProjector";
	private readonly string playerProjector				= "BaseballPlayerProjector";
	private readonly string playerProjector4			= "BaseballPlayerProjector4";
	private readonly string playerTinyShadow			= "BaseballPlayerTinyShadow";
	private readonly string playerTineShadowNight		= "BaseballPlayerTinyShadowNight";
	private readonly string ballPrefab					= "BaseballPropsBall";
	private readonly string catcherMask					= "BaseballCatcherMask";
	private readonly string ballPrefabMobile			= "BaseballPropsBall_mobile";
	private readonly string catcherMaskMobile			= "BaseballCatcherMask_mobile";

	/// <summary>
	/// One instance per Visual; CoInstantiateInternal wakes the entry for the requested Visual and
	/// sleeps all others via ToggleBehavior.
	/// </summary>
	private Dictionary<Visual, InstantiateObjectData> pitcherReserveList = new Dictionary<Visual, InstantiateObjectData>();
	private Dictionary<Visual, InstantiateObjectData> catcherReserveList = new Dictionary<Visual, InstantiateObjectData>();
	private Dictionary<Visual, InstantiateObjectData> batterReserveList = new Dictionary<Visual, InstantiateObjectData>();
	/// <summary>
	/// A list of instances per Visual, because several fielders or runners can share one look at
	/// the same time.
	/// </summary>
	private Dictionary<Visual, List<InstantiateObjectData>> fielderReserveList = new Dictionary<Visual, List<InstantiateObjectData>>();
	private Dictionary<Visual, List<InstantiateObjectData>> runnerReserveList = new Dictionary<Visual, List<InstantiateObjectData>>();
	/// <summary>
	/// Role → entry actually in use for the current at-bat; cleared by CoSetupFielder and
	/// CoSetupRunner before the pools are redrawn, since Add would throw on a repeated role.
	/// </summary>
	private Dictionary<ConstBaseballScene.Role, InstantiateObjectData> fielderActiveList = new Dictionary<ConstBaseballScene.Role, InstantiateObjectData>();
	private Dictionary<ConstBaseballScene.Role, InstantiateObjectData> runnerActiveList = new Dictionary<ConstBaseballScene.Role, InstantiateObjectData>();
	/// <summary>
	/// CoSetupCoach reads entries 0, 1 and 2 and assigns them the defensive, first-base and
	/// third-base coach roles, so it needs the three entries CoInstantiateCoach appends.
	/// </summary>
	private List<InstantiateObjectData> coachActiveList = new List<InstantiateObjectData>();
	/// <summary>
	/// Cleared at the start of InstantiateAllObjects and walked at the end of CoBeginSetup for
	/// CoRebuildProceduralTextures.
	/// </summary>
	private List<BaseballBehavior>      managerBehaviorList = new List<BaseballBehavior>();              // キャッシュテクスチャの再生成に必要.
	private List<BaseballBehavior>      benchBehaviorList   = new List<BaseballBehavior>();              // キャッシュテクスチャの再生成に必要.
	#endregion

	/// <summary>
	/// Runs before any setup, so every later copy of standbyPosition's position gets the scene
	/// constant.
	/// </summary>
	private void Awake()
	{
		standbyPosition.transform.position = ConstBaseballScene.StandByPosition;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Instances live under child objects of this transform, so Unity destroys them with it; this
	/// method empties the bookkeeping and unloads appearance assets.
	/// </summary>
	private void OnDestroy()
	{
		if (managerBehaviorList != null) managerBehaviorList.Clear();
		if (benchBehaviorList   != null) benchBehaviorList.Clear();
		if (pitcherReserveList  != null) pitcherReserveList.Clear();
		if (catcherReserveList  != null) catcherReserveList.Clear();
		if (batterReserveList   != null) batterReserveList.Clear();
		if (fielderReserveList  != null) 
		{
			// Inner pool lists are emptied before the dictionary that holds them.
			foreach (KeyValuePair<Visual, List<InstantiateObjectData>> item in fielderReserveList) item.Value.Clear();
			fielderReserveList.Clear();
		}
		if (runnerReserveList != null)
		{
			foreach (KeyValuePair<Visual, List<InstantiateObjectData>> item in runnerReserveList) item.Value.Clear();
			runnerReserveList.Clear();
		}
		if (fielderActiveList != null) fielderActiveList.Clear();
		if (runnerActiveList  != null) runnerActiveList.Clear();
		if (coachActiveList   != null) coachActiveList.Clear();

		playerNameplatePrefab = null;
		playerProjectorPrefab = null;
		playerTinyShadowPrefab = null;

		// Releases the team assets loaded by the logo and uniform coroutines.
		if (homeAppearanceData != null) homeAppearanceData.UnloadAssets();
		if (visitorAppearanceData != null) visitorAppearanceData.UnloadAssets();
		// Each personal record unloads its own assets before the dictionary is emptied.
		if (homePersonalAppearanceData != null) {
			foreach (KeyValuePair<long, BaseballPersonalAppearanceData> pair in homePersonalAppearanceData) {
				pair.Value.UnloadAssets();
			}

			homePersonalAppearanceData.Clear();
		}
		if (visitorPersonalAppearanceData != null) {
			foreach (KeyValuePair<long, BaseballPersonalAppearanceData> pair in visitorPersonalAppearanceData) {
				pair.Value.UnloadAssets();
			}

			visitorPersonalAppearanceData.Clear();
		}
		// Coach appearance records are unloaded one by one, as the personal records are.
		if (homeCoachAppearanceData != null && homeCoachAppearanceData != null)	{
			foreach (BaseballBenchAppearanceData benchAppData in homeCoachAppearanceData)
				benchAppData.UnloadAssets();
			homeCoachAppearanceData.Clear();
		}
		if (visitorCoachAppearanceData != null)	{
			foreach (BaseballBenchAppearanceData benchAppData in visitorCoachAppearanceData) {
				benchAppData.UnloadAssets();
			}
			visitorCoachAppearanceData.Clear();
		}
	}

	/// <summary>
	/// チーム帽子ロゴ画像ロード.
	/// </summary>
	public IEnumerator CoLoadTeamLogoResources() {
		// One Resources-mode loader serves both sides. The same team asset is loaded twice and
		// each copy is passed through Instantiate, so home and visitor get separate objects.
		var loader = new AssetLoader (AssetLoader.LoaderMode.Resources);

		// ビジター側 -----------------------
		var response	= UIBaseballHelper.sceneInfo != null ? UIBaseballHelper.sceneInfo.param.data : null;

		// Mobile uses the BaseballUniformMobile asset type and asset name; otherwise the PC
		// uniform asset is loaded.
		if (BaseballPlatform.IsMobile) {
			yield return loader.LoadAsync<BaseballTeamAppearanceData>(AssetLoader.Type.BaseballUniformMobile, "BaseballTeamUniformMobile");
			// The field is assigned only when the loader reports isDone; otherwise it keeps its
			// previous value.
			if (loader.isDone) visitorAppearanceData = Instantiate(loader.GetAsset<BaseballTeamAppearanceData>()) as BaseballTeamAppearanceData;
		}
		else {
			yield return loader.LoadAsync<BaseballTeamAppearanceData>(AssetLoader.Type.BaseballUniform, "BaseballTeamUniform");
			if (loader.isDone) visitorAppearanceData = Instantiate(loader.GetAsset<BaseballTeamAppearanceData>()) as BaseballTeamAppearanceData;
		}
		{
			// With scene info the visitor logo comes from the scene parameters; without it
			// TeamLogoManager builds one from fixed arguments.
			var teamLogo = ( UIBaseballHelper.sceneInfo != null ) ? UIBaseballHelper.sceneInfo.param.visitorTeamLogo : TeamLogoManager.CreateTeamLogo (0, 1);
			if ( response != null ) {
				// A visitorNpb of -1 loads the custom team logo; any other value is passed as an
				// NPB team id to load that team's logo.
				if ( response.visitorNpb == -1 ) {
					yield return StartCoroutine ( visitorAppearanceData.CoLoadTeamLogoAsync ( teamLogo ) );
				} else {
					yield return StartCoroutine ( visitorAppearanceData.CoLoadNpbTeamLogoAysnc ( response.visitorNpb ) );
				}
			} else {
				// Without a scene response the custom logo path is always used.
				yield return StartCoroutine ( visitorAppearanceData.CoLoadTeamLogoAsync ( teamLogo ) );
			}
		}


		// ホーム側 -----------------------
		if (BaseballPlatform.IsMobile) {
			// Home repeats the visitor steps with its own Instantiate copy of the same asset.
			yield return loader.LoadAsync<BaseballTeamAppearanceData>(AssetLoader.Type.BaseballUniformMobile, "BaseballTeamUniformMobile");
			if (loader.isDone) homeAppearanceData = Instantiate(loader.GetAsset<BaseballTeamAppearanceData>()) as BaseballTeamAppearanceData;
		}
		else {
			yield return loader.LoadAsync<BaseballTeamAppearanceData>(AssetLoader.Type.BaseballUniform, "BaseballTeamUniform");
			if (loader.isDone) homeAppearanceData = Instantiate(loader.GetAsset<BaseballTeamAppearanceData>()) as BaseballTeamAppearanceData;
		}

		{
			// Fallback logo for home uses different fixed arguments from the visitor fallback.
			var teamLogo = ( UIBaseballHelper.sceneInfo != null ) ? UIBaseballHelper.sceneInfo.param.homeTeamLogo : TeamLogoManager.CreateTeamLogo (1, 2);
			
			if ( response != null ) {
				if ( response.homeNpb == -1 ) {
					yield return StartCoroutine ( homeAppearanceData.CoLoadTeamLogoAsync ( teamLogo ) );
				} else {
					yield return StartCoroutine ( homeAppearanceData.CoLoadNpbTeamLogoAysnc ( response.homeNpb ) );
				}
			} else {
				yield return StartCoroutine ( homeAppearanceData.CoLoadTeamLogoAsync ( teamLogo ) );
			}
		}

		// Unloading the source assets leaves the two Instantiate copies in the fields.
		loader.UnLoadAll();
	}

	/// <summary>
	/// チーム帽子ユニフォーム画像ロード.
	/// </summary>
	public IEnumerator CoLoadTeamUniformResources() {
		// Both sides are loaded in order visitor, visitor bench, home, home bench, then avatar
		// assets. homeAppearanceData and visitorAppearanceData must already exist.
		var loader	= new AssetLoader (AssetLoader.LoaderMode.Resources);

		// ビジター側 -----------------------
		var response	= UIBaseballHelper.sceneInfo != null ? UIBaseballHelper.sceneInfo.param.data : null;

		// The uniform source is chosen in priority order: the team's NPB id, then the uniform's
		// own npbTeamId, then the custom uniform data. -1 means "not set" at each step.
		if ( response != null ) {
			//インタリーグの場合は先に相手の球団カラーを決める。
			ConstBaseballCommon.TeamSide teamSide = UIBaseballHelper.sceneInfo.param.isNpbMatch ? GetNpbUniformTeamSide() : ConstBaseballCommon.TeamSide.Visitor;
			if ( response.visitorNpb != -1 ) {
				// Example: visitorNpb 3 with isNpbMatch false loads NPB team 3's uniform with
				// TeamSide.Visitor.
				yield return StartCoroutine ( visitorAppearanceData.CoLoadNpbUniformAsync ( response.visitorNpb, teamSide ) );

			} else if (response.visitorUniform.npbTeamId != -1) {
				//球団IDが付いているのなら、球団IDから画像を組み立てる。
				yield return StartCoroutine ( visitorAppearanceData.CoLoadNpbUniformAsync ( response.visitorUniform.npbTeamId, ConstBaseballCommon.TeamSide.Visitor ) );

			} else {
				// Neither id is set, so the uniform data from the response is applied directly.
				yield return StartCoroutine ( visitorAppearanceData.CoLoadUniformAsync ( response.visitorUniform, ConstBaseballCommon.TeamSide.Visitor) );
			}
		
		} else {
			// Without scene info a null uniform is passed, for visitor and home alike.
			yield return StartCoroutine (visitorAppearanceData.CoLoadUniformAsync (null, ConstBaseballCommon.TeamSide.Visitor) );
		}

	
		// ビジターベンチロード
		yield return StartCoroutine(visitorAppearanceData.CoLoadBenchAsync());


		// ホーム側 -----------------------
		if ( response != null ) {
			//インタリーグの場合は先に相手の球団カラーを決める。
			ConstBaseballCommon.TeamSide teamSide = UIBaseballHelper.sceneInfo.param.isNpbMatch ? GetNpbUniformTeamSide() : ConstBaseballCommon.TeamSide.Home;

			// Same priority for home: homeNpb, then homeUniform.npbTeamId, then homeUniform.
			if (response.homeNpb != -1) {
				yield return StartCoroutine ( homeAppearanceData.CoLoadNpbUniformAsync ( response.homeNpb, teamSide ) );
			
			} else if ( response.homeUniform.npbTeamId != -1 ) {

				// A uniform carrying its own NPB id always uses TeamSide.Home here, regardless of
				// isNpbMatch.
				yield return StartCoroutine ( homeAppearanceData.CoLoadNpbUniformAsync(response.homeUniform.npbTeamId, ConstBaseballCommon.TeamSide.Home));

			} else {
				// Home falls back to its custom uniform data.
				yield return StartCoroutine ( homeAppearanceData.CoLoadUniformAsync ( response.homeUniform, ConstBaseballCommon.TeamSide.Home ) );
			}

		} else {
			// Default home uniform when no scene info exists.
			yield return StartCoroutine (homeAppearanceData.CoLoadUniformAsync(null, ConstBaseballCommon.TeamSide.Home));
		}

		// ホームベンチロード
		yield return StartCoroutine(homeAppearanceData.CoLoadBenchAsync());

		// Runs after both sides and both benches have loaded.
		loader.UnLoadAll ();

		// Avatar assets load after both uniforms; UnloadTeamUniformResources is its unload
		// counterpart.
		yield return StartCoroutine (BaseballPlayerAvatar.CoLoadAssets ());
	}

	// スペシャルリザーブでNPBチームのユニフォームが入ってる方だけNPBチームにする。
	private ConstBaseballCommon.TeamSide GetNpbUniformTeamSide() {
		// Example: gameId 42 is even and yields Visitor, gameId 43 yields Home; with no scene info
		// the result is Visitor.
		if ( UIBaseballHelper.sceneInfo != null ) {
			if(	UIBaseballHelper.sceneInfo.param.gameId % 2 == 0 ){
				return ConstBaseballCommon.TeamSide.Visitor;
			}else{
				return ConstBaseballCommon.TeamSide.Home;
			}
		} else {
			return ConstBaseballCommon.TeamSide.Visitor;
		}
	}

	/// <summary>
	/// チーム帽子ユニフォーム画像アンロード
	/// </summary>
	public void UnloadTeamUniformResources() {
		// Releases only what BaseballPlayerAvatar.CoLoadAssets loaded; the team appearance data
		// stays until OnDestroy.
		BaseballPlayerAvatar.UnloadAssets ();
	}

	/// <summary>
	/// プレイヤー人格設定の開始
	/// </summary>
	public void BeginSetup() {
		// Starts the coroutine without returning it, so callers cannot yield on completion; the
		// ProgressHelper loading state covers the whole run.
		StartCoroutine( CoBeginSetup() );
	}

	/// <summary>
	/// Order matters: uniforms, gallery, appearance records, instances, the visual-setting message,
	/// then texture and material caching, manager and bench texture rebuilds, and umpire voice
	/// loading.
	/// </summary>
	private IEnumerator CoBeginSetup() {
		// Paired with EndLoading at the end of this coroutine.
		ProgressHelper.BeginLoading (false);

		// The wait handle is held for the whole using block and disposed when it closes, just
		// before EndLoading.
		using (var waitHandle = BaseballPlaybackEngine.Instance.waitManager.GetHandle ("CoBeginSetup")) {

			// Uniforms load first because appearance records and instances are built from the team
			// appearance data.
			yield return StartCoroutine (CoLoadTeamUniformResources ());

			// Gallery setup uses the playback engine's scene data and finishes before characters
			// are created.
			yield return StartCoroutine (BaseballPlaybackEngine.Instance.stadiumResources.SetupGallery (BaseballPlaybackEngine.Instance.baseballSceneData));
			
			
			// 全ての選手、コーチ、審判リソースロード
			yield return StartCoroutine(CoLoadAllResources());
			

			// 全ての選手、コーチ、審判インスタンス化(非表示状態)
			yield return StartCoroutine(InstantiateAllObjects(BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData));

			// One frame passes after instantiation before VisualSettingFirst is broadcast to the
			// player layer.
			yield return null;

			// VisualGeneratorの使い回し時、Stateが残った状態で再生成処理が終了する事が原因で再生成されない場合の対応
			BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Player, new BaseballEventMessage(BaseballEventMessage.MessageType.VisualSettingFirst, null));

			// Another frame so sprite regeneration triggered by the message runs before textures
			// are cached.
			yield return null;

			// スプライトの再生成を待ってからテクスチャをキャッシュする
			yield return StartCoroutine(BaseballPlaybackEngine.Instance.assetCache.CoLoadAndCacheTexture(homePersonalAppearanceData));
			// Same caching for the visitor records, after home.
			yield return StartCoroutine(BaseballPlaybackEngine.Instance.assetCache.CoLoadAndCacheTexture(visitorPersonalAppearanceData));
		
			//メガネアセットバンドルをキャッシュします。実際はマテリアルだけのアセットバンドルです。
			yield return StartCoroutine( BaseballPlaybackEngine.Instance.assetCache.CoLoadAndCacheEyeGlassesMaterial (homePersonalAppearanceData));
			// Eyeglass material caching for the visitor side, after home.
			yield return StartCoroutine( BaseballPlaybackEngine.Instance.assetCache.CoLoadAndCacheEyeGlassesMaterial (visitorPersonalAppearanceData));

			// 監督とベンチのテクスチャ再生成.
			foreach (var behavior in managerBehaviorList) {
				// One rebuild per manager, each followed by a frame wait, so rebuilds are spread
				// across frames.
				yield return StartCoroutine (behavior.CoRebuildProceduralTextures ());
				yield return null;
			}
			foreach (var behavior in benchBehaviorList) {
				// Bench figures are rebuilt the same way after all managers.
				yield return StartCoroutine (behavior.CoRebuildProceduralTextures ());
				yield return null;
			}

			// 審判コール用音声の動的読み込み.
			yield return SeHandler.Instance.DownloadAddSe (SeID.CueCategory.GameUmpire, BaseballSettingsProxy.umpireCueSheetName, BaseballSettingsProxy.umpireAcbFilePath);
		}

		// Runs once the wait handle has been disposed.
		ProgressHelper.EndLoading ();
	}

	/// <summary>
	/// プレイヤーリソースロード(コーチ、監督、審判も)
	/// </summary>
	private IEnumerator CoLoadAllResources() {
		// Must run before any instantiation because every prefab lookup and asset bundle call uses
		// these two fields.
		characterPrefabList    = BaseballPlatform.IsMobile ? characterMobilePrefabList : characterWindowsPrefabList;
		characterAssetType     = BaseballPlatform.IsMobile ? AssetLoader.Type.BaseballCharaMobile : AssetLoader.Type.BaseballChara;
		// A fresh map, so nameplates from an earlier setup are not reused.
		namePlateList          = new Dictionary<ConstBaseballScene.Role, GameObject>();
		
		// Personal and coach records are built before the parent objects exist; the instance
		// coroutines need both.
		yield return StartCoroutine(InitializeAppearanceData());

		// キャラクター生成用ゲームオブジェクト
		parentObject = new GameObject("CharacterList");
		// Characters become children of this object, so destroying it removes them.
		parentObject.transform.parent = this.transform;

		// 予備プレファブ管理用ゲームオブジェクト
		reserveParentObject = new GameObject("ReserveList");
		reserveParentObject.transform.parent = this.transform;
		// Parked characters sit 10000 units above this object, where the camera does not see them;
		// rotation and scale are reset to identity.
		reserveParentObject.transform.localPosition = new Vector3(0.0f, 10000.0f, 0.0f);
		reserveParentObject.transform.localRotation = Quaternion.identity;
		reserveParentObject.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 外見リソース初期化
	/// </summary>
	private IEnumerator InitializeAppearanceData()
	{
		// New dictionaries on each call; entries are added only for players with a resolvable
		// spec.
		visitorPersonalAppearanceData = new Dictionary<long, BaseballPersonalAppearanceData>();
		homePersonalAppearanceData = new Dictionary<long, BaseballPersonalAppearanceData>();

		// Both sides read the same playback scene data.
		var sceneData = BaseballPlaybackEngine.Instance.baseballSceneData;

		// ビジター側 -----------------
		{
			// Player records for the visitor are built against visitorAppearanceData.
			var teamData = sceneData.GetTeamData(ConstBaseballCommon.TeamSide.Visitor);

			// 選手アピアランス情報
			foreach (BaseballScenePlayerData data in teamData.PlayerData)
			{
				// GetPlayerSpec resolves each player's spec from PersonalInfo.
				var spec = BaseballPlayerSpecProxy.GetPlayerSpec(data.PersonalInfo);

				// Players without a spec get no entry, so later lookups by their PlayerId throw.
				if (spec == null) continue;

				// When a PlayerId repeats, the first record is kept.
				if (visitorPersonalAppearanceData.ContainsKey(data.PlayerId)) continue;

				visitorPersonalAppearanceData.Add(data.PlayerId, new BaseballPersonalAppearanceData(spec, data, visitorAppearanceData));
			}
		}
		// Two base-coach records per team, built from the fixed coach card ids and that team's
		// appearance data.
		visitorCoachAppearanceData        = new List<BaseballBenchAppearanceData>();
		visitorCoachAppearanceData.Add(new BaseballBenchAppearanceData(ApplicationModel.Instance.GetPlayerSpec(Coach1BCardId), visitorAppearanceData));
		visitorCoachAppearanceData.Add(new BaseballBenchAppearanceData(ApplicationModel.Instance.GetPlayerSpec(Coach3BCardId), visitorAppearanceData));


		// ホーム側 -----------------
		{
			// Home side repeats the visitor steps with homeAppearanceData.
			var teamData = sceneData.GetTeamData(ConstBaseballCommon.TeamSide.Home);

			// 選手アピアランス情報
			foreach (BaseballScenePlayerData data in teamData.PlayerData)
			{
				var spec = BaseballPlayerSpecProxy.GetPlayerSpec(data.PersonalInfo);

				if (spec == null) continue;

				if (homePersonalAppearanceData.ContainsKey(data.PlayerId)) continue;
				// Home records share homeAppearanceData.
				homePersonalAppearanceData.Add(data.PlayerId, new BaseballPersonalAppearanceData(spec, data, homeAppearanceData));
			}
		}
		// Index 0 is the first-base coach card, index 1 the third-base coach card.
		homeCoachAppearanceData        = new List<BaseballBenchAppearanceData>();
		homeCoachAppearanceData.Add(new BaseballBenchAppearanceData(ApplicationModel.Instance.GetPlayerSpec(Coach1BCardId), homeAppearanceData));
		homeCoachAppearanceData.Add(new BaseballBenchAppearanceData(ApplicationModel.Instance.GetPlayerSpec(Coach3BCardId), homeAppearanceData));

		// Finishes in one step; it is a coroutine only so CoLoadAllResources can yield on it.
		yield break;
	}

	/// <summary>
	/// リソースのインスタンス化
	/// </summary>
	private IEnumerator InstantiateAllObjects(BaseballSceneAtBatData data)
	{
		// Cleared so the later texture rebuild touches only the managers and bench figures created
		// by this setup.
		managerBehaviorList.Clear();
		benchBehaviorList.Clear();

		// Props and shadows come from a Resources-mode loader; characters go through
		// BaseballAssetBundleManager.
		var loader = new AssetLoader (AssetLoader.LoaderMode.Resources);

		// ボール
		if (BaseballPlatform.IsMobile) {
			// The mobile ball prefab is loaded from BaseballPropsMobile; PC uses BaseballProps
			// below.
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballPropsMobile, ballPrefabMobile);
			var prefab = loader.GetAsset<GameObject>();
			var obj = Instantiate(prefab) as GameObject;
			obj.transform.parent = parentObject.transform;
			// The source asset is unloaded once the ball instance exists under parentObject.
			loader.UnLoad (AssetLoader.Type.BaseballPropsMobile, ballPrefabMobile);
		} else {
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballProps, ballPrefab);
			var prefab = loader.GetAsset<GameObject>();
			var obj = Instantiate(prefab) as GameObject;
			obj.transform.parent = parentObject.transform;
			loader.UnLoad (AssetLoader.Type.BaseballProps, ballPrefab);
		}
		// ボール投射用(地面用シャドウ)
		yield return null;
		// The ball projector is the same prefab on both platforms.
		yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballCharaCommon, ballProjector);
		var ballProjectorAssetBundle = loader.GetAsset<GameObject>();
		{
			var projectorObj = Instantiate(ballProjectorAssetBundle) as GameObject;
			projectorObj.transform.parent = parentObject.transform;
		}
		loader.UnLoad (AssetLoader.Type.BaseballCharaCommon, ballProjector);

		// キャッチャーのマスク(くり抜き用)
		yield return null;

		if (BaseballPlatform.IsMobile) {
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballPropsMobile, catcherMaskMobile);
			var prefab = loader.GetAsset<GameObject>();
			// The catcher mask is instantiated with no parent, at the scene root.
			Instantiate(prefab);
			loader.UnLoad (AssetLoader.Type.BaseballPropsMobile, catcherMaskMobile);
		} else {
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballProps, catcherMask);
			var prefab = loader.GetAsset<GameObject>();
			Instantiate(prefab);
			loader.UnLoad (AssetLoader.Type.BaseballProps, catcherMask);
		}

		// A frame wait before nameplate and shadow setup.
		yield return null;

		// プレイヤー名板
		var baseballUIRoot = GameObject.Find("UI Root Baseball");
		// If the UI root is missing, playerNameplatePrefab keeps its earlier value.
		if (baseballUIRoot != null) {
			// The scene's BaseballPlayerNameplate object becomes the template that SetNamePlate
			// clones per role.
			playerNameplatePrefab = baseballUIRoot.FindChild("BaseballPlayerNameplate", true);
		}

		// プレイヤー投射用(地面用シャドウ)
		{
			// An empty name means no player projector is loaded.
			var assetName = string.Empty;
			// Mobile always loads the basic projector; SetupShadow uses it only for pitchers.
			if (BaseballPlatform.IsMobile) {
				assetName = playerProjector;
			}
			else {
				// On PC night games and HS stadiums get a projector: the basic one at the MIN
				// quality level and BaseballPlayerProjector4 otherwise. Other PC games leave
				// assetName empty.
				if (BaseballSettingsProxy.IsNightGame || BaseballSettingsProxy.StadiumLevel == BaseballDefine.StadiumLevel.HS) {
					// 低品質選択時((UserSetting.Quality.Scene.MIN))はライティング最適化処理(ハイスクールは常時)
					assetName = (QualitySettings.GetQualityLevel() == (int)UserSetting.Quality.Scene.MIN) ? playerProjector : playerProjector4;
				}
			}
			// PC版の昼はシャドウプレハブを利用しない為に発生する。
			if (!string.IsNullOrEmpty(assetName)) {
				// The prefab reference is kept after UnLoad, and SetupShadow clones it for each
				// character.
				yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballCharaCommon, assetName);
				playerProjectorPrefab = loader.GetAsset<GameObject>();
				loader.UnLoad (AssetLoader.Type.BaseballCharaCommon, assetName);
			}
			else {
				// Cleared explicitly, so a projector from an earlier setup is not reused.
				playerProjectorPrefab = null;
			}
		}

		// プレイヤー投射用(地面用簡易シャドウ)
		if (BaseballPlatform.IsMobile) {
			// Night games on mobile use the night variant of the simple shadow.
			var assetName = BaseballSettingsProxy.IsNightGame ? playerTineShadowNight : playerTinyShadow;
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballCharaCommon, assetName);
			playerTinyShadowPrefab = loader.GetAsset<GameObject>();
			loader.UnLoad (AssetLoader.Type.BaseballCharaCommon, assetName);
		}
		else {
			// PC never uses the simple shadow.
			playerTinyShadowPrefab = null;
		}
		// Releases anything the loader still holds.
		loader.UnLoadAll ();

		// 審判
		yield return StartCoroutine(CoInstantiateUmpire());

		//監督
		yield return StartCoroutine(CoSetupManager(data.VisitorManager, visitorAppearanceData, ConstBaseballScene.Role.ManagerVisitor));
		// One frame between the two manager setups.
		yield return null;
		// Home manager after the visitor; both are appended to managerBehaviorList.
		yield return StartCoroutine(CoSetupManager(data.HomeManager, homeAppearanceData, ConstBaseballScene.Role.ManagerHome));
		yield return null;

		// スタッフ
		yield return StartCoroutine(CoInstantiateCoach());

		// ベンチ
		var homeBenchData = new Dictionary<ConstBaseballScene.Role, Visual>()
		{
			{ ConstBaseballScene.Role.BenchHome1,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchHome2,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchHome3,  Visual.BenchShort },
			{ ConstBaseballScene.Role.BenchHome4,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchHome5,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchHome6,  Visual.BenchShort },
			{ ConstBaseballScene.Role.BenchHome7,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchHome8,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchHome9,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchHome10, Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchHome11, Visual.BenchShort },
			{ ConstBaseballScene.Role.BenchHome12, Visual.BenchShort },
			{ ConstBaseballScene.Role.BenchHome13, Visual.BenchShort }
		};
		// Each side has 13 bench figures, 8 long and 5 short. The role keys are not passed to the
		// instances; only the Visual values choose each prefab.
		yield return StartCoroutine(CoInstantiateBench(homeAppearanceData, homeBenchData));

		// Same mix as home in a different order: visitor seats 9 and 11 swap long and short.
		var visitorBenchData = new Dictionary<ConstBaseballScene.Role, Visual>()
		{
			{ ConstBaseballScene.Role.BenchVisitor1,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchVisitor2,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchVisitor3,  Visual.BenchShort },
			{ ConstBaseballScene.Role.BenchVisitor4,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchVisitor5,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchVisitor6,  Visual.BenchShort },
			{ ConstBaseballScene.Role.BenchVisitor7,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchVisitor8,  Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchVisitor9,  Visual.BenchShort },
			{ ConstBaseballScene.Role.BenchVisitor10, Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchVisitor11, Visual.BenchLong  },
			{ ConstBaseballScene.Role.BenchVisitor12, Visual.BenchShort },
			{ ConstBaseballScene.Role.BenchVisitor13, Visual.BenchShort }
		};
		// The visitor bench loads into a different bench area from the home one.
		yield return StartCoroutine(CoInstantiateBench(visitorAppearanceData, visitorBenchData));

		// 野手
		yield return StartCoroutine(CoPreInstantiateFirstFielders());

		// Fielders were preloaded just above; pitcher, batter, catcher and runners are created
		// later through the CoSetup methods.
		yield break;
	}

	/// <summary>
	/// 投手の人格設定
	/// </summary>
	public IEnumerator CoSetupPitcher(BaseballScenePlayerData data)
	{
		// The team side picks the dictionary, and the PlayerId must have an entry from
		// InitializeAppearanceData.
		var personal = (data.TeamSide == ConstBaseballCommon.TeamSide.Visitor) ? visitorPersonalAppearanceData[data.PlayerId] : homePersonalAppearanceData[data.PlayerId];
		// Cleared before the call because the callee reports its instance only through this field.
		currentBehavior = null;
		
		// Runs in the pitcher pool, which keeps one instance per Visual.
		yield return StartCoroutine(CoInstantiatePitcher(personal));

		// The personality must be set before SetNamePlate, which keys the nameplate by
		// behavior.role.
		currentBehavior.SetPersonality(personal, ConstBaseballScene.Role.Pitcher);
		currentBehavior.transform.position = standbyPosition.transform.position;
		// The pitcher's nameplate is reused across pitcher changes because it is keyed by role.
		SetNamePlate(currentBehavior);
		// Cleared so a later caller cannot read a stale instance.
		currentBehavior = null;

		yield break;
	}

	/// <summary>
	/// 打者の人格設定
	/// </summary>
	public IEnumerator CoSetupBatter(BaseballScenePlayerData data)
	{
		// Same lookup as the pitcher path.
		var personal = (data.TeamSide == ConstBaseballCommon.TeamSide.Visitor) ? visitorPersonalAppearanceData[data.PlayerId] : homePersonalAppearanceData[data.PlayerId];
		currentBehavior = null;

		// The batter Visual comes from batting side rather than throwing hand.
		yield return StartCoroutine(CoInstantiateBatter(personal));

		// Role Batter binds the batter nameplate in SetNamePlate.
		currentBehavior.SetPersonality(personal, ConstBaseballScene.Role.Batter);
		currentBehavior.transform.position = standbyPosition.transform.position;
		SetNamePlate(currentBehavior);
		currentBehavior = null;

		yield break;
	}

	/// <summary>
	/// 打者の持ち道具の人格設定
	/// </summary>
	public IEnumerator CoSetupBatterEquipment(BaseballScenePlayerData data) {
		// Prefab name from the spec's bat enum plus one, padded to two digits. Example: (int)Bat 4
		// gives "Bat05", or "Bat05_mobile" on mobile.
		var playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec (data.PersonalInfo);
		var prefabName = BaseballPlatform.IsMobile ? string.Format("Bat{0:D2}_mobile", ((int)playerSpec.Bat + 1)) : string.Format("Bat{0:D2}", ((int)playerSpec.Bat + 1));

		// Instantiate would append "(Clone)" to the name, but the stored instance was renamed, so
		// an exact match means the right bat is already present.
		if (BaseballPlaybackEngine.Instance.assetCache.BatInstance != null) {
			if (BaseballPlaybackEngine.Instance.assetCache.BatInstance.name.Equals(prefabName)) {
				yield break;
			}

			// A different bat replaces the cached one, and the old object is destroyed first.
			Destroy(BaseballPlaybackEngine.Instance.assetCache.BatInstance);
			BaseballPlaybackEngine.Instance.assetCache.BatInstance = null;
		}

		var loader = new AssetLoader (AssetLoader.LoaderMode.Resources);


		// Bats load from the platform's props asset type.
		if (BaseballPlatform.IsMobile) {
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballPropsMobile, prefabName);
		}else{
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballProps, prefabName);
		}

		var asset = loader.GetAsset<GameObject>();
		var obj = Instantiate (asset) as GameObject;
		obj.name = prefabName;

		// The bat waits at standby, zeroed to the marker's origin.
		obj.transform.parent = standbyPosition.transform;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;

		// Unloading the source asset leaves the instance intact.
		loader.UnLoadAll ();
		// The playback engine's asset cache keeps a single bat instance.
		BaseballPlaybackEngine.Instance.assetCache.BatInstance = obj;
	}
	/// <summary>
	/// 捕手の人格設定
	/// </summary>
	public IEnumerator CoSetupCatcher(BaseballScenePlayerData data)
	{
		// Catchers use the same lookup and pool pattern as pitchers.
		var personal = (data.TeamSide == ConstBaseballCommon.TeamSide.Visitor) ? visitorPersonalAppearanceData[data.PlayerId] : homePersonalAppearanceData[data.PlayerId];
		currentBehavior = null;

		yield return StartCoroutine(CoInstantiateCatcher(personal));

		// Role Catcher for the personality and nameplate.
		currentBehavior.SetPersonality(personal, ConstBaseballScene.Role.Catcher);
		currentBehavior.transform.position = standbyPosition.transform.position;
		SetNamePlate(currentBehavior);
		currentBehavior = null;

		yield break;
	}

	/// <summary>
	/// 野手の人格設定
	/// </summary>
	public IEnumerator CoSetupFielder(BaseballSceneAtBatData data)
	{
		// Every pooled fielder is released, and their nameplates unbound, before the new defense
		// draws from the pool again.
		fielderActiveList.Clear();
		UnusedPlayerAssets(fielderReserveList);

		yield return StartCoroutine(CoInstantiateFielder(data));
	}

	/// <summary>
	/// 走者の人格設定
	/// </summary>
	public IEnumerator CoSetupRunner(BaseballSceneAtBatData data)
	{
		// Pools are released in both branches, so with no runners every runner is parked and
		// asleep.
		if (data.HasRunner)
		{
			runnerActiveList.Clear();
			UnusedPlayerAssets(runnerReserveList);

			// Only instantiates when HasRunner is set.
			yield return StartCoroutine(CoInstantiateRunner(data));
		}
		else
		{
			runnerActiveList.Clear();
			UnusedPlayerAssets(runnerReserveList);
		}
	}

	/// <summary>
	/// コーチの人格設定
	/// </summary>
	public IEnumerator CoSetupCoach(ConstBaseballCommon.TeamSide teamSide)
	{
		// 守側のコーチは三塁側のベンチを使用する
		List<BaseballBenchAppearanceData> defensiveCoach = (teamSide == ConstBaseballCommon.TeamSide.Home) ? visitorCoachAppearanceData : homeCoachAppearanceData;
		// teamSide is the batting team: for Home, the defensive coach uses
		// visitorCoachAppearanceData[0] and the base coaches use home entries 0 and 1.
		List<BaseballBenchAppearanceData> offensiveCoach = (teamSide == ConstBaseballCommon.TeamSide.Home) ? homeCoachAppearanceData : visitorCoachAppearanceData;

		// 守側コーチ
		{
			// The defensive coach takes the first-base coach record of the fielding team.
			var personal = defensiveCoach[0];
			// Slot 0 of coachActiveList always carries the defensive coach role.
			var behavior = coachActiveList[0].behavior;

			behavior.SetPersonality(personal, ConstBaseballScene.Role.Coach);
			behavior.transform.position = standbyPosition.transform.position;
		}

		// 一塁コーチ
		{
			// Slot 1 becomes the batting team's first-base coach.
			var personal = offensiveCoach[0];
			var behavior = coachActiveList[1].behavior;
		
			behavior.SetPersonality(personal, ConstBaseballScene.Role.Coach1st);
			behavior.transform.position = standbyPosition.transform.position;
		}

		// 三塁コーチ
		{
			// Slot 2 becomes the batting team's third-base coach, from index 1.
			var personal = offensiveCoach[1];
			var behavior = coachActiveList[2].behavior;

			behavior.SetPersonality(personal, ConstBaseballScene.Role.Coach3rd);
			behavior.transform.position = standbyPosition.transform.position;
		}

		yield break;
	}

	/// <summary>
	/// 監督の人格設定
	/// </summary>
	private IEnumerator CoSetupManager(ManagerSpec spec, BaseballTeamAppearanceData teamData, ConstBaseballScene.Role role)
	{
		// A fresh entry each call, so CoInstantiateInternal never finds a reusable match and
		// always creates a new manager.
		var instantiateObj = new InstantiateObjectData ();
		currentBehavior = null;

		yield return StartCoroutine(CoInstantiateInternal(Visual.Manager, instantiateObj));

		// Each manager gets a new BaseballManagerAppearanceData built from its spec and team
		// appearance data.
		currentBehavior.SetPersonality(new BaseballManagerAppearanceData(spec, teamData), role);
		currentBehavior.transform.position = standbyPosition.transform.position;
		// Kept for the procedural texture rebuild in CoBeginSetup.
		managerBehaviorList.Add(currentBehavior);
		currentBehavior = null;

		yield break;
	}

	#region 人格セットアップ関連

	/// <summary>
	/// Throws KeyNotFoundException when the player has no appearance record.
	/// </summary>
	private BaseballPersonalAppearanceData GetPersonalAppearanceData(BaseballScenePlayerData data)
	{
		return (data.TeamSide == ConstBaseballCommon.TeamSide.Visitor) ? visitorPersonalAppearanceData[data.PlayerId] : homePersonalAppearanceData[data.PlayerId];
	}

	/// <summary>
	/// 投手のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiatePitcher(IBaseballPersonalAppearanceData data)
	{
		// Every branch below assigns a real Visual; Invalid is only the initial value.
		var visual = Visual.Invalid;

		// Hand, then pants, then body type. Any hand other than Right counts as left, any hem
		// other than Long as short, and any body other than Skinny or Fat as standard. Example:
		// right, short, Fat gives PitcherRightShortF.
		if (data.ThrowsType == Define.Player.RightAndLeft.Right)
		{
			if (data.PantsType == Define.Player.PantsHemType.Long)
			{
				if (data.BodyType == Define.Player.BodyType.Skinny)			{ visual = Visual.PitcherRightLongS; }
				else if (data.BodyType == Define.Player.BodyType.Fat)		{ visual = Visual.PitcherRightLongF; }
				else														{ visual = Visual.PitcherRightLong; }
			}
			else
			{
				if (data.BodyType == Define.Player.BodyType.Skinny)			{ visual = Visual.PitcherRightShortS; }
				else if (data.BodyType == Define.Player.BodyType.Fat)		{ visual = Visual.PitcherRightShortF; }
				else														{ visual = Visual.PitcherRightShort; }
			}
		}
		else
		{
			if (data.PantsType == Define.Player.PantsHemType.Long)
			{
				if (data.BodyType == Define.Player.BodyType.Skinny)			{ visual = Visual.PitcherLeftLongS; }
				else if (data.BodyType == Define.Player.BodyType.Fat)		{ visual = Visual.PitcherLeftLongF; }
				else														{ visual = Visual.PitcherLeftLong; }
			}
			else
			{
				if (data.BodyType == Define.Player.BodyType.Skinny)			{ visual = Visual.PitcherLeftShortS; }
				else if (data.BodyType == Define.Player.BodyType.Fat)		{ visual = Visual.PitcherLeftShortF; }
				else														{ visual = Visual.PitcherLeftShort; }
			}
		}
		// Passing through the dictionary overload lets SetupShadow see a pitcher Visual and give
		// mobile pitchers the full projector.
		yield return StartCoroutine(CoInstantiateInternal(visual, pitcherReserveList));

		yield break;
	}

	/// <summary>
	/// 捕手のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateCatcher(IBaseballPersonalAppearanceData data)
	{
		// Catchers have no body-type variants.
		var visual = Visual.Invalid;

		if (data.ThrowsType == Define.Player.RightAndLeft.Right) 
		{
			if (data.PantsType == Define.Player.PantsHemType.Long)	{ visual = Visual.CatcherRightLong; }
			else													{ visual = Visual.CatcherRightShort; }
		}
		else 
		{
			if (data.PantsType == Define.Player.PantsHemType.Long)	{ visual = Visual.CatcherLeftLong; }
			else													{ visual = Visual.CatcherLeftShort; }
		}
		// The catcher pool keeps one instance per Visual and toggles.
		yield return StartCoroutine(CoInstantiateInternal(visual, catcherReserveList));

		yield break;
	}

	/// <summary>
	/// 打者のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateBatter(IBaseballPersonalAppearanceData data)
	{
		var visual = Visual.Invalid;
		// Batting side decides the look, so a switch hitter can get a different Visual from their
		// throwing hand.
		var battingType = data.ConcreteStrikesType;

		if (battingType == Define.Player.RightAndLeft.Right)
		{
			if (data.PantsType == Define.Player.PantsHemType.Long)
			{
				if (data.BodyType == Define.Player.BodyType.Skinny)			{ visual = Visual.BatterRightLongS; }
				else if (data.BodyType == Define.Player.BodyType.Fat)		{ visual = Visual.BatterRightLongF; }
				else														{ visual = Visual.BatterRightLong; }
			}
			else
			{
				if (data.BodyType == Define.Player.BodyType.Skinny)			{ visual = Visual.BatterRightShortS; }
				else if (data.BodyType == Define.Player.BodyType.Fat)		{ visual = Visual.BatterRightShortF; }
				else														{ visual = Visual.BatterRightShort; }
			}
		}
		else
		{
			if (data.PantsType == Define.Player.PantsHemType.Long)
			{
				if (data.BodyType == Define.Player.BodyType.Skinny)			{ visual = Visual.BatterLeftLongS; }
				else if (data.BodyType == Define.Player.BodyType.Fat)		{ visual = Visual.BatterLeftLongF; }
				else														{ visual = Visual.BatterLeftLong; }
			}
			else
			{
				if (data.BodyType == Define.Player.BodyType.Skinny)			{ visual = Visual.BatterLeftShortS; }
				else if (data.BodyType == Define.Player.BodyType.Fat)		{ visual = Visual.BatterLeftShortF; }
				else														{ visual = Visual.BatterLeftShort; }
			}
		}
		// The batter pool keeps one instance per Visual.
		yield return StartCoroutine(CoInstantiateInternal(visual, batterReserveList));

		yield break;
	}

	/// <summary>
	/// 野手のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateFielder(BaseballSceneAtBatData data)
	{
		// Runs once per defensive position, claiming a pooled instance or creating one.
		foreach (KeyValuePair<ConstBaseballCommon.PosId, BaseballScenePlayerData> pair in data.DefensiveFielder)
		{
			var instantiateObj = new InstantiateObjectData();
			var personal = GetPersonalAppearanceData(pair.Value);
			// The cast depends on PosId values matching the Role values for the fielding
			// positions.
			var role = (ConstBaseballScene.Role)pair.Key;

			// Must be null so GetInstanceFromReserveList can tell whether it claimed a free entry.
			currentBehavior = null;
			yield return StartCoroutine(CoInstantiateFielder(personal, instantiateObj));
			
			currentBehavior.SetPersonality(personal, role);
			currentBehavior.transform.position = standbyPosition.transform.position;
			// Add throws if a role repeats, which is why CoSetupFielder clears this list first.
			fielderActiveList.Add(role, instantiateObj);
			SetNamePlate(currentBehavior);
			// One frame per fielder.
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// 走者のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateRunner(BaseballSceneAtBatData data)
	{
		// A null Runner map means nothing is instantiated.
		if (data.Runner != null)
		{
			foreach (KeyValuePair<ConstBaseballScene.Role, BaseballScenePlayerData> pair in data.Runner)
			{
				var instantiateObj = new InstantiateObjectData();
				var personal = GetPersonalAppearanceData(pair.Value);

				// Reset so the pool lookup can detect a claimed entry.
				currentBehavior = null;
				yield return StartCoroutine(CoInstantiateRunner(personal, instantiateObj));
				// The runner map's key is used directly as the role.
				currentBehavior.SetPersonality(personal, pair.Key);
				currentBehavior.transform.position = standbyPosition.transform.position;
				// Recorded by role so the entry counts as in use until the next release.
				runnerActiveList.Add(pair.Key, instantiateObj);
				SetNamePlate(currentBehavior);
				// One frame per runner.
				yield return null;
			}
		}
		yield break;
	}

	/// <summary>
	/// 野手のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateFielder(IBaseballPersonalAppearanceData data, InstantiateObjectData current)
	{
		// Same hand and pants rule as GetFielderVisual, but read from the appearance record.
		var visual = Visual.Invalid;

		if (data.ThrowsType == Define.Player.RightAndLeft.Right)
		{
			if (data.PantsType == Define.Player.PantsHemType.Long)	{ visual = Visual.FielderRightLong; }
			else													{ visual = Visual.FielderRightShort; }
		}
		else
		{
			if (data.PantsType == Define.Player.PantsHemType.Long)	{ visual = Visual.FielderLeftLong; }
			else													{ visual = Visual.FielderLeftShort; }
		}

		// Fielders draw from per-Visual lists, so several can share one look.
		yield return StartCoroutine(GetInstanceFromReserveList(visual, fielderReserveList));

		// The entry passed in records the Visual and the instance chosen by the pool lookup.
		current.visual = visual;
		current.behavior = currentBehavior;
	}

	/// <summary>
	/// 走者のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateRunner(IBaseballPersonalAppearanceData data, InstantiateObjectData current)
	{
		// Runners differ only by pants hem.
		var visual = Visual.Invalid; 

		if (data.PantsType == Define.Player.PantsHemType.Long)	{ visual = Visual.RunnerLong; }
		else													{ visual = Visual.RunnerShort; }

		// Runners draw from their own pool list per Visual.
		yield return StartCoroutine(GetInstanceFromReserveList(visual, runnerReserveList));

		// Stores the chosen instance for the runner's active-list entry.
		current.visual = visual;
		current.behavior = currentBehavior;
	}

	/// <summary>
	/// 予備リストからインスタンスを取得(無ければ生成)
	/// </summary>
	private IEnumerator GetInstanceFromReserveList(Visual visual, Dictionary<Visual, List<InstantiateObjectData>> reserveList)
	{
		// 予備リストにビジュアルが存在するか
		if (reserveList.ContainsKey(visual))
		{
			// Walks the pool for this Visual, looking for a free entry.
			List<InstantiateObjectData> poolList = reserveList[visual];

			// The first entry whose visual is Invalid is claimed, moved under parentObject and
			// woken. Position is left to the caller, which moves it to standby.
			foreach (InstantiateObjectData item in poolList)
			{
				if (item.visual == Visual.Invalid)
				{
					item.behavior.transform.parent = parentObject.transform;
					item.visual = visual;
					item.behavior.Wakeup();
					currentBehavior = item.behavior;
					break;
				}
			}

			// 使用可能なオブジェクトが無ければ新しく生成する
			if (currentBehavior == null)
			{
				// Every entry in this pool is in use, so one more instance is created.
				yield return BaseballAssetBundleManager.Loader.LoadAsync<GameObject>(this.characterAssetType, characterPrefabList[visual]);

				var prefab = BaseballAssetBundleManager.Loader.GetAsset<GameObject>();
				var obj = Instantiate(prefab) as GameObject;
				obj.transform.parent = parentObject.transform;

				currentBehavior = obj.GetComponent<BaseballBehavior>();
				// No Visual is passed, so on mobile this character gets the simple shadow.
				SetupShadow(currentBehavior);

				var instantiateObj   = new InstantiateObjectData();
				instantiateObj.visual   = visual;
				instantiateObj.behavior = currentBehavior;
				// The new entry is added already marked with its Visual, so it counts as taken.
				poolList.Add(instantiateObj);

				// The bundle is unloaded once the instance exists.
				BaseballAssetBundleManager.UnloadCharacterAssetBundle(this.characterAssetType, characterPrefabList[visual]);
			}

			yield break;
		}
		else
		{
			// First request for this Visual: the pool list is registered before loading.
			var instantiateObjList = new List<InstantiateObjectData>();
			reserveList.Add(visual, instantiateObjList);

			// 参照リストにビジュアルが存在しないので新しく生成する
			yield return BaseballAssetBundleManager.Loader.LoadAsync<GameObject>(this.characterAssetType, characterPrefabList[visual]);

			// The new instance starts awake under parentObject.
			var prefab = BaseballAssetBundleManager.Loader.GetAsset<GameObject>();
			var obj = Instantiate(prefab) as GameObject;

			obj.transform.parent = parentObject.transform;


			currentBehavior = obj.GetComponent<BaseballBehavior>();
			SetupShadow(currentBehavior);
			
			var instantiateObj = new InstantiateObjectData();
			instantiateObj.visual = visual;
			instantiateObj.behavior = currentBehavior;
			// The new pool's first entry is already in use.
			instantiateObjList.Add(instantiateObj);
			

			// Releases the bundle after instantiation.
			BaseballAssetBundleManager.UnloadCharacterAssetBundle(this.characterAssetType, characterPrefabList[visual]);

			yield break;
		}
	}

	/// <summary>
	/// 使用予定のないオブジェクト類をアンロード
	/// </summary>
	private void UnusedPlayerAssets(Dictionary<Visual, List<InstantiateObjectData>> reservers)
	{
		// Frees every entry in every pool: marks it Invalid, parks it at the reserve origin with
		// reset transform, puts it to sleep, and unbinds its nameplate.
		foreach (KeyValuePair<Visual, List<InstantiateObjectData>> reservePool in reservers)
		{
			foreach (InstantiateObjectData obj in reservePool.Value)
			{
				// Invalid is the marker GetInstanceFromReserveList looks for.
				obj.visual = Visual.Invalid;
				obj.behavior.transform.parent = reserveParentObject.transform;
				obj.behavior.transform.localPosition = Vector3.zero;
				obj.behavior.transform.localRotation = Quaternion.identity;
				obj.behavior.transform.localScale = Vector3.one;
				obj.behavior.Sleep();
				// Unbinds using the role from the last SetPersonality.
				ResetNamePlate(obj.behavior);
			}
		}
	}
	
	/// <summary>
	/// 審判類のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateUmpire()
	{
		// Four umpires: the plate umpire uses Visual.Umpire, and the three base umpires share
		// UmpireField.
		var umpires = new Dictionary<ConstBaseballScene.Role, Visual>()
		{
			{ ConstBaseballScene.Role.Umpire,       Visual.Umpire },
			{ ConstBaseballScene.Role.UmpireFirst,  Visual.UmpireField },
			{ ConstBaseballScene.Role.UmpireSecond, Visual.UmpireField },
			{ ConstBaseballScene.Role.UmpireThird,  Visual.UmpireField }
		};
		
		foreach (KeyValuePair<ConstBaseballScene.Role, Visual> data in umpires)
		{
			// A fresh entry each time, so a new instance is always created; umpires are not kept
			// in any list here.
			var instantiateObj = new InstantiateObjectData ();

			// needsShadow is false so the shadow is added only after the personality is set, just
			// below.
			yield return StartCoroutine(CoInstantiateInternalAsync(data.Value, instantiateObj, false));

			// The appearance record is built from the umpire's role alone.
			instantiateObj.behavior.SetPersonality(new BaseballUmpireAppearanceData(data.Key), data.Key);
			instantiateObj.behavior.transform.position = standbyPosition.transform.position;
			SetupShadow(instantiateObj.behavior);
			yield return null;
		}

		yield break;
	}

	/// <summary>
	/// コーチ類のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateCoach()
	{
		// Three coach figures share one Visual.
		var coaches = new Dictionary<ConstBaseballScene.Role, Visual>()
		{
			{ ConstBaseballScene.Role.Coach,    Visual.Coach },
			{ ConstBaseballScene.Role.Coach1st, Visual.Coach },
			{ ConstBaseballScene.Role.Coach3rd, Visual.Coach }
		};
		
		foreach (KeyValuePair<ConstBaseballScene.Role, Visual> data in coaches)
		{
			var instantiateObj = new InstantiateObjectData ();

			// Loaded without a shadow; SetupShadow runs after SetPersonality.
			yield return StartCoroutine(CoInstantiateInternalAsync(data.Value, instantiateObj, false));

			// All three start with the home first-base coach record; CoSetupCoach later assigns
			// the proper team and role.
			instantiateObj.behavior.SetPersonality(homeCoachAppearanceData[0], data.Key);
			instantiateObj.behavior.transform.position = standbyPosition.transform.position;
			// Appended in the order this loop visits the roles.
			coachActiveList.Add(instantiateObj);
			SetupShadow(instantiateObj.behavior);
			yield return null;
		}

		yield break;
	}

	/// <summary>
	/// ベンチ類のビジュアルをインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateBench(BaseballTeamAppearanceData data, Dictionary<ConstBaseballScene.Role, Visual> dict)
	{
		// Home bench uses area BaseballBench1 and visitor BaseballBench3, loaded through
		// SetupTableManager.
		var loadAreaType = (data.TeamSide == ConstBaseballCommon.TeamSide.Home) ? ConstBaseballScene.Area.BaseballBench1 : ConstBaseballScene.Area.BaseballBench3;
		SetupTableManager.Instance.LoadArea(loadAreaType);

		// A frame after loading the area before figures are created.
		yield return null;

		// Bench prefabs load via Resources from BaseballCharaCommon, not through
		// BaseballAssetBundleManager as players do.
		var loader = new AssetLoader (AssetLoader.LoaderMode.Resources);

		foreach (KeyValuePair<ConstBaseballScene.Role, Visual> bench in dict)
		{
			// The prefab name is platform-dependent through characterPrefabList.
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballCharaCommon, characterPrefabList[bench.Value]);
			var prefab = loader.GetAsset<GameObject>();
			var obj = Instantiate(prefab) as GameObject;

			var instantiateObj = new InstantiateObjectData();
			instantiateObj.visual = bench.Value;
			instantiateObj.behavior = obj.GetComponent<BaseballBehavior>();
			// An instance without a BaseballBehavior gets no parent, shadow or list entry.
			if (instantiateObj.behavior == null) continue;

			instantiateObj.behavior.transform.parent = parentObject.transform;

			SetupShadow(instantiateObj.behavior);
			// Kept for the procedural texture rebuild in CoBeginSetup.
			benchBehaviorList.Add(instantiateObj.behavior);
			yield return null;
		}

		// Releases every bench prefab loaded in the loop.
		loader.UnLoadAll ();
	}
	
	/// <summary>
	/// ある程度フィールドに出るであろう野手をプリロードしておく
	/// </summary>
	private IEnumerator CoPreInstantiateFirstFielders()
	{
		// Uses the current at-bat's defense to fill the fielder pools before the first
		// CoSetupFielder.
		var atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
		var players = atbatData.DefensiveFielder;

		// One instance per fielder, so nine right-handed long-pants fielders give a
		// FielderRightLong pool of nine.
		foreach (KeyValuePair<ConstBaseballCommon.PosId, BaseballScenePlayerData> player in players)
		{
			// Picks the Visual from the player spec, with a default when the spec is missing.
			var visual = GetFielderVisual(player.Value);

			// Creates the pool list the first time a Visual appears.
			if (!fielderReserveList.ContainsKey(visual))
			{
				var instantiateObjList = new List<InstantiateObjectData>();
				fielderReserveList.Add(visual, instantiateObjList);
			}

			yield return BaseballAssetBundleManager.Loader.LoadAsync<GameObject>(this.characterAssetType, characterPrefabList[visual]);

			var prefab = BaseballAssetBundleManager.Loader.GetAsset<GameObject>();
			var obj = Instantiate(prefab) as GameObject;

			var instantiateObj = new InstantiateObjectData();
			instantiateObj.visual = visual;
			instantiateObj.behavior = obj.GetComponent<BaseballBehavior>();
			// Preloaded fielders start parked under the reserve parent with reset transform.
			instantiateObj.behavior.transform.parent = reserveParentObject.transform;
			instantiateObj.behavior.transform.localPosition = Vector3.zero;
			instantiateObj.behavior.transform.localRotation = Quaternion.identity;
			instantiateObj.behavior.transform.localScale = Vector3.one;
			SetupShadow(instantiateObj.behavior);

			// Added with a real Visual, so the release below is needed to make the entries
			// claimable.
			fielderReserveList[visual].Add(instantiateObj);

			yield return null;
		}

		// Marks every preloaded entry free and asleep so CoSetupFielder can claim them.
		UnusedPlayerAssets(fielderReserveList);

		yield break;
	}


	/// <summary>
	/// 人格に合わせた野手のビジュアル情報を取得
	/// </summary>
	private Visual GetFielderVisual(BaseballScenePlayerData playerData)
	{
		// The spec is looked up again from PersonalInfo rather than from the appearance
		// dictionaries.
		var personal = BaseballPlayerSpecProxy.GetPlayerSpec(playerData.PersonalInfo);

		if (personal != null)
		{
			if (personal.ThrowsType == Define.Player.RightAndLeft.Right)
			{
				// Right hand with long pants gives FielderRightLong; otherwise the short variant.
				return (personal.PantsHem == Define.Player.PantsHemType.Long) ? Visual.FielderRightLong : Visual.FielderRightShort;
			}
			else
			{
				return (personal.PantsHem == Define.Player.PantsHemType.Long) ? Visual.FielderLeftLong : Visual.FielderLeftShort;
			}
		}
		
		// Without a spec the default is FielderRightLong.
		return Visual.FielderRightLong;
	}

	/// <summary>
	/// コーチの人格設定
	/// </summary>
	private IEnumerator CoInstantiateCoach(BaseballTeamAppearanceData teamData, ConstBaseballScene.Role role)
	{
		// A fresh entry, so a new coach instance is created each call.
		var instantiateObj = new InstantiateObjectData ();
		currentBehavior = null;

		yield return StartCoroutine(CoInstantiateInternal(Visual.Coach, instantiateObj));

		// Built with the single-argument BaseballBenchAppearanceData constructor from team data
		// only.
		currentBehavior.SetPersonality(new BaseballBenchAppearanceData(teamData), role);
		currentBehavior.transform.position = standbyPosition.transform.position;
		currentBehavior = null;

		yield break;
	}

	/// <summary>
	/// Exactly the entry whose Visual matches is woken under parentObject; every other entry is
	/// parked under the reserve parent and slept. Example: with right-long and left-short pitchers
	/// pooled, asking for PitcherLeftShort sleeps the right-long one.
	/// </summary>
	private void ToggleBehavior(Visual activeVisual, IDictionary<Visual, InstantiateObjectData> list) {
		foreach (var item in list.Values)
		{
			if (item.visual != activeVisual)
			{
				// Parked entries get local origin and identity rotation and scale.
				item.behavior.transform.parent = reserveParentObject.transform;
				item.behavior.transform.localPosition = Vector3.zero;
				item.behavior.transform.localRotation = Quaternion.identity;
				item.behavior.transform.localScale = Vector3.one;
				item.behavior.Sleep();
			}
			else
			{
				// The active entry is also reset to parentObject's local origin, and its caller
				// then moves it to standby.
				item.behavior.transform.parent = parentObject.transform;
				item.behavior.transform.localPosition = Vector3.zero;
				item.behavior.transform.localRotation = Quaternion.identity;
				item.behavior.transform.localScale = Vector3.one;
				item.behavior.Wakeup();
			}
		}
	}

	/// <summary>
	/// Reuses the pooled instance for this Visual or creates one; either way the result is left in
	/// currentBehavior.
	/// </summary>
	private IEnumerator CoInstantiateInternal(Visual visual, IDictionary<Visual, InstantiateObjectData> reserveList)
	{
		if (reserveList.ContainsKey(visual))
		{
			// Wakes the matching instance and sleeps all others.
			ToggleBehavior(visual, reserveList);
			
			currentBehavior = reserveList[visual].behavior;
		}
		else
		{
			// The Visual is not yet in the pool, so this call parks all existing entries.
			ToggleBehavior(visual, reserveList);

			yield return BaseballAssetBundleManager.Loader.LoadAsync<GameObject>(this.characterAssetType, characterPrefabList[visual]);

			var prefab = BaseballAssetBundleManager.Loader.GetAsset<GameObject>();
			var obj = Instantiate(prefab) as GameObject;
			// The new instance starts awake under parentObject.
			obj.transform.parent = parentObject.transform;

			var current = new InstantiateObjectData ();
			current.visual = visual;
			current.behavior = obj.GetComponent<BaseballBehavior>();
			// Passing the Visual lets SetupShadow give pitchers the full projector on mobile.
			SetupShadow(current.behavior, visual);

			// Later requests for this Visual reuse this instance.
			reserveList.Add(visual, current);
			currentBehavior = current.behavior;

			// The bundle is released once the instance exists.
			BaseballAssetBundleManager.UnloadCharacterAssetBundle(this.characterAssetType, characterPrefabList[visual]);
		}

		yield break;
	}

	/// <summary>
	/// 審判、コーチ用のインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateInternalAsync(Visual visual, InstantiateObjectData current, bool needsShadow)
	{
		// Returns early when the entry already holds this Visual. This overload does not set
		// currentBehavior, so callers read current.behavior.
		if (current.visual == visual && current.behavior != null) yield break;

		if (current.behavior != null)
		{
			// A different Visual replaces the old instance through its Remove method.
			current.behavior.Remove();
			current.behavior = null;
			current.visual = Visual.Invalid;
		}

		// Loaded through the shared asset bundle loader with the platform asset type.
		yield return BaseballAssetBundleManager.Loader.LoadAsync<GameObject>(this.characterAssetType, characterPrefabList[visual]);

		var prefab = BaseballAssetBundleManager.Loader.GetAsset<GameObject>();
		var obj = Instantiate(prefab) as GameObject;
		obj.transform.parent = parentObject.transform;

		current.visual = visual;
		// The entry records the new instance and Visual.
		current.behavior = obj.GetComponent<BaseballBehavior>();
		// Umpires and coaches pass false and add their shadow after their personality is set.
		if (needsShadow) SetupShadow(current.behavior);

		// The bundle is released after instantiation.
		BaseballAssetBundleManager.UnloadCharacterAssetBundle(this.characterAssetType, characterPrefabList[visual]);

		yield break;
	}

	/// <summary>
	/// 監督、コーチ用のインスタンス化
	/// </summary>
	private IEnumerator CoInstantiateInternal(Visual visual, InstantiateObjectData current)
	{
		// A matching existing instance is returned through currentBehavior without reloading.
		if (current.visual == visual && current.behavior != null)
		{
			currentBehavior = current.behavior;
			yield break;
		}

		if (current.behavior != null)
		{
			// A different look replaces the old instance.
			current.behavior.Remove();
			current.behavior = null;
			current.visual = Visual.Invalid;
		}

		yield return BaseballAssetBundleManager.Loader.LoadAsync<GameObject>(this.characterAssetType, characterPrefabList[visual]);

		var prefab = BaseballAssetBundleManager.Loader.GetAsset<GameObject>();
		var obj = Instantiate(prefab) as GameObject;
		obj.transform.parent = parentObject.transform;

		current.visual = visual;
		current.behavior = obj.GetComponent<BaseballBehavior>();
		// No Visual is passed, so on mobile this character gets the simple shadow.
		SetupShadow(current.behavior);

		BaseballAssetBundleManager.UnloadCharacterAssetBundle(this.characterAssetType, characterPrefabList[visual]);
		// Set last so callers see the finished instance.
		currentBehavior = current.behavior;

		yield break;
	}

	/// <summary>
	/// 選手名板に人格を紐付ける
	/// </summary>
	private void SetNamePlate(BaseballBehavior behavior) {
		// Keyed by behavior.role, so SetPersonality must have run first.
		GameObject nameplateObj = null;

		// An existing plate for the role is rebound to the new behavior.
		if (namePlateList.ContainsKey(behavior.role)) {
			nameplateObj = namePlateList[behavior.role];
		} else {
			// The first use of a role clones playerNameplatePrefab under the UI root, so both must
			// be present.
			var baseballUIRoot = GameObject.Find("UI Root Baseball");
			nameplateObj = Instantiate(playerNameplatePrefab) as GameObject;
			nameplateObj.transform.parent = baseballUIRoot.transform;
			nameplateObj.transform.localPosition = Vector3.zero;
			nameplateObj.transform.localRotation = Quaternion.identity;
			nameplateObj.transform.localScale = Vector3.one;

			// Cached so later characters in this role reuse the plate.
			namePlateList.Add(behavior.role, nameplateObj);
		}

		if (nameplateObj != null) {
			var nameplate = nameplateObj.GetComponent<BaseballUINamePlate>();

			if (nameplate != null) {
				// Binds the plate to the behavior; objects without a BaseballUINamePlate are left
				// unbound.
				nameplate.SetBehavior(behavior);
			}
		}
	}

	/// <summary>
	/// 選手名板の人格紐付けを解除
	/// </summary>
	private void ResetNamePlate(BaseballBehavior behavior) {
		// Only roles that already have a plate are unbound; the plate object stays for reuse.
		if (namePlateList.ContainsKey(behavior.role)) {
			var nameplate = namePlateList[behavior.role].GetComponent<BaseballUINamePlate>();

			if (nameplate != null) {
				// Clears the plate's link to the behavior.
				nameplate.ResetBehavior();
			}
		}
	}

	/// <summary>
	/// 影設定.
	/// </summary>
	public void setupShadow(BaseballBehavior target) {
		// Public entry point; no Visual is passed, so mobile targets get the simple shadow.
		SetupShadow(target);
	}

	/// <summary>
	///(スクリーン)影設定(投射)
	/// </summary>
	/// <param name="visual">投手以外は無指定で問題ない.</param>
	private void SetupShadow(BaseballBehavior target, Visual visual = Visual.Invalid) {
		// Mobile: pitchers get a projector and all others the simple shadow. PC: every target gets
		// the projector when one was loaded. Each call creates a new shadow object under
		// parentObject.
		if (BaseballPlatform.IsMobile){
			// 投手.
			if (IsPitcherVisual(visual)) {
				if (playerProjectorPrefab != null) {
					var playerProjectorObj = Instantiate(playerProjectorPrefab) as GameObject;

					playerProjectorObj.transform.parent = parentObject.transform;
					// RequireReceiver makes Unity log an error if nothing on the shadow object
					// handles SetTarget.
					playerProjectorObj.SendMessage("SetTarget", target, SendMessageOptions.RequireReceiver);
				}
			// 野手.
			}else{
				// Null on PC, and on mobile set in InstantiateAllObjects.
				if (playerTinyShadowPrefab != null) {
					var playerProjectorObj = Instantiate(playerTinyShadowPrefab) as GameObject;

					playerProjectorObj.transform.parent = parentObject.transform;
					playerProjectorObj.SendMessage("SetTarget", target, SendMessageOptions.RequireReceiver);
				}
			}
		} else {
			// On PC day games outside HS stadiums this is null and no shadow is created.
			if (playerProjectorPrefab != null) {
				var playerProjectorObj = Instantiate(playerProjectorPrefab) as GameObject;

				playerProjectorObj.transform.parent = parentObject.transform;
				playerProjectorObj.SendMessage("SetTarget", target, SendMessageOptions.RequireReceiver);
			}
		}
	}

	/// <summary>
	/// True for exactly the twelve pitcher Visuals: right or left, long or short, each in standard,
	/// F and S variants.
	/// </summary>
	private bool IsPitcherVisual(Visual visual) {
		switch (visual) {
		case Visual.PitcherRightLong:
		case Visual.PitcherRightShort:
		case Visual.PitcherLeftLong:
		case Visual.PitcherLeftShort:
		case Visual.PitcherRightLongF:
		case Visual.PitcherRightShortF:
		case Visual.PitcherLeftLongF:
		case Visual.PitcherLeftShortF:
		case Visual.PitcherRightLongS:
		case Visual.PitcherRightShortS:
		case Visual.PitcherLeftLongS:
		case Visual.PitcherLeftShortS:
			return true;
		default:
			return false;
		}
	}
	#endregion
}

}
