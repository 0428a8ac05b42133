/*
 * Starts a baseball playback scene and then serves as the shared access point for its resources.
 * Start makes sure the application core scene exists and waits for its data. It then loads the
 * game UI, plus the scoreboard when not on mobile, and attaches or looks up the sibling components
 * before raising dataReady. CoStart then decodes the scene data, finds the stadium location
 * markers, loads the spec assets and game sound effects, and starts playback. Exit and OnDestroy
 * write settings back, stop audio and reset the static state.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix {
	public class BaseballPlaybackEngine : MonoBehaviour {
		/// <summary>
		/// Cached by the Instance getter and cleared in OnDestroy, so the next access after
		/// destruction searches the scene again.
		/// </summary>
		private static BaseballPlaybackEngine instance = null;
		/// <summary>
		/// False from Awake until Start has assigned the component fields, and false again after
		/// OnDestroy. baseballSceneData, the location services and the spec parameters are assigned
		/// later in CoStart, so they can still be null while this is true.
		/// </summary>
		public static bool dataReady { get; private set; }
		/// <summary>
		/// Read from PrefsManager at the start of CoStart and written back by
		/// SaveSettingToPrefsManager, which Exit calls.
		/// </summary>
		public static bool nameDisplay { get; set; }
		public static int gameSpeedIndex { get; set; }
		/// <summary>
		/// Searches the scene only while the cache is null. It returns null if no such component
		/// exists.
		/// </summary>
		public static BaseballPlaybackEngine Instance {
			get {
				if (instance == null) {
					instance = GameObject.FindObjectOfType<BaseballPlaybackEngine>();
				}
				return instance;
			}
		}

		public BaseballSceneData baseballSceneData { get; private set; }
		public BaseballLocationBasedService locations { get; private set; }
		public BaseballLocationBasedService locationsLv { get; private set; }
		public BaseballPlayerResources playerResources { get; private set; }
		public BaseballWaitManager waitManager { get; private set; }
		public BaseballFieldingParameter fieldingParameter { get; private set; }
		public BaseballBallParameter ballParameter { get; private set; }
		public BaseballThrowingBallParameter throwingBallParameter { get; private set; }
		public BaseballCharacterParameter characterParameter { get; private set; }
		public BaseballBreakingBallScriptableObject breakingBallParameter { get; private set; }
		public BaseballAnimationDefaultClipList animationDefaultClipList { get; private set; }
		public BaseballAnimationEventInfoList animationEventInfoList { get; private set; }
		public BaseballScenePersistentData persistentData { get; private set; }
		public BaseballBgmController bgmController { get; private set; }
		public BaseballCutSceneInfoList cutSceneInfoList { get; private set; }
		public BaseballStadiumDesign stadiumDesign { get; private set; }
		public BaseballAssetCache assetCache { get; private set; }
		public BaseballMessageManager messageManager { get; private set; }
		public BaseballObjectRepository objectRepository { get; private set; }
		public BaseballSceneSkip sceneSkip { get; private set; }
		public BaseballAnimationParameter animationParameter { get; private set; }
		public BaseballStadiumResources stadiumResources { get; private set; }

		public bool digestFadeInRequested { get; set; }
		public bool replayFadeInRequested { get; set; }

		private BaseballScenePlayback scenePlayback = null;
		private BaseballDataDecoder dataDecoder = null;

		private void Awake() {
			dataReady = false;
		}

		/// <summary>
		/// The steps run in a fixed order. The component fields must be assigned before CoStart
		/// runs, because CoStart calls into dataDecoder, playerResources and bgmController.
		/// </summary>
		private IEnumerator Start() {
			if(!ApplicationCore.IsExist) {
				SceneManager.AddScene(ScenePattern.ApplicationCore);
			}

			// Created before the wait loop, so it exists even while the application core is still
			// loading.
			waitManager = new BaseballWaitManager();
			// Polls once per frame until the core reports its data ready.
			while(!ApplicationCore.dataReady) {
				yield return null;
			}

			yield return StartCoroutine(CoLoadBaseballUI());

			if(!BaseballPlatform.IsMobile) {
				yield return StartCoroutine(CoLoadScoreboard(BaseballSettingsProxy.StadiumLevel));
			}

			// Components fetched with GetComponent must already be on this GameObject. If one is
			// missing its field stays null, and CoStart throws a NullReferenceException at the
			// first use, for example dataDecoder.Load().
			dataDecoder = gameObject.GetComponent<BaseballDataDecoder>();
			stadiumResources = gameObject.AddComponent<BaseballStadiumResources>();
			scenePlayback = gameObject.AddComponent<BaseballScenePlayback>();
			playerResources = gameObject.GetComponent<BaseballPlayerResources>();
			bgmController = gameObject.GetComponent<BaseballBgmController>();
			persistentData = gameObject.AddComponent<BaseballScenePersistentData>();
			assetCache = gameObject.AddComponent<BaseballAssetCache>();
			messageManager = gameObject.GetComponent<BaseballMessageManager>();
			objectRepository = gameObject.GetComponent<BaseballObjectRepository>();
			sceneSkip = gameObject.AddComponent<BaseballSceneSkip>();
			// Raised before CoStart runs, so the scene data and parameter assets are not loaded
			// yet at this point.
			dataReady = true;

			yield return StartCoroutine(CoStart());
		}

		private IEnumerator CoStart() {
			LoadSettingFromPrefsManager();
			// ポテンシャルパラメーターを読み込む。これが最初に読み出されないと、選手名を表示ONにした際に
			// そのあとにこのデータにアクセスするとデフォルト値になってしまう
			BaseballPotentialSpecProxy.Load();

			baseballSceneData = dataDecoder.Load();

			// チームロゴリソースの読み込み
			yield return StartCoroutine(playerResources.CoLoadTeamLogoResources());

			{
				// If the object is missing, the error is logged and locations stays null, and
				// startup continues anyway.
				GameObject go = GameObject.Find("StadiumLocations");
				if(go != null) {
					locations = go.GetComponent<BaseballLocationBasedService>();
				}
				else {
					Debug.LogError("not found StadiumLocations.");
				}
			}

			int stadiumLevel = BaseballSettingsProxy.StadiumLevel;

			{
				// The name depends on the stadium level; level 2, for example, looks for
				// "StadiumLocationsLv2".
				GameObject go = GameObject.Find("StadiumLocationsLv" + stadiumLevel);
				if(go != null) {
					locationsLv = go.GetComponent<BaseballLocationBasedService>();
				}
				else {
					Debug.LogError("not found StadiumLocationsLv" + stadiumLevel + ".");
				}
			}

			// The BGM parameters and sound effects below are set up only after every spec asset
			// has been requested.
			yield return StartCoroutine(CoLoadDataAsync(stadiumLevel));

			int gallery = BaseballSettingsProxy.NumGallery;
			int maxGallery = BaseballSettingsProxy.MaxGallery;

			// ギャラリーBGMをAISACにセットする
			bgmController.SetAisacParameter(stadiumLevel, gallery, maxGallery);

			// ゲーム再生に利用するSEを読みこむ
			yield return SeHandler.Instance.DownloadAddSe(SeID.CueCategory.Game);
			// Waits one more frame after the download finishes and before the tips end and
			// playback begins.
			yield return null;

			// ゲームシーンの再生直前にコールする
			ProgressHelper.EndTips();

			// 再生開始
			scenePlayback.PlayScene();
		}

		/// <summary>
		/// Lets the digest BGM stop with immediately set to false, restores the target frame rate,
		/// and resets Time.timeScale to 1 so any speed change made during playback ends.
		/// </summary>
		public void ToScoreboard() {
			bgmController.StopDigest(immediately: false);
			GraphicsSettingsWindow.ChangeTargetFrameRate(true);
			Time.timeScale = 1.0f;
		}

		/// <summary>
		/// Stops this component's coroutines first, so loading or playback driven by them stops
		/// before settings are saved. bgmController is null-checked because it is still unassigned
		/// if Start has not reached that point.
		/// </summary>
		public void Exit() {
			StopAllCoroutines();
			SaveSettingToPrefsManager();
			if(bgmController != null) {
				bgmController.StopAll();
			}

			SeHandler.Instance.RemoveCueSheet(SeID.CueCategory.GameUmpire, BaseballSettingsProxy.umpireCueSheetName);

			// 設定をデフォルトに戻してから戻る
			GraphicsSettingsWindow.ChangeTargetFrameRate(true);
			Time.timeScale = 1.0f;
		}

		/// <summary>
		/// Writes the raw scene data as a ScriptableObject asset at the given path. It does nothing
		/// if no scene data is loaded.
		/// </summary>
		public void Save(string path) {
			if(baseballSceneData != null) {
				BaseballSceneDataUtility.SaveToScriptableObject(path, baseballSceneData.rawData);
			}
		}

		public void SaveToYAML() {
			if(baseballSceneData != null) {
				baseballSceneData.SerializeTeamData();
				// A gameId of 123, for example, gives "scene_data-123.asset" directly under
				// Application.dataPath.
				string fileName = "scene_data-" + baseballSceneData.rawData.gameId + ".asset";
				BaseballSceneDataUtility.SaveToScriptableObject(Path.Combine(Application.dataPath, fileName), baseballSceneData.rawData);
			}
		}

		/// <summary>
		/// Prefers the scene bytes held by UIBaseballHelper.sceneInfo and falls back to the
		/// settings' scene TextAsset. In both cases it writes the scene file and a team data file
		/// one folder above Application.dataPath. If neither source exists, nothing is written.
		/// </summary>
		public void SaveToBinary() {
			if(baseballSceneData != null) {
				if(UIBaseballHelper.sceneInfo != null && UIBaseballHelper.sceneInfo.param.data.sceneData != null) {
					// アセットバンドルからシーンデータを設定した場合はそれをバイナリで保存
					string fileName = "scene_data-" + baseballSceneData.rawData.gameId + ".bytes";
					BaseballSceneDataUtility.SaveToFile(Path.Combine(Application.dataPath + "/../", fileName), UIBaseballHelper.sceneInfo.param.data.sceneData);

					fileName = "team_data-" + baseballSceneData.rawData.gameId + ".bytes";
					BaseballSceneDataUtility.SaveTeamDataToCSV(Path.Combine(Application.dataPath + "/../", fileName), UIBaseballHelper.sceneInfo.sceneData);
				}
				else if (BaseballSettingsProxy.Settings.sceneData != null) {
					// The as cast gives null when the scene data is not a TextAsset, and then
					// nothing is saved.
					var textAsset = BaseballSettingsProxy.Settings.sceneData as TextAsset;
					if(textAsset != null) {
						string fileName = BaseballSettingsProxy.Settings.sceneFileName + ".bytes";
						BaseballSceneDataUtility.SaveToFile(Path.Combine(Application.dataPath + "/../", fileName), textAsset.bytes);

						fileName = "team_data-" + baseballSceneData.rawData.gameId + ".bytes";
						BaseballSceneDataUtility.SaveTeamDataToCSV(Path.Combine(Application.dataPath + "/../", fileName), baseballSceneData);
					}
				}
			}
		}

		/// <summary>
		/// Chooses the loader by exact, case-sensitive extension match. Any other extension, or a
		/// path with none, leaves baseballSceneData unchanged.
		/// </summary>
		public void Load(string path) {
			string extension = Path.GetExtension(path);
			if(extension.Equals(".bin")) {
				baseballSceneData = BaseballSceneDataUtility.LoadFromBinary(path);
			}
			else if (extension.Equals(".json")) {
				baseballSceneData = BaseballSceneDataUtility.LoadFromJsonFile(path);
			}
			else if (extension.Equals(".asset")) {
				baseballSceneData = BaseballSceneDataUtility.LoadFromScriptableObject(path);
			}
		}

		/// <summary>
		/// Clearing the static fields keeps a later scene from seeing a destroyed instance or a
		/// stale ready flag.
		/// </summary>
		private void OnDestroy() {
			if(playerResources != null) {
				playerResources.UnloadTeamUniformResources();
				playerResources = null;
			}
			instance = null;
			dataReady = false;
		}

		/// <summary>
		/// Like PlayDigest and PlayInning, this does nothing until Start has added scenePlayback.
		/// </summary>
		public void PlayAll() {
			if(scenePlayback != null) {
				scenePlayback.PlayAll();
			}
		}

		public void PlayDigest() {
			if(scenePlayback != null) {
				scenePlayback.PlayDigest();
			}
		}

		public void PlayInning(ConstBaseballCommon.Inning inning, ConstBaseballCommon.TeamSide teamSide) {
			if(scenePlayback != null) {
				scenePlayback.PlayInning(inning, teamSide);
			}
		}

		/// <summary>
		/// Loads the mobile or desktop UI prefab, then instantiates and renames it. The loader is
		/// released afterwards, while the instantiated object stays in the scene.
		/// </summary>
		private IEnumerator CoLoadBaseballUI() {
			var loader = AssetLoader.Create();
			if (BaseballPlatform.IsMobile) {
				yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballGameUIMoble, "BaseballGameUI_mobile");
			} else {
				yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballGameUI, "BaseballGameUI");
			}
			if(loader.isDone) {
				var asset = loader.GetAsset<GameObject>();
				if (asset != null) {
					var ui_obj = GameObject.Instantiate(asset) as GameObject;
					ui_obj.name = "UI Root Baseball";

					// UIの位置では見えなくするが、名称にImageとあるものは描画を回避して名称で判定した場合にヒットしてしまうため
					ui_obj.transform.position = new Vector3(0, 1000, 0);
				}
			}
			loader.UnLoadAll();
		}

		private IEnumerator CoLoadScoreboard(int stadiumLevel) {
			var loader = AssetLoader.Create();
			// Stadium level 3, for example, loads and names the object "StadiumScoreboardLv3".
			string assetPath = string.Format("StadiumScoreboardLv{0}", stadiumLevel);
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Scoreboard, assetPath);
			if(loader.isDone) {
				var asset = loader.GetAsset<GameObject>();
				if(asset != null) {
					var obj = GameObject.Instantiate(asset) as GameObject;
					obj.name = assetPath;

					// UIの位置では見えなくするが、名称にImageとあるものは描画を回避して名称で判定した場合にヒットしてしまうため
					obj.transform.position = new Vector3(0, 1000, 0);
				}
			}
			loader.UnLoadAll();
		}

		/// <summary>
		/// Loads persistent data and the effect cache first. It then requests ten spec assets one
		/// after another through a single loader. Each field is assigned only when the loader
		/// reports isDone, and otherwise stays null.
		/// </summary>
		private IEnumerator CoLoadDataAsync(int stadiumLevel) {
			yield return StartCoroutine(persistentData.CoLoadAsync());
			yield return StartCoroutine(assetCache.CoLoadAndCacheEffect(stadiumLevel));

			var loader = AssetLoader.Create();

			{
				yield return loader.LoadAsync<BaseballFieldingParameter>(
					AssetLoader.Type.BaseballSpec,
					"BaseballFieldingParameter"
				);
				if(loader.isDone) {
					fieldingParameter = loader.GetAsset<BaseballFieldingParameter>();
				}
			}

			{
				yield return loader.LoadAsync<BaseballBallParameter>(
					AssetLoader.Type.BaseballSpec,
					"BaseballBallParameter"
				);
				if(loader.isDone) {
					ballParameter = loader.GetAsset<BaseballBallParameter>();
				}
			}

			{
				yield return loader.LoadAsync<BaseballThrowingBallParameter>(
					AssetLoader.Type.BaseballSpec,
					"BaseballThrowingBallParameter"
				);
				if(loader.isDone) {
					throwingBallParameter = loader.GetAsset<BaseballThrowingBallParameter>();
				}
			}

			{
				// The asset name here differs from the type name; the type is a ScriptableObject
				// class.
				yield return loader.LoadAsync<BaseballBreakingBallScriptableObject>(
					AssetLoader.Type.BaseballSpec,
					"BaseballBreakingBallParameter"
				);
				if(loader.isDone) {
					breakingBallParameter = loader.GetAsset<BaseballBreakingBallScriptableObject>();
				}
			}

			{
				yield return loader.LoadAsync<BaseballCharacterParameter>(
					AssetLoader.Type.BaseballSpec,
					"BaseballCharacterParameter"
				);
				if(loader.isDone) {
					characterParameter = loader.GetAsset<BaseballCharacterParameter>();
				}
			}

			{
				yield return loader.LoadAsync<BaseballAnimationDefaultClipList>(
					AssetLoader.Type.BaseballSpec,
					"BaseballAnimationDefaultClipList"
				);
				if(loader.isDone) {
					animationDefaultClipList = loader.GetAsset<BaseballAnimationDefaultClipList>();
				}
			}

			{
				yield return loader.LoadAsync<BaseballAnimationEventInfoList>(
					AssetLoader.Type.BaseballSpec,
					"BaseballAnimationEventInfoList"
				);
				if(loader.isDone) {
					animationEventInfoList = loader.GetAsset<BaseballAnimationEventInfoList>();
				}
			}

			{
				yield return loader.LoadAsync<BaseballCutSceneInfoList>(
					AssetLoader.Type.BaseballSpec,
					"BaseballCutSceneInfoList"
				);
				if(loader.isDone) {
					cutSceneInfoList = loader.GetAsset<BaseballCutSceneInfoList>();
				}
			}

			{
				yield return loader.LoadAsync<BaseballStadiumDesign>(
					AssetLoader.Type.BaseballSpec,
					"BaseballStadiumDesign"
				);
				if(loader.isDone) {
					stadiumDesign = loader.GetAsset<BaseballStadiumDesign>();
				}
			}

			{
				yield return loader.LoadAsync<BaseballAnimationParameter>(
					AssetLoader.Type.BaseballSpec,
					"BaseballAnimationParameter"
				);
				if(loader.isDone) {
					animationParameter = loader.GetAsset<BaseballAnimationParameter>();
				}
			}

			loader.UnLoadAll();
		}

		/// <summary>
		/// Copies both static settings out of PrefsManager so that runtime changes can be saved
		/// back by SaveSettingToPrefsManager.
		/// </summary>
		private void LoadSettingFromPrefsManager() {
			nameDisplay = MonoBehaviourSingleton<PrefsManager>.Instance.BaseballPlayerName;
			gameSpeedIndex = MonoBehaviourSingleton<PrefsManager>.Instance.BaseballGameSpeedIndex;
		}

		public void SaveSettingToPrefsManager() {
			MonoBehaviourSingleton<PrefsManager>.Instance.BaseballPlayerName = nameDisplay;
			MonoBehaviourSingleton<PrefsManager>.Instance.BaseballGameSpeedIndex = gameSpeedIndex;
		}
	}
}
