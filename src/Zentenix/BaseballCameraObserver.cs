/*
 * Chooses which scene camera renders and which camera state it runs, based on a game situation and
 * at-bat data, and also plays animator-driven event shots. Start waits for the playback engine's
 * data, sets up every camera behaviour's state machine, and builds a type-to-camera dictionary
 * with only the first repository camera active. It then loads the per-stadium camera data asset
 * and shows PCRight, and only after that finds the event camera. SetCamera(atbatData, situation)
 * stops any event shot, asks SetEditCamera for situation-specific asset data, and falls back to
 * SetPresetCamera's fixed mapping. Both routes end in ChangeCamera plus ChangeCameraState, or in
 * PlayEventCamera. CurrentCamera, the event camera and defaultCameraData are shared by all paths,
 * so situation calls need Start to have finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityStandardAssets.ImageEffects;
using Zentenix.Define.Player;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballCameraObserver : MonoBehaviour
	{
		/// <summary>
		/// Lazily filled singleton: the first Instance access searches the scene. OnDestroy clears
		/// it, so a later scene's component is found afresh.
		/// </summary>
		private static BaseballCameraObserver instance;
        public static BaseballCameraObserver Instance
        {
            get
            {
                if (instance == null)
                {
                    // When no such component exists this stays null, and every later access
                    // searches again.
                    instance = FindObjectOfType<BaseballCameraObserver>();
                }
                return instance;
            }
        }

		/// <summary>
		/// カメラリポジトリのリスト
		/// </summary>
		[SerializeField] private List<CameraEntity> cameraRepository;

		/// <summary>
		/// ChangeCameraState passes these values to the camera behaviour as their member names via
		/// ToString, not as numbers. Renaming a member therefore changes the state that gets
		/// requested.
		/// </summary>
		public enum CameraStateName : int
		{
			None = 0,           // 処理無し
			Reposition,         // 再配置(同じシーンで遷移するときにリポジション)
			Idle,               // 待機状態
			RotationLookAt,     // ターゲットを中心に回転
			RotationCamera,     // カメラを中心に回転
			ZoomUp,				// ズーム
			LookAt,             // 特定
			InFieldPlay,		// 内野手
			OutFieldPlay,		// 外野手
			InFieldFly,			// 内野フライ
			OutFieldFly,		// 外野フライ
			TagUp,				// タッチアップ
			Scroll,				// スクロール
			LookRunner,			// 走者
			LookHomeIn,			// ホームイン
			BatterSwitch,		// 選手交代
			PitcherSwitch,		// 投手交代
			RunnerSwitch,		// 代走交代
			FielderSwitch,		// 野手交代
			StealingSecond,		// 盗塁2塁
			StealingThird,		// 盗塁3塁
			WildPitch,			// ワイルドピッチ
			ForceIn,			// 封殺
			LookManager,		// ベンチから見る
			IntroBatter,		// 打者紹介
			HandHeld,			// 手持ちカメラ
			SecondToThird,		// 2塁→3塁の盗塁
			ThirdToSecond,		// 3塁→2塁の盗塁
			Debug,				// デバグ
		}

		/// <summary>
		/// シチュエーション
		/// </summary>
		public enum Situation : int
		{
			/// <summary>
			/// None and Debug match no case in SetPresetCamera and fall to the default in
			/// SetEditCamera. Passing None still updates CurrentSituation and stops the event
			/// camera, but switches nothing.
			/// </summary>
			None = 0,
			Starting,			// スターティングメンバー
			StartingBravo,		// スターティングメンバー
			StartingCharlie,	// スターティングメンバー
			IntroBatter,		// 打者紹介
			Pitching,			// 投球
			Fielding,			// インプレイ
			FieldingGrounder,	// 内野ゴロ
			FieldingFly,		// 内野フライ
			PitcherSwitch,		// 投手交代
			BatterSwitch,		// 代打交代
			RunnerSwitch,		// 代走交代
			FielderSwitch,		// 野手交代
			ChangeInning,		// 攻守交代
			GameAndSetNormal,	// ゲームセット（通常時）
			GameAndSetWinning,	// ゲームセット（勝利時）
			GameAndSetChampion,	// ゲームセット（ちゃんぴおん時）
			GameAndSetScoreboard,// ゲームセット（掲示板）
			HomeRunThird,		// 本塁打、レフトスタンドに行ったと確認するまでの間
			HomeRunHomeIn,		// 本塁打、ランナーとともに帰還
			RoundBaseRunner,	// 本塁打以外の進塁する時のランナー
			StopOnBaseRunner,	// 走者が止まる際のランナー
			StopOnBaseRunner1st,// 走者が止まる際のランナー
			StealingSecond,		// 盗塁
			StealingThird,		// 盗塁
			DoubleSteal,		// ダブルスチール
			HomeIn,				// ホームイン
			TagUp,				// タッチアップ
			WildPitch,			// ワイルドピッチ
			ForceIn,			// 封殺
			PitcherSwitchManager,// 投手テロップ
			BatterSwitchManager,// 打者テロップ
			RunnerSwitchManager,// 走者テロップ
			FielderSwitchManager,// 野手テロップ
			ScoreBoard,			// 得点板のリアルタイム
			CutScene,			// カットシーン
			Debug,				// デバグ
		} 

		/// <summary>
		/// Set by LoadCameraDataAsset from the stadium level, e.g. level 2 on the non-mobile path
		/// gives "CameraDataLv2".
		/// </summary>
		[HideInInspector] public string cameraDataFileName;
		/// <summary>
		/// Found in Start as a child named "Focus_Camera", searched with the last argument true.
		/// </summary>
		[HideInInspector] public GameObject focusCamera;
		/// <summary>
		/// Child named "Camera_Event", driven by its Animator. FielderSwitch moves and turns its
		/// parent, and StopEventCamera puts the parent back at the origin with identity rotation.
		/// </summary>
		GameObject eventCamera;
		Animator eventCameraAnimator;
		/// <summary>
		/// Animator state stored by SetEventCamera and played when the CutScene situation reaches
		/// SetPresetCamera.
		/// </summary>
		private string eventCameraStateName;
		/// <summary>
		/// Name of the last event state played; StopEventCamera resets it to empty.
		/// </summary>
		private string eventCameraDisplayName;
		/// <summary>
		/// Empty GameObject created at the end of Start and parented under this object.
		/// </summary>
		[HideInInspector] public GameObject lookAtObject;
		/// <summary>
		/// Position, rotation and lens data per camera object name. Start replaces the Inspector
		/// value with the loaded stadium asset.
		/// </summary>
		public BaseballCameraScriptable defaultCameraData;

		/// <summary>
		/// 現在のカメラのエンティティ
		/// </summary>
		public CameraEntity CurrentCamera { get; private set; }

		/// <summary>
		/// 現在のカメラの型
		/// </summary>
		public ConstBaseballScene.CameraPositionType CurrentCameraType { get; set; }

		/// <summary>
		/// 現在のシチュエーション
		/// </summary>
		public Situation CurrentSituation { get; private set; }

		/// <summary>
		/// 現在のカメラステート名
		/// </summary>
		public CameraStateName CurrentCameraStateName { get; private set; }
		/// <summary>
		/// 表示用カメラステート名
		/// </summary>
		public string DisplayCameraStateName
		{
			get
			{
				// Reads the state from the current camera's behaviour and returns "None" when that
				// camera has no behaviour.
				BaseballCameraMonoBehavior behavior = CurrentCamera.camera.GetComponent<BaseballCameraMonoBehavior>();
				if (behavior != null)
				{
					return behavior.CurrentStateName;
				}
				return "None";
			}
		}
		/// <summary>
		/// 俯瞰カメラかどうか
		/// </summary>
		public bool IsOverview
		{
			get
			{
				// True only for the three fielding situations; every other situation, None
				// included, gives false.
				if (CurrentSituation == Situation.Fielding ||
					CurrentSituation == Situation.FieldingFly ||
					CurrentSituation == Situation.FieldingGrounder)
				{
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Multiplies the stored field of view in SetCameraData before fieldOfViewOffset is added,
		/// e.g. 40 × 1.0 + 0 = 40, or 40 × 1.5 − 5 = 55.
		/// </summary>
		public float fieldOfViewRate = 1.0f;	//!< 視野レート

		private Vector2 textPosition = new Vector2(12, 100);
		/// <summary>
		/// Inverse of toCameraNameDict; when a camera type is added, both maps need the entry.
		/// </summary>
		private readonly Dictionary<string, ConstBaseballScene.CameraPositionType> toCameraTypeDict = new Dictionary<string, ConstBaseballScene.CameraPositionType> () {
			{ "Camera_PC_Right",	ConstBaseballScene.CameraPositionType.PCRight },
			{ "Camera_1stUp",		ConstBaseballScene.CameraPositionType.FirstUp },
			{ "Camera_1stSide",		ConstBaseballScene.CameraPositionType.FirstSide },
			{ "Camera_3rdUp",		ConstBaseballScene.CameraPositionType.ThirdUp },
			{ "Camera_3rdSide",		ConstBaseballScene.CameraPositionType.ThirdSide },
			{ "Camera_Backnet",		ConstBaseballScene.CameraPositionType.Backnet },
			{ "Camera_Invisible",	ConstBaseballScene.CameraPositionType.Invisible },
		};
		/// <summary>
		/// Turns a camera type into the camera object name. That name is the key for lookups in
		/// defaultCameraData and must equal data.name for SetCameraData to apply. Types missing
		/// here, such as Debug, get no asset data through SetCamera(type, state).
		/// </summary>
		private readonly Dictionary<ConstBaseballScene.CameraPositionType, string> toCameraNameDict = new Dictionary<ConstBaseballScene.CameraPositionType, string> () {
			{ ConstBaseballScene.CameraPositionType.PCRight,	"Camera_PC_Right" },
			{ ConstBaseballScene.CameraPositionType.FirstUp,	"Camera_1stUp" },
			{ ConstBaseballScene.CameraPositionType.FirstSide,	"Camera_1stSide" },
			{ ConstBaseballScene.CameraPositionType.ThirdUp,	"Camera_3rdUp" },
			{ ConstBaseballScene.CameraPositionType.ThirdSide,	"Camera_3rdSide" },
			{ ConstBaseballScene.CameraPositionType.Backnet,	"Camera_Backnet" },
			{ ConstBaseballScene.CameraPositionType.Invisible,	"Camera_Invisible" },
		};

		/// <summary>
		/// カメラの型からエンティティへの辞書
		/// </summary>
		private Dictionary<ConstBaseballScene.CameraPositionType, CameraEntity> cameraDictionary;

		// 投球・進塁方向
		[HideInInspector] public Vector3 ThrowingDirection { get; set; }
		public float ThrowingMarginTime { get; set; }

		/// <summary>
		/// 初期化
		/// </summary>
		IEnumerator Start()
		{
			// Checks once per frame until BaseballPlaybackEngine.dataReady turns true; no camera
			// setup happens before that.
			while (BaseballPlaybackEngine.dataReady == false)
			{
				yield return null;
			}

			// Runs first, with the true argument, so inactive children are included and every
			// behaviour has a state machine before cameras are switched off below.
			SetupCameraStateMachineAll();

			// ---------------------------------
			//	カメラの準備
			// ---------------------------------
			cameraDictionary = new Dictionary<ConstBaseballScene.CameraPositionType, CameraEntity>();
			// Add throws on a duplicate cameraType, so each repository entry needs its own type.
			// An empty repository makes the [0] access below throw.
			foreach (CameraEntity cameraEntity in cameraRepository)
			{
				cameraDictionary.Add(cameraEntity.cameraType, cameraEntity);
			}
			// The first entry becomes current; all cameras are then disabled and this one
			// re-enabled, leaving exactly one active.
			CurrentCamera = cameraRepository[0];
			foreach (CameraEntity cameraEntity in cameraRepository)
			{
				cameraEntity.camera.gameObject.SetActive(false);
			}
			CurrentCamera.camera.gameObject.SetActive(true);

			// Waits for the asset load, because the SetCamera call below reads defaultCameraData.
			yield return StartCoroutine(LoadCameraDataAsset(BaseballSettingsProxy.StadiumLevel));

			// The opening view is PCRight; the None state is turned into Idle inside SetCamera.
			SetCamera(ConstBaseballScene.CameraPositionType.PCRight, BaseballCameraObserver.CameraStateName.None);

			// These lookups run after the SetCamera above, which does not touch eventCamera.
			// SetCamera(atbatData, situation) does touch it through StopEventCamera, so it needs
			// this step done first.
			focusCamera = UnityExtention.FindChild(gameObject, "Focus_Camera", true);
			eventCamera = UnityExtention.FindChild(gameObject, "Camera_Event", true);
			eventCameraAnimator = eventCamera.GetComponent<Animator>();

			lookAtObject = new GameObject();
			lookAtObject.name = "LookAt_Object";
			lookAtObject.transform.parent = gameObject.transform;
		}

		void Update()
		{
		}

	// -------------------------------------------------------------------
	//	カメラの動的操作
	// -------------------------------------------------------------------

        void OnDestroy()
        {
            // Clearing the cache stops Instance from returning a destroyed object.
            instance = null;
        }

		/// <summary>
		/// 全カメラのステートマネージャをセットアップする
		/// </summary>
		void SetupCameraStateMachineAll()
		{
			BaseballCameraMonoBehavior[] behaviorArray = GetComponentsInChildren<BaseballCameraMonoBehavior>(true);
			foreach (var behavior in behaviorArray)
			{
				behavior.SetupStateMachine();
			}
		}

		/// <summary>
		/// カメラをセットする
		/// </summary>
		/// <param name="atbatData">Atbat data.</param>
		/// <param name="situation">Situation.</param>
		public void SetCamera(BaseballSceneAtBatData atbatData, Situation situation)
		{
			// Debug mode skips everything else, including the CurrentSituation update.
			if(useDebugCamera)
			{
				SetCamera(ConstBaseballScene.CameraPositionType.Debug, CameraStateName.Debug);
				return;
			}

			CurrentSituation = situation;

			// Re-enables the current camera and resets the event rig before a new shot is picked;
			// the preset path may start an event shot again right away.
			StopEventCamera();

			// デプスオブフィールド
			SetEnabledDepthOfField(CurrentCamera.camera, true);

			// Asset data tuned for this situation wins; the hard-coded mapping is used when it
			// gives none.
			if(SetEditCamera(atbatData, situation) == false)
			{
				SetPresetCamera(atbatData, situation);
			}
		}

		///<summary>
		/// カメラのセット
		/// </summary>
		public void SetEventCamera(BaseballSceneAtBatData data, string cameraStateName)
		{
			// CutScene is in no SetEditCamera case, so SetCamera falls through to SetPresetCamera,
			// which plays this stored state.
			eventCameraStateName = cameraStateName;
			SetCamera(data, Situation.CutScene);
		}

		/// <summary>
		/// あらかじめ設定されてあるカメラをセットする
		/// </summary>
		bool SetEditCamera(BaseballSceneAtBatData atbatData, Situation situation)
		{
			// デフォルトカメラ
			ConstBaseballScene.CameraPositionType camera = ConstBaseballScene.CameraPositionType.FirstUp;
			// Defaults kept by cases that assign nothing, such as GameAndSet*, HomeIn,
			// HomeRunThird and WildPitch. FieldingGrounder and FieldingFly also keep them when
			// their condition fails. For example, a grounder to second looks up "Camera_1stUp"
			// data for FieldingGrounder.
			CameraStateName name = CameraStateName.Idle;

			switch(situation)
			{
			case Situation.Starting:
				camera = ConstBaseballScene.CameraPositionType.FirstUp;
				name = CameraStateName.RotationLookAt;
				break;
			case Situation.StartingBravo:
				camera = ConstBaseballScene.CameraPositionType.FirstUp;
				name = CameraStateName.RotationCamera;
				break;
			case Situation.StartingCharlie:
				camera = ConstBaseballScene.CameraPositionType.FirstUp;
				name = CameraStateName.RotationLookAt;
				break;
			case Situation.Fielding:
				camera = BaseballSceneQuery.GetCamera(atbatData);
				name = CameraStateName.LookAt;
				break;
			case Situation.FieldingGrounder:
				// Grounders to third or shortstop are shown from the first-base side.
				if(atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Third ||
					atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Shortstop)
				{
					camera = ConstBaseballScene.CameraPositionType.FirstSide;
					name = CameraStateName.LookAt;
				}
				break;
			case Situation.FieldingFly:
				if(atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Catcher)
				{
					camera = ConstBaseballScene.CameraPositionType.Backnet;
					name = CameraStateName.LookAt;
				}
				break;
			case Situation.GameAndSetNormal:
			case Situation.GameAndSetWinning:
			case Situation.GameAndSetChampion:
				break;
			case Situation.GameAndSetScoreboard:
				break;
			case Situation.RoundBaseRunner:
			case Situation.StopOnBaseRunner:
			case Situation.StopOnBaseRunner1st:
				camera = ConstBaseballScene.CameraPositionType.FirstSide;
				name = CameraStateName.LookRunner;
				break;
			case Situation.HomeIn:
				break;
			case Situation.HomeRunThird:
				break;
			case Situation.HomeRunHomeIn:
				name = CameraStateName.LookRunner;
				// Home side uses PCRight; any other side uses FirstSide.
				if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
				{
					camera = ConstBaseballScene.CameraPositionType.PCRight;
				}
				else
				{
					camera = ConstBaseballScene.CameraPositionType.FirstSide;
				}
				break;
			case Situation.WildPitch:
				break;
			case Situation.ScoreBoard:
				camera = ConstBaseballScene.CameraPositionType.Invisible;
				name = BaseballCameraObserver.CameraStateName.None;
				break;
			default:
				// Situations without a case here (Pitching, IntroBatter, ChangeInning, steals,
				// switches, CutScene and others) go straight to the preset mapping.
				return false;
			}

			// Asks the asset for data tied to both this camera name and the situation; null means
			// none was authored, and the preset mapping is used instead.
			BaseballCameraScriptable.cameraInnerData data = defaultCameraData.TryGetCameraData(toCameraNameDict[camera], situation);
			if(data != null)
			{
				// Uses the overload that takes data, so the shot's position and lens come from
				// this situation entry rather than the camera's basic data.
				SetCamera(camera, name, data);
				return true;
			}

			return false;
		}

		/// <summary>
		/// あらかじめ設定されてある定数カメラをセットする
		/// </summary>
		void SetPresetCamera(BaseballSceneAtBatData data, Situation situation)
		{
			// Each case either switches to a fixed camera and state or plays an event-camera
			// animation. None and Debug match no case and leave the view as StopEventCamera left
			// it.
			switch(situation)
			{
			case Situation.Starting:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstUp, BaseballCameraObserver.CameraStateName.RotationLookAt);
				break;
			case Situation.StartingBravo:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstUp, BaseballCameraObserver.CameraStateName.RotationCamera);
				break;
			case Situation.StartingCharlie:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstUp, BaseballCameraObserver.CameraStateName.RotationLookAt);
				break;
			case Situation.Pitching:
				SetCamera(ConstBaseballScene.CameraPositionType.PCRight, CameraStateName.None);
				break;
			case Situation.IntroBatter:
				BaseballScenePlayerData scenePlayerData = data.Batter;
				global::PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(scenePlayerData.PersonalInfo);
				// A right-handed batter is framed from the first-base side; any other value of the
				// batting type uses the third-base side.
				RightAndLeft type = playerSpec.GetConcreteStrikesType();
				if(type == RightAndLeft.Right)
				{
					SetCamera(ConstBaseballScene.CameraPositionType.FirstSide, BaseballCameraObserver.CameraStateName.IntroBatter);
				}
				else
				{
					SetCamera(ConstBaseballScene.CameraPositionType.ThirdSide, BaseballCameraObserver.CameraStateName.IntroBatter);
				}
				break;
			case Situation.Fielding:
				SetCamera(BaseballSceneQuery.GetCamera(data), CameraStateName.LookAt);
				break;
			case Situation.FieldingGrounder:
				SetCamera(BaseballSceneQuery.GetCamera(data), CameraStateName.LookAt);
				break;
			case Situation.FieldingFly:
				SetCamera(BaseballSceneQuery.GetCamera(data), CameraStateName.LookAt);
				break;
			case Situation.GameAndSetNormal:
			case Situation.GameAndSetWinning:
			case Situation.GameAndSetChampion:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstUp, BaseballCameraObserver.CameraStateName.Scroll);
				break;
			case Situation.GameAndSetScoreboard:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstUp, BaseballCameraObserver.CameraStateName.Idle);
				break;
			case Situation.ChangeInning:
				// Away side scrolls from the first-base side; any other side scrolls from the
				// third-base side.
				if(data.sceneData.CurrentAtBatData.TeamSide == ConstBaseballCommon.TeamSide.Away)
				{
					SetCamera(ConstBaseballScene.CameraPositionType.FirstSide, BaseballCameraObserver.CameraStateName.Scroll);
				}
				else
				{
					SetCamera(ConstBaseballScene.CameraPositionType.ThirdSide, BaseballCameraObserver.CameraStateName.Scroll);
				}
				break;
			case Situation.RoundBaseRunner:
                SetCamera(ConstBaseballScene.CameraPositionType.ThirdSide, BaseballCameraObserver.CameraStateName.LookRunner);
				break;
			case Situation.StopOnBaseRunner:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstSide, BaseballCameraObserver.CameraStateName.LookRunner);
				break;
			case Situation.StopOnBaseRunner1st:
				SetCamera(ConstBaseballScene.CameraPositionType.ThirdSide, BaseballCameraObserver.CameraStateName.LookRunner);
				break;
			case Situation.HomeIn:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstSide, BaseballCameraObserver.CameraStateName.LookHomeIn);
				break;
			case Situation.HomeRunThird:
				SetCamera(ConstBaseballScene.CameraPositionType.ThirdSide, BaseballCameraObserver.CameraStateName.LookRunner);
				break;
			case Situation.HomeRunHomeIn:
                SetCamera(ConstBaseballScene.CameraPositionType.Backnet, BaseballCameraObserver.CameraStateName.LookRunner);
				break;
			case Situation.StealingSecond:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstUp, BaseballCameraObserver.CameraStateName.StealingSecond);
				break;
			case Situation.StealingThird:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstUp, BaseballCameraObserver.CameraStateName.StealingThird);
				break;
			case Situation.DoubleSteal:
				// A double steal reuses the ThirdToSecond camera state.
				SetCamera(ConstBaseballScene.CameraPositionType.FirstUp, BaseballCameraObserver.CameraStateName.ThirdToSecond);
				break;
			case Situation.TagUp:
				SetCamera(ConstBaseballScene.CameraPositionType.FirstSide, BaseballCameraObserver.CameraStateName.LookRunner);
				break;
			case Situation.WildPitch:
				SetCamera(ConstBaseballScene.CameraPositionType.Backnet, BaseballCameraObserver.CameraStateName.WildPitch);
				break;
			case Situation.ForceIn:
				SetCamera(ConstBaseballScene.CameraPositionType.Backnet, BaseballCameraObserver.CameraStateName.ForceIn);
				break;
			case Situation.ScoreBoard:
				SetCamera(ConstBaseballScene.CameraPositionType.Invisible, CameraStateName.None);
				break;
			case Situation.PitcherSwitchManager:
			case Situation.FielderSwitchManager:
				// Away maps to IntroHome for pitcher and fielder changes, while the batter and
				// runner case below maps the same side to IntroVisitor.
				if(data.sceneData.CurrentAtBatData.TeamSide == ConstBaseballCommon.TeamSide.Away)
				{
					PlayEventCamera("IntroHome");
				}
				else
				{
					PlayEventCamera("IntroVisitor");
				}
				break;
			case Situation.BatterSwitchManager:
			case Situation.RunnerSwitchManager:
				if(data.sceneData.CurrentAtBatData.TeamSide == ConstBaseballCommon.TeamSide.Away)
				{
					PlayEventCamera("IntroVisitor");
				}
				else
				{
					PlayEventCamera("IntroHome");
				}
				break;
			case Situation.PitcherSwitch:
				PlayEventCamera("SwitchPitcher");
				break;
			case Situation.BatterSwitch:
				BaseballScenePlayerData batterData = data.Batter;
				global::PlayerSpec batterSpec = BaseballPlayerSpecProxy.GetPlayerSpec(batterData.PersonalInfo);
				RightAndLeft batterType = batterSpec.GetConcreteStrikesType();
				if(batterType == RightAndLeft.Right)
				{
					PlayEventCamera("SwitchBatterRight");
				}
				else
				{
					PlayEventCamera("SwitchBatterLeft");
				}
				break;
			case Situation.RunnerSwitch:
				// A base id other than first, second or third plays no event shot.
				switch (data.SwitchBaseId())
				{
					case ConstBaseballCommon.BaseId.First:
						PlayEventCamera("SwitchRunner1st");
						break;
					case ConstBaseballCommon.BaseId.Second:
						PlayEventCamera("SwitchRunner2nd");
						break;
					case ConstBaseballCommon.BaseId.Third:
						PlayEventCamera("SwitchRunner3rd");
						break;
				}
				break;
			case Situation.FielderSwitch:
				Vector3 pos;
				if(data.SwitchPlayerPosId == ConstBaseballCommon.PosId.Catcher)
				{
					// For the catcher the rig is turned half a turn about the up axis.
					// StopEventCamera has just reset the rotation to identity, so the result is
					// exactly 180 degrees.
					pos = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Catcher].position;

					// 次ポジションへリポジション
					// カメラの方を向けた時のずれをゼロしておく
					eventCamera.transform.parent.transform.rotation *= Quaternion.AngleAxis(180, Vector3.up);
				}
				else
				{
					Quaternion nextPosRot;
					// Writes the fielder's shift position into pos, which is used for the
					// reposition below.
					BaseballPlaybackEngine.Instance.locations.TryGetFielderShiftLocation(
						out pos,
						out nextPosRot,
						data.SwitchPlayerPosId,
						data
					);
				}

				// The animation starts first; then the parent is placed at the fielder's spot and
				// the child is aimed at that same point.
				PlayEventCamera("SwitchFielder");

				// 次ポジションへリポジション
				eventCamera.transform.parent.transform.position = pos;
				eventCamera.transform.LookAt(pos);

				break;
			case Situation.CutScene:
				// Plays the state name stored by SetEventCamera.
				PlayEventCamera(eventCameraStateName);
				break;
			}
		}

		/// <summary>
		/// イベントカメラの再生
		/// </summary>
		void PlayEventCamera(string stateName)
		{
			// Turns off the scene camera so only the event camera renders. Playing on layer 0 from
			// normalised time 0 restarts the state even if it is already running.
			CurrentCamera.camera.gameObject.SetActive(false);
			eventCamera.SetActive(true);
			eventCameraAnimator.Play(Animator.StringToHash(stateName) , 0 , 0.0f);
			eventCameraDisplayName = stateName;
		}

		/// <summary>
		/// イベントカメラの停止
		/// </summary>
		void StopEventCamera()
		{
			CurrentCamera.camera.gameObject.SetActive(true);
			eventCamera.SetActive(false);

			// 位置、回転をリセット
			eventCamera.transform.parent.transform.position = Vector3.zero;
			eventCamera.transform.parent.transform.rotation = Quaternion.identity;

			eventCameraDisplayName = string.Empty;
		}

		/// <summary>
		/// カメラをセットします
		/// </summary>
		public void SetCamera(ConstBaseballScene.CameraPositionType type, CameraStateName stateName)
		{
			// Only types that have a name get basic asset data; any other type is not switched
			// unless debug mode applies below.
			if(toCameraNameDict.ContainsKey(type))
			{
				SetCamera(type, stateName, defaultCameraData.GetBasicCameraData(toCameraNameDict[type]));
			}

			if ( useDebugCamera )
			{
				// Runs after the normal switch and replaces it. Null data keeps the debug camera's
				// own transform, and the switch needs a Debug entry in the repository.
				SetCamera(ConstBaseballScene.CameraPositionType.Debug, CameraStateName.Debug, null);
			}
		}

		/// <summary>
		/// カメラの位置を取得します
		/// </summary>
		/// <param name="type">Camera Type</param>
		public Vector3 GetCameraPosition(ConstBaseballScene.CameraPositionType type)
		{
			// Returns Vector3.zero when no asset is loaded or the type has no camera name.
			if (defaultCameraData != null && toCameraNameDict.ContainsKey(type))
			{
				return defaultCameraData.GetBasicCameraPosition(toCameraNameDict[type]);
			}
			return Vector3.zero;
		}

		/// <summary>
		/// カメラを切り替える
		/// </summary>
		private void ChangeCamera(ConstBaseballScene.CameraPositionType cameraType, BaseballCameraScriptable.cameraInnerData cameraData)
		{
			if (!cameraDictionary.ContainsKey(cameraType))
			{
				// On an unknown type the current camera and CurrentCameraType stay unchanged, but
				// the calling SetCamera still changes the state on the camera that stays current.
				Debug.LogError("not found camera[ " + cameraType + " ].");
				return;
			}

			// カメラの切り替え
			CurrentCameraType = cameraType;
			// The old camera is disabled before the swap, so exactly one repository camera stays
			// active.
			CurrentCamera.camera.gameObject.SetActive(false);
			CurrentCamera = cameraDictionary[cameraType];
			CurrentCamera.camera = cameraDictionary[cameraType].camera;
			CurrentCamera.camera.gameObject.SetActive(true);

			// カメラのデータを送る
			if ( cameraData != null )
			{
				SetCameraData(CurrentCamera.camera, cameraData);
			}
		}

		/// <summary>
		/// カメラをセットします
		/// </summary>
		/// <param name="cameraType">Camera Type</param>
		/// <param name="stateName">State name</param>
		/// <param name="cameraData">Camera data</param>
		public void SetCamera(ConstBaseballScene.CameraPositionType cameraType, CameraStateName stateName, BaseballCameraScriptable.cameraInnerData cameraData)
		{
			// Set before the switch, so it changes even when ChangeCamera finds no camera.
			CurrentCameraStateName = stateName;

			ChangeCamera(cameraType, cameraData);

			if (stateName != CameraStateName.None)
			{
				if(string.IsNullOrEmpty(stateName.ToString()) == false)
				{
					ChangeCameraState(stateName);
				}
				else
				{
					ChangeCameraState(BaseballCameraObserver.CameraStateName.Reposition);
				}
			}
			else
			{
				// None becomes the Idle state. When the camera has a behaviour,
				// CurrentCameraStateName also ends as Idle; without one it stays None.
				ChangeCameraState(BaseballCameraObserver.CameraStateName.Idle);
			}
		}
		
		/// <summary>
		/// カメラのステートを変える
		/// </summary>
		/// <param name="stateName">State name.</param>
		public void ChangeCameraState(CameraStateName stateName)
		{
			// ステートの切り替え
			BaseballCameraMonoBehavior behavior = CurrentCamera.camera.GetComponent<BaseballCameraMonoBehavior>();
			if (behavior != null)
			{
				// The state is requested by enum name, and the stored name is updated only when
				// the current camera has a behaviour.
				behavior.Change(stateName.ToString());
				CurrentCameraStateName = stateName;
			}
		}

		/// <summary>
		/// カメラステートに沿うオブジェクトを変える
		/// </summary>
		/// <param name="target">Object.</param>
		public void SetLookTargetObject(GameObject target)
		{
			// 注視対象の切り替え
			BaseballCameraMonoBehavior behavior = CurrentCamera.camera.GetComponent<BaseballCameraMonoBehavior>();
			if (behavior != null)
			{
				// Only the current camera gets the target; after a later camera switch, the new
				// camera needs this call again.
				behavior.SetLookTargetObject(target);
			}
		}

        /// <summary>
        /// カメラデータロード
        /// </summary>
        IEnumerator LoadCameraDataAsset(int stadiumLevel)
		{
            var loader = AssetLoader.Create();
            // The platform flag picks both the asset type and the file prefix, and the stadium
            // level is appended to the name.
            if (BaseballPlatform.UseMobileStadium)
            {
                cameraDataFileName = "Mobile_CameraDataLv" + stadiumLevel;
                yield return loader.LoadAsync<BaseballCameraScriptable>(AssetLoader.Type.BaseballCameraMobile, cameraDataFileName);
            }
            else
            {
                cameraDataFileName = "CameraDataLv" + stadiumLevel;
                yield return loader.LoadAsync<BaseballCameraScriptable>(AssetLoader.Type.BaseballCamera, cameraDataFileName);
            }

            // Replaces the Inspector value even when the loader returns null. InitCameraPattern
            // runs only on an asset that was actually loaded.
            defaultCameraData = loader.GetAsset<BaseballCameraScriptable>();
            if (defaultCameraData != null)
            {
                defaultCameraData.InitCameraPattern();
            }
            loader.UnLoadAll();
		}

		/// <summary>
		/// 被写界深度の有効・無効を切り替える
		/// </summary>
		public void SetEnabledDepthOfField(Camera camera, bool enabled)
		{
			// DepthOfFieldが無ければDepthOfFieldDeprecatedを探す
			DepthOfField depthOfField = camera.GetComponent<DepthOfField>();
			// DepthOfField is preferred; DepthOfFieldDeprecated is checked only when it is absent,
			// and with neither component nothing changes.
			if (depthOfField != null)
			{
				depthOfField.enabled = enabled;
			}
			else
			{
				DepthOfFieldDeprecated depthOfFieldDeprecated = camera.GetComponent<DepthOfFieldDeprecated>();
				if (depthOfFieldDeprecated != null)
				{
					depthOfFieldDeprecated.enabled = enabled;
				}
			}
		}

		/// <summary>
		/// カメラデータを送る
		/// </summary>
		/// <param name="camera">Camera</param>
		/// <param name="data">Data</param>
		private void SetCameraData(Camera camera, BaseballCameraScriptable.cameraInnerData data)
		{
			// Data meant for a differently named camera object is ignored, leaving the camera
			// exactly as it was.
			if(camera.name != data.name)
			{
				return;
			}

			BaseballCameraMonoBehavior behavior = camera.GetComponent<BaseballCameraMonoBehavior>();
			if(behavior != null)
			{
				// This early return also skips the depth of field, transform and field-of-view
				// updates below, so a flagged camera keeps all its current settings.
				if(behavior.skipLoadFlag)
				{
					return;
				}

				// スクリプトパラメータ
				behavior.cameraState.aperture           = data.cameraState.aperture;
				behavior.cameraState.fieldOfViewFrom    = data.cameraState.fieldOfViewFrom;
				behavior.cameraState.followSpeed        = data.cameraState.followSpeed;
				behavior.cameraState.lookAtOffset       = data.cameraState.lookAtOffset;
				behavior.cameraState.rotationLimit      = data.cameraState.rotationLimit;
				behavior.cameraState.zoomSpeed          = data.cameraState.zoomSpeed;
				behavior.cameraState.lookAtFrom			= data.cameraState.lookAtFrom;
			}

			// Only the DepthOfField component gets focal values; a camera with the deprecated
			// component keeps its own.
			DepthOfField depthOfField = camera.GetComponent<DepthOfField>();
			if(depthOfField != null)
			{
				depthOfField.focalLength    = data.focalDistance;
				depthOfField.focalSize      = data.focalSize;
				depthOfField.aperture       = data.aperture;
			}

			camera.transform.position = data.position;
			camera.transform.rotation = data.rotation;
			// Example: stored 30 with rate 1.0 and offset 5 gives 35.
			camera.fieldOfView        = data.fieldOfView * fieldOfViewRate + fieldOfViewOffset;
		}
		/// <summary>
		/// Added after fieldOfViewRate is applied in SetCameraData.
		/// </summary>
		public float fieldOfViewOffset;
		/// <summary>
		/// When true, SetCamera(atbatData, situation) and SetCamera(type, state) both switch to the
		/// Debug camera.
		/// </summary>
		private bool useDebugCamera;
		private bool drawCameraProfile;
		private int captureCount;
		private bool fixedCameraPattern;

		/// <summary>
		/// カメラの実装状態を変える
		/// </summary>
		public void SetCameraPattern()
		{
			// Forwards to the loaded asset and does nothing while defaultCameraData is null.
			if(defaultCameraData != null)
			{
				defaultCameraData.SetCameraPattern();
			}
		}

		/// <summary>
		/// Serializable so the repository can be filled in the Inspector; cameraType is the
		/// dictionary key built in Start and must be unique.
		/// </summary>
		[System.Serializable]
		public class CameraEntity
		{
			public ConstBaseballScene.CameraPositionType cameraType;
			public Camera camera;
		}
	}
}
