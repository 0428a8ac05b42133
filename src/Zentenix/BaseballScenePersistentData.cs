/*
 * Keeps the state one baseball playback scene needs and derives it from each at-bat's data.
 * CoLoadAsync first loads the override-clip specs, the batted-ball parameters and the throw setup.
 * SetupOnGameBegin then fixes the per-game choices and the dash speeds. CoSceneBegin runs once per
 * scene: it builds precompiled data (ball position, flight and reach seconds, relay and error
 * targets, adjusted pitch), swaps the animation clip cache, and then derives throw, touch and
 * runner timing from those results. Runner speed rates are fitted against the fielding seconds in
 * the playtime data, and the static situationFlag bits are reset for every scene.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// Several methods write through BaseballPlaybackEngine.Instance.persistentData instead of
	/// this, so they expect that reference to be this component. Runner information and the
	/// catch-to-throw flag are also read through that same path.
	/// </summary>
	public class BaseballScenePersistentData : MonoBehaviour
	{
    /// <summary>
    /// Rebuilt by CoSceneBegin from the fielder's throws. A throw whose clip is not found gets no
    /// entry, so an index here need not match the index in fielderThrowingInfoList.
    /// </summary>
    public System.Collections.Generic.List<ThrowInformation> throwInformationList; ///< ThrowInformation のリスト
    /// <summary>
    /// Reset to zero at the end of every CoSceneBegin.
    /// </summary>
    public int throwCount; ///< Throw のカウント数
    /// <summary>
    /// Cleared to false at the start of each CoSceneBegin, before any precompiled data is built.
    /// </summary>
    public bool isTossThrow; ///< Toss-Throw で行う場合 true
    /// <summary>
    /// Reset to 0 by CoSceneBegin at every scene start, together with the situation flags.
    /// </summary>
    public float runningCatchOnBaseDelay; ///< 走っての捕球を塁上で行う場合はここに遅延時間が入る
    /// <summary>
    /// Holds one entry per throw whose target base is a touch play and whose touch clip is cached.
    /// CoSceneBegin adds each entry's seconds to the playing seconds of that base.
    /// </summary>
    public List<TouchInformation> touchInformatinoList; ///< TouchInformation のリスト
    public Vector3 throwCatchOffset;
    public Vector3 throwCatchGrabOffset;
    /// <summary>
    /// Static, so one value is shared by every instance and every reader. CoSceneBegin sets it to 0
    /// for each scene, and the code here only ORs bits into it.
    /// </summary>
    public static int situationFlag; ///< シーンに対してのフラグを管理する
    /// <summary>
    /// Each flag is its own power of two, so flags combine with bitwise OR and are tested with AND.
    /// For example, a homerun with both swing and touch gives 256 | 512 = 768.
    /// </summary>
    public static int SITUATION_FLAG_WASTED_SQUEEZE_F = 1; ///< Squeeze-f を残念にする場合 true
    public static int SITUATION_FLAG_WASTED_SQUEEZE_H = 2; ///< Squeeze-h を残念にする場合 true
    public static int SITUATION_FLAG_CATCH_APPEAL_DIVING = 4; ///< ダイビングキャッチでアピールする場合 true
    public static int SITUATION_FLAG_CATCH_APPEAL_SLIDING = 8; ///< 滑り込みキャッチでアピールする場合 true
    public static int SITUATION_FLAG_BARED_CATCH_TO_THROW = 16; ///< 素手捕球→投球 true
    public static int SITUATION_FLAG_IGNORE_ROTATION_TO_THROW = 32; ///< 捕球→投球中に回転を制御しない場合 true
    public static int SITUATION_FLAG_THROWING_SHORT_BOUND = 64; ///< バウンド送球で短いパターン true
    public static int SITUATION_FLAG_RUNNING_CATCH_ON_BASE = 128; ///< 走っての捕球を塁上で行う場合 true
    public static int SITUATION_FLAG_HOMERUN_SWING = 256; ///< 本塁打の時にスイングをさせる場合 true
    public static int SITUATION_FLAG_HOMERUN_TOUCH = 512; ///< 本塁打の時にバットを持ったキャッチャーがタッチする場合 true
    /// <summary>
    /// Equals 1 | 2 = 3. ANDing situationFlag with it is non-zero when either squeeze variant was
    /// chosen.
    /// </summary>
    public static int SITUATION_FLAG_WASTED_SQUEEZE_MASK = SITUATION_FLAG_WASTED_SQUEEZE_F | SITUATION_FLAG_WASTED_SQUEEZE_H; ///< SITUATION_FLAG_WASTED_SQUEEZE マスク
    /// <summary>
    /// Equals 4 | 8 = 12, covering both catch-appeal variants.
    /// </summary>
    public static int SITUATION_FLAG_CATCH_APPEAL_MASK = SITUATION_FLAG_CATCH_APPEAL_DIVING | SITUATION_FLAG_CATCH_APPEAL_SLIDING; ///< SITUATION_FLAG_CATCH_APPEAL マスク
    public static Vector3 vLoosePlayFielderOffset = new Vector3(0.8f, 0f, -0.6f);

    /// 審判の構え
    public Zentenix.Baseball.ConstBaseballScene.UmpireStanceType UmpireStanceType { get; private set; }
    /// イベントカメラの Animator の state name
    public string StartEventCameraStateName { get; private set; }

		/// <summary>
		/// Runner seconds come from dividing a distance by this value, so SetupOnGameBegin must
		/// have set it before CoSceneBegin runs.
		/// </summary>
		public float RunnerDashSpeed { get; set; } ///< 走者のダッシュの再生速度
		/// <summary>
		/// Taken from the fielder animation entry named F_DASH_LP_F in SetupOnGameBegin.
		/// </summary>
		public float FielderStandardDashSpeed { get; set; } ///< 守備のダッシュアニメーションの標準速度

    /// <summary>
    /// These dictionaries are those of currentAnimationClipData, so they only exist after
    /// CoSceneBegin has run. Once its clip load finishes, the pitcher and catcher dictionaries also
    /// hold every fielder pair.
    /// </summary>
    public Dictionary<string, string> BatterClip { get { return currentAnimationClipData.batter; } }		///< バッターのアニメーションクリップ
    public Dictionary<string, string> PitcherClip { get { return currentAnimationClipData.pitcher; } }		///< ピッチャーのアニメーションクリップ
    public Dictionary<string, string> CatcherClip { get { return currentAnimationClipData.catcher; } }		///< キャッチャーのアニメーションクリップ
    public Dictionary<string, string> RunnerClip { get { return currentAnimationClipData.runner; } }		///< 走者のアニメーションクリップ
    public Dictionary<string, string> UmpireClip { get { return currentAnimationClipData.umpire; } }		///< 球審のアニメーションクリップ
    public Dictionary<string, string> BaseUmpire { get { return currentAnimationClipData.baseUmpire; } }		///< 塁審のアニメーションクリップ
    public Dictionary<string, string> FielderClip { get { return currentAnimationClipData.fielder; } }		///< 守備のアニメーションクリップ

    /// <summary>
    /// Can be null when no batted detail was found. CreatePrecompiledData and CoSceneBegin check
    /// for that before using it.
    /// </summary>
    public BaseballBattedBallParameter.BattedDetail CurrentBattedBall { get { return currentPrecompiledData.battedDetail; } } ///< うち上げ打球詳細
    /// <summary>
    /// Set from CalculatedBattedBallPosition; it is Vector3.zero when there is no batted detail.
    /// </summary>
    public Vector3 CurrentBattedBallPosition { get { return currentPrecompiledData.battedBallPosition; } } ///< うち上げ打球位置
    /// ピボットマンの位置
    public Vector3 CurrentRelayPosition { get { return currentPrecompiledData.relayPosition; } set { currentPrecompiledData.relayPosition = value; } }
    /// 横エラーをしたときに投球ターゲットとなる位置
    public Vector3 SideErrorPosition { get { return currentPrecompiledData.sideErrorPosition; } private set { } }
    /// 後逸エラーをしたときに投球ターゲットとなる位置
    public Vector3 OverErrorPosition { get { return currentPrecompiledData.overErrorPosition; } private set { } }

    /// <summary>
    /// CoSceneBegin changes the playtime data after creating it, adding the dive clip and the touch
    /// seconds. Values read later include those additions.
    /// </summary>
    public float TotalPlayingSeconds { get { return currentPrecompiledData.playtimeData.TotalPlayingSeconds; } } ///< プレイに使用される秒数
    /// <summary>
    /// Flight time computed by _calculateBallVelocity. It is forced to 0 for physics-based batted
    /// balls.
    /// </summary>
    public float ToBattedPositionSeconds { get { return currentPrecompiledData.playtimeData.battedBallSeconds; } } ///< 打球位置に到達するまで秒数
    /// <summary>
    /// Defaults to the flight time. For a ball stopped at the wall, or a catcher grounder, it is
    /// the fielder's travel time to the ball, raised to the flight time when shorter.
    /// </summary>
    public float ToFielderReachSeconds { get { return currentPrecompiledData.playtimeData.fielderReachSeconds; } } ///< 守備がボールに到達するまで秒数

    /// 実際に使われる変化球の種類
    public ConstBaseballCommon.BreakingBallType ModifiedBreakingBallType { get { return currentPrecompiledData.modifiedBreakingBallType; } }
    /// 実際に使われるコース
    public Vector2 ModifiedPitchingCourse { get { return currentPrecompiledData.modifiedPitchingCourse; } }

    /// <summary>
    /// The same object the seconds properties above read from, exposed whole for callers that need
    /// per-base seconds.
    /// </summary>
    public BaseballPlaytimeData PlaytimeData { get { return currentPrecompiledData.playtimeData; } } ///< プレイに使用される秒数情報
    /// スロー投球のパラメーター
    public BaseballAnimationThrowSetup ThrowSetupData { get; private set; }
    /// <summary>
    /// Copied from the fielder override's current throw setup list during CoSceneBegin, right after
    /// GetAnimationClipData has run for this at-bat.
    /// </summary>
    public List<BaseballAnimationThrowSetup.ThrowAnimationParameter> CurrentAnimationParameter { get { return currentPrecompiledData.animationParameterList; } }
    /// <summary>
    /// checkAndPlayBgm compares this value with the current at-bat's SceneId before playing BGM.
    /// </summary>
    public int PlayBgmCalledSceneId { get; set; } ///< 呼ばれたシーン ID

    /// <summary>
    /// Built per throw by CreateThrowInformationList. catchToThrowSecond is the
    /// GrabBall-to-ThrowBall gap of the clip; for the first throw, the tail of the catch clip is
    /// added to it.
    /// </summary>
    public class ThrowInformation
    {
      /// 捕球から送球モーションの時間
      public float catchToThrowSecond;
      /// Throw のアニメーション
      public AnimationClip animationClip;
      /// 送球先
      public ConstBaseballCommon.TargetBaseId targetBaseId;
    } // ThrowInformation

    /// <summary>
    /// Built by GetAnimationSecondsCatchToTouch, one entry per throw whose target is a touch play.
    /// </summary>
    public class TouchInformation
    {
      /// <summary>
      /// The gap between the GrabBall and TouchRunner events of the touch clip. When there is no
      /// GrabBall event, it is the TouchRunner time alone.
      /// </summary>
      public float catchToTouchSecond;
      /// タッチのアニメーション
      public AnimationClip animationClip;
      /// 送球先
      public ConstBaseballCommon.TargetBaseId targetBaseId;
    } // TouchInformation

    // フィールディングの情報
    public class FieldingInfomation
    {
      /// <summary>
      /// When true, CreateThrowInformationList uses the catch clip as the throw clip for every
      /// throw and adds no catch-clip tail to the first throw.
      /// </summary>
      public bool isCatchToThrow; /// < 捕球の後送球を行うか
			/// <summary>
			/// Used as the fielder's speed when reach seconds are computed for a stopped ball: 12 m
			/// at 6 gives 2 s.
			/// </summary>
			public float moveAnimationSpeed; ///< 移動アニメーションの速度

			public string moveAnimationName; ///< 移動アニメーションの名前
			/// <summary>
			/// Looked up in the clip cache when the first throw is built. Its remaining length
			/// after GrabBall is added to that throw's seconds.
			/// </summary>
			public string catchAnimationName; ///< 捕球アニメーションの名前
			public AnimationClip animationClip; ///< 捕球アニメーションクリップ
      public BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.None; ///< 移動のタイプ
      /// <summary>
      /// Reset to null at every CoSceneBegin, so no parameter carries over from the previous play.
      /// </summary>
      public BaseballAnimationThrowSetup.CatchAnimationParameter catchAnimatinoParameter = null; ///< 送球アニメーションパラメーター
    } // FieldingInfomation

    // 守備関連の情報
    public BaseballScenePersistentData.FieldingInfomation fieldingInformation = new FieldingInfomation();	///< フィールディング情報
    public BaseballSceneDebugSetup sceneDebugSetup;	///< デバッグ用シーン設定（シーンで設定、BaseballSceneDebugWindow が読む）

    // 走者の進塁情報
    public class RunnerInfor
    {
      /// 走者アニメーションの情報リスト
      public List<AnimationInfo> animationInfos = new List<AnimationInfo>();
      /// 走者に使われるアニメーショーン
      public class AnimationInfo
      {
        /// 進む塁数
        public int runBaseNum;
        /// 走者が目的の塁に到達する速度倍率。（1.0を基準）
        public float runSpeedRate;
        /// 走者が動作を開始するまで秒数
        public float startUpSeconds;
        /// 立ち上がり後塁間に到達するまでの秒数
        public float runningSeconds;
        /// 到達後、体勢を整えて次の塁ヘ進むまでの秒数
        public float trunBaseSeconds;
        /// Turn_base での移動距離
        public float trunBaseDistance;
        /// <summary>
        /// Time and distance of the StepOnBase event in the stop or sliding clip picked by
        /// GetStopOnBaseAnimationName. Both stay 0 when no clip or event is found.
        /// </summary>
        public float stopSeconds;
        public float stopDistance;

				/// 走者アニメーションのキーの名前
        public string startUpAnimationName;
				/// 中継のアニメーションのキーの名前
        public string trunBaseAnimationName;
				/// ベース止まりのアニメーションのキーの名前
        public string stopBaseAnimationName;

        /// 走者の現在の塁
        public ConstBaseballCommon.BaseId currentBaseID;
        /// 走者の移動先の塁
        public ConstBaseballCommon.BaseId targetBaseID;

				/// 進塁結果
        public ConstBaseballCommon.RunnerResultType runResult;

				/// 走者が動作開始から次の塁に到達するまでの合計秒数
        public float GetTotalSeconds()
        {
					// Adds start-up, dash, one turn per intermediate base and the stop time. For a
					// two-base run: 0.8 + 3.0 + 1.0 × (2 − 1) + 0.5 = 5.3 s.
					float fSecond = startUpSeconds + runningSeconds + trunBaseSeconds * (runBaseNum - 1) + stopSeconds;
					// Dividing by the rate turns animation seconds into real seconds: 5.3 s at
					// rate 1.1 is about 4.82 s. A rate at or below Mathf.Epsilon leaves the sum
					// unscaled instead of dividing by it.
					if (runSpeedRate > Mathf.Epsilon)
					{
						fSecond /= runSpeedRate;
					}
					return fSecond;
        }
      } // recordInfor.AnimationInfo
    } // RunnerInfor

		/// <summary>
		/// CreateRunnerInformationList replaces this object's animationInfos list on every scene,
		/// writing through the engine's persistentData reference.
		/// </summary>
		public BaseballScenePersistentData.RunnerInfor runnerInformation = new RunnerInfor();	///< 走塁情報
    /// <summary>
    /// Created as a sibling component in Awake; every clip lookup in this class goes through it.
    /// </summary>
    public BaseballAnimationClipCache AnimationClipCache { get; private set; }
    /// <summary>
    /// Replaced by a fresh object on each CoSceneBegin; the properties above all read from the
    /// current one.
    /// </summary>
    public BaseballScenePrecompiledData currentPrecompiledData { get; private set; }
    /// <summary>
    /// Clip name pairs for the scene now playing. CoLoadAnimationClip adds the fielder pairs into
    /// its pitcher and catcher dictionaries.
    /// </summary>
    public AnimationClipData currentAnimationClipData { get; private set; }
    /// <summary>
    /// Created in Awake and given an animationOverrideClip by CoLoadAsync. GetPair on each one
    /// yields the name pairs that decide which clips are loaded.
    /// </summary>
    private BaseballAnimationOverrideBatter     overrideClipBatter;		///< バッターのアニメーションオーバーライドクリップ
    private BaseballAnimationOverridePitcher    overrideClipPitcher;	///< ピッチャーのアニメーションオーバーライドクリップ
    private BaseballAnimationOverrideCatcher    overrideClipCatcher;	///< キャッチャーのアニメーションオーバーライドクリップ
    private BaseballAnimationOverrideRunner     overrideClipRunner;		///< 走者のアニメーションオーバーライドクリップ
    private BaseballAnimationOverrideUmpire     overrideClipUmpire;		///< 球審のアニメーションオーバーライドクリップ
    /// <summary>
    /// Receives the umpire's override clip asset in CoLoadAsync, so it works from the same source
    /// data as the umpire.
    /// </summary>
    private BaseballAnimationOverrideBaseUmpire overrideClipBaseUmpire;		///< 塁審のアニメーションオーバーライドクリップ
    private BaseballAnimationOverrideFielder    overrideClipFielder;	///< 守備のアニメーションオーバーライドクリップ
    /// <summary>
    /// Loaded by CoLoadAsync. CreatePrecompiledData calls GetBattedDetail on it, so loading must
    /// finish before the first scene starts.
    /// </summary>
    private BaseballBattedBallParameter battedBallParameter; ///< 打球に使われるパラメーター
    /// スタジアムのレイアウト
    private BaseballStadiumDesign.Layout stadiumLayout;

    /// <summary>
    /// Clip pairs built for an upcoming at-bat. PreloadAnimationClip(BaseballSceneData) does
    /// nothing while this is null, and TerminatePreloadAnimationClip clears it.
    /// </summary>
    private AnimationClipData nextAnimationClipData;

    /// シーンの再判定結果
    public ScenePlayingType scenePlayingType;
    /// シーンのタイプ
    public enum ScenePlayingType
    {
      /// <summary>
      /// Default value of scenePlayingType until a scene has been judged.
      /// </summary>
      None,
      /// 普通
      NormalPlay,
      /// ジャスト
      JustPlay,
      /// 微妙
      LoosePlay,
    }

    /// <summary>
    /// Opening camera states for non-mobile platforms. SetupOnGameBegin picks one by stadium level,
    /// not at random.
    /// </summary>
    private readonly List<string> startEventCameraList = new List<string>
    {
      "EV_OPENING_PC_1",
      "EV_OPENING_PC_2",
      "EV_OPENING_PC_3",
      "EV_OPENING_PC_4",
      "EV_OPENING_PC_5",
      "EV_OPENING_PC_6",
    };

    /// <summary>
    /// Opening camera states for mobile, picked at random in SetupOnGameBegin.
    /// </summary>
    private readonly List<string> startEventCameraMobileList = new List<string>
    {
      "EV_OPENING_1",
      "EV_OPENING_2",
      "EV_OPENING_3",
    };

    /// <summary>
    /// Only constructs the helpers and the cache. The assets they need arrive later from
    /// CoLoadAsync, so nothing here touches loaded data.
    /// </summary>
    private void Awake()
    {
      this.overrideClipBatter     = new BaseballAnimationOverrideBatter();
      this.overrideClipPitcher    = new BaseballAnimationOverridePitcher();
      this.overrideClipCatcher    = new BaseballAnimationOverrideCatcher();
      this.overrideClipRunner     = new BaseballAnimationOverrideRunner();
      this.overrideClipUmpire     = new BaseballAnimationOverrideUmpire();
      this.overrideClipBaseUmpire = new BaseballAnimationOverrideBaseUmpire();
      this.overrideClipFielder    = new BaseballAnimationOverrideFielder();
      // AddComponent puts the cache on the same GameObject, so it lives and is destroyed together
      // with this component.
      this.AnimationClipCache = gameObject.AddComponent<BaseballAnimationClipCache>();
      // Gives the precompiled-data properties an object to read before the first CoSceneBegin
      // replaces it.
      this.currentPrecompiledData = new BaseballScenePrecompiledData();
    }

    /// 必要なデータのロードをコルーチンで実行する
    public IEnumerator CoLoadAsync()
    {
      // One loader serves every load in sequence, and each GetAsset reads the asset of the load
      // just awaited. UnLoadAll is called once, after the last load.
      var loader = AssetLoader.Create();

      yield return loader.LoadAsync<BaseballAnimationOverrideClip>(AssetLoader.Type.BaseballSpec, "animation_override_clip_batter");
      // When a load is not done, the field keeps its earlier value, which is null on the first
      // call.
      if (loader.isDone) this.overrideClipBatter.animationOverrideClip = loader.GetAsset<BaseballAnimationOverrideClip>();

      yield return loader.LoadAsync<BaseballAnimationOverrideClip>(AssetLoader.Type.BaseballSpec, "animation_override_clip_pitcher");
      if (loader.isDone) this.overrideClipPitcher.animationOverrideClip = loader.GetAsset<BaseballAnimationOverrideClip>();

      yield return loader.LoadAsync<BaseballAnimationOverrideClip>(AssetLoader.Type.BaseballSpec, "animation_override_clip_catcher");
      if (loader.isDone) this.overrideClipCatcher.animationOverrideClip = loader.GetAsset<BaseballAnimationOverrideClip>();

      yield return loader.LoadAsync<BaseballAnimationOverrideClip>(AssetLoader.Type.BaseballSpec, "animation_override_clip_runner");
      if (loader.isDone) this.overrideClipRunner.animationOverrideClip = loader.GetAsset<BaseballAnimationOverrideClip>();

      yield return loader.LoadAsync<BaseballAnimationOverrideClip>(AssetLoader.Type.BaseballSpec, "animation_override_clip_umpire");
      if (loader.isDone) this.overrideClipUmpire.animationOverrideClip = loader.GetAsset<BaseballAnimationOverrideClip>();
      // This copy sits outside the isDone check, so the base umpire gets whatever the umpire has,
      // including null.
      this.overrideClipBaseUmpire.animationOverrideClip = this.overrideClipUmpire.animationOverrideClip;

      yield return loader.LoadAsync<BaseballAnimationOverrideClip>(AssetLoader.Type.BaseballSpec, "animation_override_clip_fielder");
      if (loader.isDone) this.overrideClipFielder.animationOverrideClip = loader.GetAsset<BaseballAnimationOverrideClip>();

      yield return loader.LoadAsync<BaseballBattedBallParameter>(AssetLoader.Type.BaseballSpec, "BaseballBattedBallParameter");
      if (loader.isDone) this.battedBallParameter = loader.GetAsset<BaseballBattedBallParameter>();

      yield return loader.LoadAsync<BaseballAnimationThrowSetup>(AssetLoader.Type.BaseballSpec, "BaseballAnimationThrowSetup");
      // If this load is not done, ThrowSetupData keeps its previous value.
      if (loader.isDone) this.ThrowSetupData = loader.GetAsset<BaseballAnimationThrowSetup>();

      loader.UnLoadAll();
      yield break;
    }

    /// ゲーム開始直後に行う初期化
    public void SetupOnGameBegin()
    {
      // 審判のタイプをランダムに設定
      var umpireType = UnityEngine.Random.Range(0, 2);
      // The umpire stance is picked once per game here; CoSceneBegin does not change it.
      switch (umpireType)
      {
      case 0: this.UmpireStanceType = ConstBaseballScene.UmpireStanceType.Scissor; break;
      case 1: this.UmpireStanceType = ConstBaseballScene.UmpireStanceType.Slot; break;
      case 2: this.UmpireStanceType = ConstBaseballScene.UmpireStanceType.SlotSwastika; break; default: break;
      }

      // 始め挨拶のカメラ
      if (BaseballPlatform.IsMobile)
      {
          // On mobile, the opening camera is a random pick from the mobile list, drawn through
          // BaseballRandom under the key CameraOpeningType.
          var index = BaseballRandom.Range(0, this.startEventCameraMobileList.Count, "CameraOpeningType");
          this.StartEventCameraStateName = this.startEventCameraMobileList[index];
      }
      else
      {
          var level = this.startEventCameraList.Count;
          // Stadium level 1 maps to index 0. A level above the list length clamps to the last
          // entry (level 9 gives index 5), and level 0 or less gives index 0.
          var index = Mathf.Clamp(BaseballSettingsProxy.StadiumLevel - 1, 0, level - 1);
          this.StartEventCameraStateName = startEventCameraList[index];
      }

      // The loop keeps the last entry with this name. If none matches, the speed keeps its
      // previous value.
      foreach (var info in BaseballPlaybackEngine.Instance.animationParameter.animationInfoListFielder)
      {
          if (info.animationName.Equals("F_DASH_LP_F"))
          {
              this.FielderStandardDashSpeed = info.animationSpeedParSeconds;
          }
      }

      // The same lookup for the runner dash, whose speed every runner timing below divides by.
      foreach (var info in BaseballPlaybackEngine.Instance.animationParameter.animationInfoListRunner)
      {
          if (info.animationName.Equals("R_MOV_DASH_LP"))
          {
              this.RunnerDashSpeed = info.animationSpeedParSeconds;
          }
      }

      // レイアウトを参照しやすいように保持
      this.stadiumLayout = BaseballPlaybackEngine.Instance.stadiumDesign.GetLayout(BaseballSettingsProxy.StadiumLevel);
    }

    /// シーン開始時に呼び出される Coroutine
    public IEnumerator CoSceneBegin(BaseballSceneData data)
    {
      // Reset first, so a scene with no next at-bat leaves nothing for PreloadAnimationClip to
      // load.
      this.nextAnimationClipData = null;
      {
        var atbatData = data.NextAtBatData;
        if (atbatData != null)
        {
          // Precompiling the next at-bat here reseeds UnityEngine.Random and may OR squeeze flags
          // into situationFlag. The flag clear and the current at-bat's own precompile below
          // overwrite both.
          this.nextAnimationClipData = GetAnimationClipData(atbatData, CreatePrecompiledData(atbatData));
        }
      }

      {
        var atbatData = data.CurrentAtBatData;

              // Scratch value reused for the dive and touch adjustments below.
              float fieldingPlayingSeconds = 0.0f;

				// Per-scene values are reset before anything recomputes them for this at-bat.
				this.isTossThrow = false;
				this.runningCatchOnBaseDelay = 0.0f;
				situationFlag = 0; // フラグクリア

				// 球種が Bunt の場合に TagUp で判定しているカメラに切り替わらないのを対処
				BaseballCameraObserver.Instance.ThrowingMarginTime = 0.0f;

        // Built before the clip data because every GetPair call takes it, and before the throw and
        // runner lists that read its positions and seconds.
        this.currentPrecompiledData = CreatePrecompiledData(atbatData);

        this.fieldingInformation.catchAnimatinoParameter = null;

        // シーンデータに基づいてアニメーションクリップの取得
        this.currentAnimationClipData = GetAnimationClipData(atbatData, this.currentPrecompiledData);
        // Read right after GetAnimationClipData has run the fielder's GetPair for this at-bat, so
        // the list matches the current play.
        this.currentPrecompiledData.animationParameterList = this.overrideClipFielder.currentThrowSetupParameterList;
        // Awaited in full because the throw and touch lists below fetch clips from the cache. The
        // cache only holds this scene's clips once this coroutine ends.
        yield return StartCoroutine(CoLoadAnimationClip(this.currentAnimationClipData));

        if (atbatData.isHomerun())
        {
					// Ability value read for the swing test below.
					var power = atbatData.Batter.AbilityData.GetAbiliy(BaseballScenePlayerAbilityData.AbilityId.Power);

          // Power 800 以上の選手がホームランを打った時は50%の確率でスイングする
          float random = Random.Range(0.0f, 1.0f);
          // For example, power 850 with a draw of 0.7 sets the swing flag, while power 799 never
          // does.
          if (power >= 800 && random >= 0.5f)
          {
            situationFlag |= SITUATION_FLAG_HOMERUN_SWING;
          }

          // シーンの乱数からホームラン時にバット持ちキャッチャーがタッチ
          if (atbatData.SceneHash % 10 >= 5)
          {
            situationFlag |= SITUATION_FLAG_HOMERUN_TOUCH;
          }
        }

        // Create ThrowInformation List
        this.throwInformationList = CreateThrowInformationList(atbatData, this.AnimationClipCache, this.overrideClipFielder, this.CurrentBattedBallPosition);

        // 送球先の距離を求める
        var throwPosition = this.currentPrecompiledData.battedBallPosition;
        // Hands the playtime data, ball position, relay position and throw list to
        // BaseballSceneQuery, so per-base seconds reflect this play. The dive and touch steps
        // below add to what it stores.
        BaseballSceneQuery.GetTotalSecondsGetToBase(this.currentPrecompiledData.playtimeData, throwPosition, this.currentPrecompiledData.relayPosition, atbatData, this.throwInformationList);

        // フィールディングでの直接のタッチプレー前に走者が走るようになったので PlaytimeData を計算し直す
        if (this.currentPrecompiledData.battedDetail != null &&
            this.currentPrecompiledData.battedDetail.stateName.Equals(BaseballActionState.FieldingHitBegin) &&
            atbatData.fielderThrowingInfoList != null &&
            atbatData.fielderThrowingInfoList.Count > 0)
        {
          // The dive set clip's length is added to the first throw's target base: 2.0 s plus a 0.9
          // s clip gives 2.9 s.
          var diveAnimationCliip = this.AnimationClipCache.GetClip(this.overrideClipFielder.overrideAnimationNameDictionary[ConstAnimationClipName.F_SHARED_DAS_DIV_SET]);
          fieldingPlayingSeconds = this.currentPrecompiledData.playtimeData.GetPlayingSeconds(atbatData.fielderThrowingInfoList[0].m_targetBaseId);
          this.currentPrecompiledData.playtimeData.SetPlayingSeconds(atbatData.fielderThrowingInfoList[0].m_targetBaseId, fieldingPlayingSeconds + diveAnimationCliip.length);
        }

        // Judged from TotalPlayingSeconds after the dive adjustment but before touch seconds are
        // added. Runner tuning below can still change it to JustPlay or LoosePlay.
        this.scenePlayingType = GetScenePlayingType(atbatData, this.currentPrecompiledData.playtimeData.TotalPlayingSeconds);

        // グラブから投手にタッチするまでの時間取得
        this.touchInformatinoList = this.GetAnimationSecondsCatchToTouch(atbatData, this.AnimationClipCache, this.overrideClipFielder, this.overrideClipCatcher);
        // The list is empty when no throw targets a touch play, which leaves the playtime data
        // unchanged.
        if (this.touchInformatinoList != null && this.touchInformatinoList.Count > 0)
        {
          for (var i = 0; i < this.touchInformatinoList.Count; i++)
          {
            // Each touch entry adds its grab-to-touch seconds to the base it targets; two entries
            // for the same base add twice.
            fieldingPlayingSeconds = this.currentPrecompiledData.playtimeData.GetPlayingSeconds(this.touchInformatinoList[i].targetBaseId);
            this.currentPrecompiledData.playtimeData.SetPlayingSeconds(this.touchInformatinoList[i].targetBaseId, fieldingPlayingSeconds + this.touchInformatinoList[i].catchToTouchSecond);
          } // for
        }

        // Create Runner Information List
        CreateRunnerInformationList(atbatData, this.currentPrecompiledData.playtimeData);
      }

      this.throwCount = 0;

      if (BaseballCameraObserver.Instance != null)
      {
        // The camera pattern is chosen after the scene type and timings are final; the null check
        // skips this step when there is no observer.
        BaseballCameraObserver.Instance.SetCameraPattern();
      }

      yield break;
    }

    /// <summary>
    /// Plays BGM only when the current SceneId differs from PlayBgmCalledSceneId and the previous
    /// at-bat was a batter or runner switch, a steal, a wild pitch or a passed ball. With no
    /// previous at-bat, nothing plays.
    /// </summary>
    public void checkAndPlayBgm()
    {
        var data = BaseballPlaybackEngine.Instance.baseballSceneData;
      // BGM を再生する
      if (this.PlayBgmCalledSceneId != data.CurrentAtBatData.SceneId)
      {
        var prevAtBatData = data.PrevAtBatData;
        if (prevAtBatData != null)
        {
          // 前のシーンが投手側のアウトの前後だったら
          if ((prevAtBatData.SceneType == ConstBaseballScene.SceneType.Switch && prevAtBatData.SwitchType == ConstBaseballScene.SwitchType.Batter) ||
              (prevAtBatData.SceneType == ConstBaseballScene.SceneType.Switch && prevAtBatData.SwitchType == ConstBaseballScene.SwitchType.Runner) ||
              (BaseballSceneQuery.IsSteal(prevAtBatData) ||
              prevAtBatData.PitBatResult == ConstBaseballScene.PitBatType.WildPitch ||
              prevAtBatData.PitBatResult == ConstBaseballScene.PitBatType.PassedBall))
          {
            BaseballPlaybackEngine.Instance.bgmController.Play(data.CurrentAtBatData);
          }
        }
      }
    }

    /// <summary>
    /// Seconds from grabbing to releasing the ball in a throw clip. GrabBall at 0.4 and ThrowBall
    /// at 1.1 give 0.7. With no GrabBall but DirectGrabBall at 0.2, the result is 0.9. With
    /// neither, it is 1.1, the time from clip start. With no ThrowBall event, it is 0.
    /// </summary>
    private float GetGrabToThrowSeconds(AnimationClip animationClip)
    {
      var grabBall = AnimationClipUtility.GetAnimationEvent(animationClip, BaseballEventMessage.MessageType.GrabBall);
      var throwBall = AnimationClipUtility.GetAnimationEvent(animationClip, BaseballEventMessage.MessageType.ThrowBall);
      if (throwBall != null)
      {
        if (grabBall != null)
        {
          return throwBall.time - grabBall.time;
        }
        else
        {
          grabBall = AnimationClipUtility.GetAnimationEvent(animationClip, BaseballEventMessage.MessageType.DirectGrabBall);
          if (grabBall != null)
          {
            return throwBall.time - grabBall.time;
          }
        }
        return throwBall.time;
      }

      return 0f;
    }

    /// <summary>
    /// The same measure for touch clips, using the TouchRunner event and without the DirectGrabBall
    /// fallback: TouchRunner at 0.9 and GrabBall at 0.3 give 0.6.
    /// </summary>
    private float GetGrabToTouchSeconds(AnimationClip animationClip)
    {
      var grabBall = AnimationClipUtility.GetAnimationEvent(animationClip, BaseballEventMessage.MessageType.GrabBall);
      var touchBall = AnimationClipUtility.GetAnimationEvent(animationClip, BaseballEventMessage.MessageType.TouchRunner);
      if (touchBall != null)
      {
        if (grabBall != null)
        {
          return touchBall.time - grabBall.time;
        }
        return touchBall.time;
      }

      return 0f;
    }

    /// シーンの最初のアニメーションクリップを読み込むコルーチンを開始
    public void PreloadAnimationClipFirst()
    {
      StopCoroutine(CoPreloadAnimationClipFirst());
      // Starts the preload of the current at-bat's clips with no delay, unlike the in-scene
      // preload, which waits two seconds.
      StartCoroutine(CoPreloadAnimationClipFirst());
    }

    /// シーンの最初のアニメーションクリップを読み込むコルーチン
    private IEnumerator CoPreloadAnimationClipFirst()
    {
        // The wait manager handle named CoPreloadAnimationClipFirst is held for the whole build
        // and load and released when the using block exits.
        using (BaseballPlaybackEngine.Instance.waitManager.GetHandle("CoPreloadAnimationClipFirst"))
        {
          this.nextAnimationClipData = null;

          var atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
          if (atbatData != null)
          {
            // Reads CurrentAtBatData, not NextAtBatData. It also reseeds UnityEngine.Random
            // through CreatePrecompiledData.
            this.nextAnimationClipData = GetAnimationClipData(atbatData, CreatePrecompiledData(atbatData));
          }

          if (this.nextAnimationClipData != null)
          {
            // Zero delay; only clips not already cached are fetched.
            yield return StartCoroutine(PreloadAnimationClip(nextAnimationClipData, 0.0f));
          }
        }

        yield break;
    }

    /// アニメーションクリップのプリロードを終了する
    public void TerminatePreloadAnimationClip()
    {
      // StopAllCoroutines stops every coroutine started on this component, not just preloads,
      // including a CoSceneBegin load if one is running.
      StopAllCoroutines();
      this.nextAnimationClipData = null;
    }

    /// シーンの後半にプリロードを開始するプリロードコルーチンを開始
    public void PreloadAnimationClip(BaseballSceneData data)
    {
      // No preload happens after the last scene, or when no next at-bat was prepared.
      if (data.IsLast) return;
      if (this.nextAnimationClipData == null) return;
      // Any earlier preload, or any other coroutine on this component, is stopped before the new
      // one starts.
      StopAllCoroutines();
      StartCoroutine(PreloadAnimationClip(this.nextAnimationClipData));
    }

    /// シーンの後半の処理中にプリロードを開始するコルーチン
    private IEnumerator PreloadAnimationClip(AnimationClipData clips, float seconds = 2.0f)
    {
      // Waits two seconds by default, so the fetch happens later in the scene.
      yield return new WaitForSeconds(seconds);
      // Drops pairs whose clip is already cached.
      var preload = GetPreloadAnimationClipData(clips);

      // A separate dictionary handed to AddCache at the end. Unlike the scene load, this path does
      // not call ClearCache or SetCache.
      var newCache = new Dictionary<string, AnimationClip>();
      yield return StartCoroutine(CoLoadAnimationClip(newCache, preload.batter, AssetLoader.Type.AnimBatter));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, preload.pitcher, AssetLoader.Type.AnimPitcher));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, preload.catcher, AssetLoader.Type.AnimCatcher));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, preload.runner, AssetLoader.Type.AnimRunner));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, preload.umpire, AssetLoader.Type.AnimUmpire));
      // Base umpire clips load with the umpire asset type.
      yield return StartCoroutine(CoLoadAnimationClip(newCache, preload.baseUmpire, AssetLoader.Type.AnimUmpire));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, preload.fielder, AssetLoader.Type.AnimFielder));
      AnimationClipCache.AddCache(newCache);
    }

    /// シーンデータから事前演算データを構築する
    private BaseballScenePrecompiledData CreatePrecompiledData(BaseballSceneAtBatData atbatData)
    {
      // The order of the steps matters. The batted detail feeds the ball position, which feeds the
      // relay point and the flight time. The course uses the modified ball type, and the flight
      // time must exist before fielder reach is derived.
      var data = new BaseballScenePrecompiledData();

      // Seeding with the at-bat's seed makes the draws below start from the same state each time
      // this at-bat is precompiled. That happens once when it is the next at-bat and again when it
      // is the current one.
      UnityEngine.Random.seed = atbatData.RandomSeed;
      var pos = atbatData.BattedResultInfo.GetBattedBallRealCatchPosition();
      // The catch position's x and y become world −x and −z at ground height: (3, 40) gives (−3,
      // 0, −40).
      data.battedRealCatchPosition.x = -pos.x;
      data.battedRealCatchPosition.y = 0;
      data.battedRealCatchPosition.z = -pos.y;
      data.battedDetail          = this.battedBallParameter.GetBattedDetail(atbatData, data.battedRealCatchPosition);
      data.battedBallPosition    = this.CalculatedBattedBallPosition(data.battedDetail, atbatData);
      data.relayPosition         = this.GetCurrentRelayPosition(atbatData, data.battedBallPosition);
      data.sideErrorPosition     = this.GetSideErrorPosition(atbatData);
      data.overErrorPosition     = this.GetOverErrorPosition(atbatData);
      data.modifiedBreakingBallType = GetModifiedBreakingBallType(atbatData);
      data.modifiedPitchingCourse = GetModifiedPitchingCourse(atbatData, data.modifiedBreakingBallType);
      // Cleared before the flight time is stored, so reach seconds and per-base seconds start
      // empty.
      data.playtimeData.Clear();
      data.playtimeData.battedBallSeconds = this._calculateBallVelocity(atbatData, data);

			// Without a batted detail, fielder reach seconds are not set here and keep the cleared
			// value.
			if (data.battedDetail != null)
			{
        this._getTotalSecondsGetToBattedBall(data, atbatData);
      }

      // スクイズでオーバーランする場合
      if (atbatData.IsSqueezePlay && atbatData.SceneType == ConstBaseballScene.SceneType.Hit && atbatData.SceneHash % 100 < 40)
      {
        var playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
        // 左打者で 3塁線にうった場合
        if (playerSpec.GetConcreteStrikesType() == Zentenix.Define.Player.RightAndLeft.Left && atbatData.BattedResultInfo.BattedBallDirection < 70f * Mathf.Deg2Rad ||
            playerSpec.GetConcreteStrikesType() == Zentenix.Define.Player.RightAndLeft.Right && atbatData.BattedResultInfo.BattedBallDirection > 110f * Mathf.Deg2Rad)
        {
          // SceneHash % 10 picks the variant: 0–6 sets the H flag and 7–9 the F flag. Hash 1234
          // gives 4, so H.
          if (atbatData.SceneHash % 10 < 7)
          {
            situationFlag |= SITUATION_FLAG_WASTED_SQUEEZE_H;
          }
          else
          {
            situationFlag |= SITUATION_FLAG_WASTED_SQUEEZE_F;
          }
        }
      }

      return data;
    }

		/// <summary>
		/// Physics-based balls get zero flight and reach seconds. For other balls, reach starts
		/// equal to the flight time and is replaced only when the fielder's shifted location is
		/// found.
		/// </summary>
		private void _getTotalSecondsGetToBattedBall(BaseballScenePrecompiledData precompiledData, BaseballSceneAtBatData atBatData)
		{
			var resultInfo = atBatData.BattedResultInfo;
      if (precompiledData.battedDetail.movementType == BaseballBattedBallParameter.MovementType.Physicalbased)
      {
        precompiledData.playtimeData.battedBallSeconds = 0f;
        precompiledData.playtimeData.fielderReachSeconds = 0f;
      }
      else
      {
        // A grounder fielded by the catcher is one of the two stopped-ball cases below, and it
        // also forces movement.
        bool isCatcherGrounder =
          resultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Catcher &&
          resultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder;

        bool isFinePlayGrounder = 
          resultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder &&
          resultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FinePlay;

        precompiledData.playtimeData.fielderReachSeconds = precompiledData.playtimeData.battedBallSeconds;

        Vector3 position;
        Quaternion rotate;
        if (BaseballPlaybackEngine.Instance.locations.TryGetFielderShiftLocation(out position, out rotate, resultInfo.BattedBallPosId, atBatData))
        {
          var distance = Vector3Utility.FlattenMagnitude(precompiledData.battedBallPosition, position); // 守備位置が水平方向のため、水平補正
          var direction = Vector3Utility.FlattenDirection(position, BaseballSceneQuery.GetAreaPosition(ConstBaseballScene.Area.Home));
          var toBallDirection = Vector3Utility.FlattenDirection(position, precompiledData.battedBallPosition);
          // Signed angle between the fielder's line to home and its line to the ball. It is passed
          // with the distance to the fielder animation choice.
          var angle = Vector3Utility.GetSignedAngle(direction, toBallDirection);

          bool dontStand = false;

          // The fielder does not stand for an error on a fly, a fine-play liner, or a liner at the
          // pitcher.
          if (
            (resultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Error && resultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly) ||
            (resultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FinePlay && resultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner) ||
            (BaseballSceneQuery.IsPitcherLiner(atBatData))
          )
          {
            dontStand = true;
          }

          // Movement is forced for a catcher grounder, a fine-play grounder, or a hit worth more
          // than one base.
          var isForceMove =
            isCatcherGrounder ||
            isFinePlayGrounder ||
            (resultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit && resultInfo.BattedTotalBases > 1);

          // The call receives fieldingInformation, whose moveAnimationSpeed the stopped-ball
          // branch below then reads.
          this.overrideClipFielder.CalculateFielderAnimation(resultInfo, this.fieldingInformation, precompiledData.playtimeData.battedBallSeconds, distance, angle, dontStand, isForceMove);

          // For a stopped ball, the fielder travels to it: 12 m at speed 6 gives 2 s. The result
          // is raised to the flight time when shorter, so it becomes 2.5 s if the ball takes 2.5
          // s.
          if (isCatcherGrounder || precompiledData.battedDetail.bounceOffWall)
					{
                        precompiledData.battedDetail.catchStoppedBall = true;

                        precompiledData.playtimeData.fielderReachSeconds = distance / this.fieldingInformation.moveAnimationSpeed;

						if (precompiledData.playtimeData.fielderReachSeconds < precompiledData.playtimeData.battedBallSeconds)
						{
							precompiledData.playtimeData.fielderReachSeconds = precompiledData.playtimeData.battedBallSeconds;
						}
					}
					else
					{
                        // Otherwise the fielder meets the ball on arrival, so reach equals the
                        // flight time.
                        precompiledData.battedDetail.catchStoppedBall = false;

            precompiledData.playtimeData.fielderReachSeconds = precompiledData.playtimeData.battedBallSeconds;
					}
        }
      }
		}

    /// 送球のアニメーションクリップの情報を構築する
    private List<ThrowInformation> CreateThrowInformationList(BaseballSceneAtBatData atbatData, BaseballAnimationClipCache animationClipCache, BaseballAnimationOverrideFielder overrideFielder, Vector3 catchBallPosition)
    {
      // Builds one entry per throw, in order; throws with no clip are left out.
      var result = new List<ThrowInformation>();

      for (var i = 0; i < atbatData.fielderThrowingInfoList.Count; i++)
      {
        var t = new ThrowInformation();

        // With an empty fielder override dictionary, no throw gets an entry and the list stays
        // empty.
        if (overrideFielder.overrideAnimationNameDictionary.Count > 0)
        {
          var throwAnimationName = ConstAnimationClipName.F_SHARED_THROW_FIRST;
          // The throw index picks the clip: 0, 1 and 2 map to the first, second and third throw
          // names. Later throws keep the first-throw name.
          switch (i)
          {
          case 0: throwAnimationName = ConstAnimationClipName.F_SHARED_THROW_FIRST; break;
          case 1: throwAnimationName = ConstAnimationClipName.F_SHARED_THROW_SECOND; break;
          case 2: throwAnimationName = ConstAnimationClipName.F_SHARED_THROW_THIRD; break;
          default: break;
          }

          // For a double play by the second baseman or shortstop, throws 0 and 1 use the original
          // names of the DP throw and DP catch overrides.
          if (BaseballSceneQuery.IsDoublePlaySecondOrShort(atbatData))
          {
            switch (i)
            {
            case 0: throwAnimationName = overrideFielder.animationOverrideClip[ConstAnimationClipName.F_DP_TRW].originalClipName; break;
            case 1: throwAnimationName = overrideFielder.animationOverrideClip[ConstAnimationClipName.F_DP_CAT].originalClipName; break;
            default: break;
            }
          }

          // 捕球してそのまま送球
          if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.isCatchToThrow)
          {
             throwAnimationName = overrideFielder.animationOverrideClip[ConstAnimationClipName.F_SHARED_CATCH].originalClipName;
          }

          // A name missing from the fielder override dictionary gives no entry.
          if (overrideFielder.overrideAnimationNameDictionary.ContainsKey(throwAnimationName))
          {
            t.animationClip = animationClipCache.GetClip(overrideFielder.overrideAnimationNameDictionary[throwAnimationName]);
            t.targetBaseId = atbatData.fielderThrowingInfoList[i].m_targetBaseId;
            t.catchToThrowSecond = GetGrabToThrowSeconds(t.animationClip);

            // Applies only to the first throw, when a catch clip is named and catch-to-throw is
            // off. The catch clip's time after GrabBall is added: a 1.2 s clip with GrabBall at
            // 0.5 adds 0.7 s.
            if (!string.IsNullOrEmpty(this.fieldingInformation.catchAnimationName) && i == 0 && this.fieldingInformation != null &&
                !BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.isCatchToThrow)
            {
              this.fieldingInformation.animationClip = animationClipCache.GetClip(this.fieldingInformation.catchAnimationName);
              if (this.fieldingInformation.animationClip != null)
              {
                var grabBallEvent = AnimationClipUtility.GetAnimationEvent(this.fieldingInformation.animationClip, BaseballEventMessage.MessageType.GrabBall);
                if (grabBallEvent != null)
                {
                  t.catchToThrowSecond += (this.fieldingInformation.animationClip.length - grabBallEvent.time);
                }
              }
            }

            if (t != null && t.animationClip != null)
            {
              result.Add(t);
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Checks every throw, but only those BaseballSceneQuery marks as a touch play at their target
    /// base get an entry. The clip depends on who catches the throw.
    /// </summary>
    private List<TouchInformation> GetAnimationSecondsCatchToTouch(BaseballSceneAtBatData atbatData, BaseballAnimationClipCache animationClipCache, BaseballAnimationOverrideFielder overrideFielder, BaseballAnimationOverrideCatcher overrideCatcher)
    {
      var result = new List<TouchInformation>();

      foreach (var info in atbatData.fielderThrowingInfoList)
      {
        if (BaseballSceneQuery.IsTouchPlayToTargetBase(atbatData, info.m_targetBaseId))
        {
          var data = new TouchInformation();
          data.catchToTouchSecond = 0;
          data.targetBaseId = info.m_targetBaseId;
          var touchClipName = ConstAnimationClipName.F_SHARED_TOUCH;
          // A throw caught by the catcher uses C_TOUCH from the catcher overrides; other catchers
          // use the fielder overrides.
          if (info.m_catchPlayerPosId == ConstBaseballCommon.PosId.Catcher)
          {
            touchClipName = ConstAnimationClipName.C_TOUCH;
            if (overrideCatcher.overrideAnimationNameDictionary.ContainsKey(touchClipName))
            {
              data.animationClip = animationClipCache.GetClip(overrideCatcher.overrideAnimationNameDictionary[touchClipName]);
              if (data.animationClip != null)
              {
                // Entries whose clip is not cached are skipped, so the list can be shorter than
                // the number of touch plays.
                data.catchToTouchSecond = GetGrabToTouchSeconds(data.animationClip);
                result.Add(data);
              }
            }
          }
          else
          {
            // Fielders use the steal clip on steals and the shared touch clip otherwise.
            if (BaseballSceneQuery.IsSteal(atbatData))
            {
              touchClipName = ConstAnimationClipName.F_SHARED_STEAL;
            }
            else
            {
              touchClipName = ConstAnimationClipName.F_SHARED_TOUCH;
            }
            if (overrideFielder.overrideAnimationNameDictionary.ContainsKey(touchClipName))
            {
              data.animationClip = animationClipCache.GetClip(overrideFielder.overrideAnimationNameDictionary[touchClipName]);
              if (data.animationClip != null)
              {
                data.catchToTouchSecond = GetGrabToTouchSeconds(data.animationClip);
                result.Add(data);
              }
            }
          }
        }
      }

      return result;
    }

    // シーンデータから走者の走塁コマンドの解析
    private void CreateRunnerInformationList(BaseballSceneAtBatData atbatData, BaseballPlaytimeData playData)
    {
			// 進塁情報リストの初期化
      BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos = new List<RunnerInfor.AnimationInfo>();

			// Computed once. A steal changes both the speed rate and the scene type for safe
			// runners.
			var isSteal = BaseballSceneQuery.IsSteal(atbatData);
			// Starts at 1.0, so the batter-runner floor at the end is never below 0.9.
			float fMaxRunSpeedRate = 1.0f;

      // One entry is added for every runner action, even one with an Invalid target, so
      // animationInfos[i] matches runnerActionInfoList[i]. The final loop relies on that match.
      for (var i = 0; i < atbatData.runnerActionInfoList.Count; i++)
      {
        var animationInfo = new RunnerInfor.AnimationInfo();

        var rawdata     = atbatData.runnerActionInfoList[i];
				// Set only for the first runner; a safe first runner with this set gets a fixed
				// margin of 0.10.
				var isOI = false;

				animationInfo.currentBaseID = rawdata.m_currentBaseId;
				animationInfo.targetBaseID = rawdata.m_targetBaseId;

        // Runners with an Invalid target keep all-default timing, including a speed rate of 0.
        if (rawdata.m_targetBaseId != ConstBaseballCommon.BaseId.Invalid)
				{
					// The difference of the BaseId values, used below as the number of bases run.
					animationInfo.runBaseNum = (int)rawdata.m_targetBaseId - (int)rawdata.m_currentBaseId;
          // Starts as the full base-to-base distance. Each phase below subtracts the ground its
          // clip covers, leaving what the dash must cover.
          var distance = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData.baseDistance * animationInfo.runBaseNum;
          // By default the runner races the whole fielding play.
          var fieldingPlaySeconds = playData.TotalPlayingSeconds;

          // 1アウト以上のゴロで二塁へ送球した場合
          if (atbatData.Outs >= 1 && atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder &&
              i == 1 && atbatData.fielderThrowingInfoList.Count >= 2 && atbatData.fielderThrowingInfoList[0].m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second)
          {
            // Applies to the second runner on a ground ball with one or more outs, when the first
            // of two or more throws goes to second. The race is then reach time plus the seconds
            // to second.
            fieldingPlaySeconds = playData.fielderReachSeconds + playData.GetPlayingSeconds(ConstBaseballCommon.TargetBaseId.Second);
          }

          if (atbatData.IsTagUpPlay)
          {
            // For tag-ups, the race is against the seconds to the runner's own target base, which
            // replaces any earlier value.
            fieldingPlaySeconds = playData.GetPlayingSeconds(rawdata.m_targetBaseId.ToTargetBaseId());
          }

					if(i == 0)//一塁走者
					{
						// Index 0 is treated as the first runner. The distance from home to the
						// running start is subtracted, and start-up is 0.1 s on a bunt and 0.8 s
						// otherwise.
						distance -= Vector3Utility.FlattenMagnitude(BaseballSceneQuery.GetAreaPosition(ConstBaseballScene.Area.Home), BaseballSceneQuery.GetAreaPosition(ConstBaseballScene.Area.RunningStart));
            if (atbatData.IsBunt)
						{
              animationInfo.startUpSeconds = 0.1f;
						}else
						{
              animationInfo.startUpSeconds =  0.8f;
						}

            if (BaseballSceneQuery.IsDoublePlayCorrupsed(atbatData))
            {
              isOI = true;
            }
					}
          else if (atbatData.IsTagUpPlay)
          {
            // Tag-up runners after the first use the R_BG_TUP clip's length and move distance.
            var anim = BaseballAnimationParameter.GetAnimationInfo(BaseballPlaybackEngine.Instance.animationParameter.animationInfoListRunner, "R_BG_TUP");
            if (anim != null)
            {
              animationInfo.startUpSeconds = anim.length;
              distance -= anim.moveDistance;
            }
          }
					else
					{
						// Other runners start from their lead, so the lead distance comes off, and
						// they start with R_SET_ADV_DASH.
						distance -= BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData.LeadDistance;
            var anim = BaseballAnimationParameter.GetAnimationInfo(BaseballPlaybackEngine.Instance.animationParameter.animationInfoListRunner, "R_SET_ADV_DASH");
            if (anim != null)
            {
              animationInfo.startUpSeconds = anim.length;
              if (rawdata.ResultType != ConstBaseballCommon.RunnerResultType.Safe)
              {
                animationInfo.startUpSeconds -= 0.5f; // アウトの場合は0.5秒短くする
              }
              distance -= anim.moveDistance;
            }
					}

          // Runs of two or more bases add one R_RNDB_2 turn per intermediate base to the time and
          // remove its move distance per turn. trunBaseDistance records the StepOnBase event
          // distance.
          if (animationInfo.runBaseNum > 1)
          {
            var anim = BaseballAnimationParameter.GetAnimationInfo(BaseballPlaybackEngine.Instance.animationParameter.animationInfoListRunner, "R_RNDB_2");
            if (anim != null)
            {
              animationInfo.trunBaseSeconds = anim.length;
              distance -= anim.totalMoveDistance * (animationInfo.runBaseNum - 1);
              var eventInfo = BaseballAnimationParameter.GetEventInfo(anim, BaseballEventMessage.MessageType.StepOnBase.ToString());
              if (eventInfo != null)
              {
                animationInfo.trunBaseDistance = eventInfo.moveDistance;
              }
            }
          }

          // An empty name means no stop clip, so stop time and distance stay 0.
          var animationName = GetStopOnBaseAnimationName(atbatData, i);
          if (!string.IsNullOrEmpty(animationName))
          {
            var anim = BaseballAnimationParameter.GetAnimationInfo(BaseballPlaybackEngine.Instance.animationParameter.animationInfoListRunner, animationName);
            if (anim != null)
            {
              var eventInfo = BaseballAnimationParameter.GetEventInfo(anim, BaseballEventMessage.MessageType.StepOnBase.ToString());
              if (eventInfo != null)
              {
                animationInfo.stopDistance = eventInfo.moveDistance;
                animationInfo.stopSeconds = eventInfo.time;
                distance -= eventInfo.moveDistance;
              }
            }
          }

          // Remaining distance divided by dash speed: 20 m at 8 m/s gives 2.5 s. Abs keeps the
          // time positive when the clips already cover more than the full distance.
          animationInfo.runningSeconds = Mathf.Abs(distance) / BaseballPlaybackEngine.Instance.persistentData.RunnerDashSpeed;

					// The same sum as GetTotalSeconds before scaling by the rate, so it is the
					// runner's time at rate 1.0.
					var runningSeconds = animationInfo.startUpSeconds + animationInfo.runningSeconds + animationInfo.trunBaseSeconds * (animationInfo.runBaseNum - 1) + animationInfo.stopSeconds;

          animationInfo.runSpeedRate = 1.0f;

          // 走者の速度に個別で対応する必要があるため、補正をかける
          switch (rawdata.m_currentBaseId)
          {
          case ConstBaseballCommon.BaseId.Home:
            switch (rawdata.m_targetBaseId)
            {
            case ConstBaseballCommon.BaseId.Second:
              runningSeconds = 9.5f;
              break;
            case ConstBaseballCommon.BaseId.Third:
              if (rawdata.m_slidingType == ConstBaseballCommon.SlidingType.Head)
              {
                runningSeconds = 14.68f;
              }
              else
              {
                runningSeconds = 14.54f;
              }
              break;
            default: break;
            }
            break;
          case ConstBaseballCommon.BaseId.First:
            switch (rawdata.m_targetBaseId)
            {
            case ConstBaseballCommon.BaseId.Third:
              runningSeconds = 9.23f;
              break;
            case ConstBaseballCommon.BaseId.Num:
              if (rawdata.m_slidingType == ConstBaseballCommon.SlidingType.HandTouch)
              {
                runningSeconds = 13.4f;
              }
              else
              {
                runningSeconds = 13.9f;
              }
              break;
            default: break;
            }
            break;
          case ConstBaseballCommon.BaseId.Second:
            switch (rawdata.m_targetBaseId)
            {
            case ConstBaseballCommon.BaseId.Num:
              if (rawdata.m_slidingType == ConstBaseballCommon.SlidingType.HandTouch)
              {
                runningSeconds = 8.8f;
              }
              else
              {
                runningSeconds = 9.0f;
              }
              break;
            default: break;
            }
            break;
          default: break;
          }

          // A catch error on a grounder to the first or second baseman, with the runner headed to
          // first, gets a fixed rate of 1.18.
          if (atbatData.BattedResultInfo.m_battedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.ErrorCatch &&
              atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder &&
              rawdata.m_targetBaseId == ConstBaseballCommon.BaseId.First &&
              (atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.First || atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Second))
          {
            animationInfo.runSpeedRate = 1.18f;
          }
          else if (BaseballSceneQuery.CheckThrowBallToBase(atbatData, rawdata.m_targetBaseId.ToTargetBaseId()))
          {
            switch (atbatData.runnerActionInfoList[i].ResultType)
            {
            case ConstBaseballCommon.RunnerResultType.Safe:
              // A safe steal runs at normal speed and the scene becomes JustPlay.
              if (isSteal)
              {
                animationInfo.runSpeedRate = 1.0f;
                this.scenePlayingType = ScenePlayingType.JustPlay;
              }
              else
              {
                // When fielding is not clearly slower, the runner is sped up to beat it. Running
                // 4.0 s, fielding 3.8 s and margin 0.07 give 4.0 / 3.8 + 0.07 ≈ 1.123, so the
                // runner arrives in about 3.56 s.
                if (fieldingPlaySeconds < runningSeconds + 0.05f)
                {
                  var margin = Random.Range(0.05f, 0.10f);
                  if (isOI)
                  {
                    margin = 0.10f;
                  }
                  else if (animationInfo.runBaseNum > 1)
                  {
                    // A multi-base run divides the margin by the number of bases run: 0.08 over
                    // two bases becomes 0.04.
                    margin /= animationInfo.runBaseNum;
                  }
                  animationInfo.runSpeedRate = runningSeconds / fieldingPlaySeconds + margin;
                }

                // 2.3塁にスライディングでの秒数短縮
                if (atbatData.IsTagUpPlay && rawdata.SlidingType == ConstBaseballCommon.SlidingType.Foot)
                {
                  animationInfo.runSpeedRate += 0.1f;
                }

                if(rawdata.m_targetBaseId == ConstBaseballCommon.BaseId.Second ||
                   rawdata.m_targetBaseId == ConstBaseballCommon.BaseId.Third)
                {
                  // タッチプレーの場合は 50% で微妙なプレーを追加する
                  if (animationInfo.runSpeedRate < 1.1f && Random.Range(0, 10) < 5)
                  {
                    animationInfo.runSpeedRate += 0.1f;
                    this.scenePlayingType = ScenePlayingType.LoosePlay;
                  }
                  else if (Mathf.Abs(fieldingPlaySeconds - runningSeconds) < 0.5f)
                  {
                    // 秒数差が近いと判定をジャストにする
                    this.scenePlayingType = ScenePlayingType.JustPlay;
                  }
                }
              }
              break;
            case ConstBaseballCommon.RunnerResultType.TouchOut:
              if (isSteal)
              {
                animationInfo.runSpeedRate = 1.0f;
              }
              else
              {
                // A touch-out is slowed so the ball arrives first. Running 4.0 s and fielding 4.2
                // s give 0.952 − 0.13 ≈ 0.822, an arrival of about 4.87 s; over two bases the
                // margin is −0.065.
                var margin = -0.13f;
                if (animationInfo.runBaseNum > 1)
                {
                  margin /= animationInfo.runBaseNum;
                }
                animationInfo.runSpeedRate = runningSeconds / fieldingPlaySeconds + margin;
              }
              // Every touch-out, steal or not, makes the scene JustPlay.
              this.scenePlayingType = ScenePlayingType.JustPlay;
              break;
            default:
              // For other results, if fielding ends later than 0.05 s before the runner, the
              // runner is slowed to 0.05–0.1 below the ratio. Otherwise a fixed 0.98 is used.
              if (fieldingPlaySeconds > runningSeconds - 0.05f)
              {
                animationInfo.runSpeedRate = runningSeconds / fieldingPlaySeconds - Random.Range(0.05f, 0.1f);
              }
              else
              {
                animationInfo.runSpeedRate = 0.98f;
              }
              break;
            }
          }
				}

        // Tracks the fastest rate across runners for the final adjustment.
        if (animationInfo.runSpeedRate > fMaxRunSpeedRate)
        {
          fMaxRunSpeedRate = animationInfo.runSpeedRate;
        }

        BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos.Add(animationInfo);
      }

      // Only the first entry starting at Home is examined before the loop breaks. If it meets the
      // test, its rate is raised to 90% of the fastest: a fastest rate of 1.3 lifts it to 1.17.
      for (var i = 0; i < atbatData.runnerActionInfoList.Count; i++)
      {
        if (BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[i].currentBaseID == ConstBaseballCommon.BaseId.Home)
        {
          if (BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[i].runResult == ConstBaseballCommon.RunnerResultType.Safe && 
            BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[i].runBaseNum > 1 &&
            BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[i].runSpeedRate < fMaxRunSpeedRate * 0.9f)
          {
            BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos[i].runSpeedRate = fMaxRunSpeedRate * 0.9f;
          }
          break;
        }
      }
    }


    // StopOnBase で再生するアニメーションクリップ判定ルーチン
    private string GetStopOnBaseAnimationName(BaseballSceneAtBatData atbatData, int runnerIndex)
    {
      // An empty result means no stop clip, and CreateRunnerInformationList then leaves stop time
      // and distance at 0.
      var result = string.Empty;
      // With a throw to the target base, every base except first gets the dash stop clip, and
      // first gets none.
      if (BaseballSceneQuery.CheckThrowBallToBase(atbatData, atbatData.runnerActionInfoList[runnerIndex].m_targetBaseId.ToTargetBaseId()))
      {
        if (atbatData.runnerActionInfoList[runnerIndex].m_targetBaseId != ConstBaseballCommon.BaseId.First)
        {
          result = "R_STP_DASH_1";
        }
      }
      else
      {
        switch (atbatData.runnerActionInfoList[runnerIndex].m_targetBaseId)
        {
        case ConstBaseballCommon.BaseId.First:
          result = "R_STP_B_1";
          break;
        case ConstBaseballCommon.BaseId.Second:
          // SceneHash % 3 picks the clip: 1 gives R_STP_B_3 and 2 gives R_STP_B_4. A remainder of
          // 0, or a negative remainder from a negative hash, gives R_STP_B_2.
          if (atbatData.SceneHash % 3 == 1)
          {
            result = "R_STP_B_3";
          }
          else if (atbatData.SceneHash % 3 == 2)
          {
            result = "R_STP_B_4";
          }
          else
          {
            result = "R_STP_B_2";
          }
          break;
        case ConstBaseballCommon.BaseId.Third:
          // An even hash gives R_STP_B3_1 and an odd one R_STP_B3_2.
          if (atbatData.SceneHash % 2 == 0)
          {
            result = "R_STP_B3_1";
          }
          else
          {
            result = "R_STP_B3_2";
          }
          break;
        case ConstBaseballCommon.BaseId.Num:
          // For BaseId.Num, a clip is set only on a wild pitch or passed ball.
          if (atbatData.PitBatResult == ConstBaseballScene.PitBatType.WildPitch || atbatData.PitBatResult == ConstBaseballScene.PitBatType.PassedBall)
          {
            result = "R_SLD_3"; // ホームスライディング
          }
          break;
        }
      }

      var errorThrowData = BaseballSceneQuery.GetErrorThrow(atbatData);
      // A sliding clip replaces the stop clip when the runner slides, the play is a tag-up, a
      // throw error exists, or the scene is currently JustPlay. The scene type is read in the
      // middle of the runner loop, so an earlier runner's tuning can switch a later runner to
      // sliding clips.
      if (atbatData.runnerActionInfoList[runnerIndex].SlidingType != ConstBaseballCommon.SlidingType.None ||
          atbatData.IsTagUpPlay || errorThrowData != null ||
          BaseballPlaybackEngine.Instance.persistentData.scenePlayingType == ScenePlayingType.JustPlay)
      {
        // With no sliding type, the switch leaves the earlier choice in place.
        switch (atbatData.runnerActionInfoList[runnerIndex].SlidingType)
        {
        case ConstBaseballCommon.SlidingType.Foot:
          result = "R_SLD_2";
          // Foot slides use R_SLD_2, except R_SLD_3 for the last runner to reach home and
          // R_SLD_1_2 for a runner who is not safe.
          if (BaseballSceneQuery.IsLastHomeinRunner(atbatData, atbatData.runnerActionInfoList[runnerIndex].CurrentBaseId))
          {
            result = "R_SLD_3";
          }
          else if (atbatData.runnerActionInfoList[runnerIndex].ResultType != ConstBaseballCommon.RunnerResultType.Safe)
          {
            result = "R_SLD_1_2";
          }
          break;
        case ConstBaseballCommon.SlidingType.Foot_R_SLD_5:
          result = "R_SLD_5";
          break;
        case ConstBaseballCommon.SlidingType.HandTouch:
          result = "R_SLD_4";
          break;
        case ConstBaseballCommon.SlidingType.Head:
          result = "R_SLD_H_2";
          break;
        case ConstBaseballCommon.SlidingType.Restart: // リスタート
          result = "R_SLD_RESTART";
          break;
        default: break;
        }
      }

      return result;
    }

    /// シーンの再生シチュエーションを判定する
    private ScenePlayingType GetScenePlayingType(BaseballSceneAtBatData atbatData, float playSecond)
    {
      // Squeezes, tag-ups with runners, and steals always give JustPlay; this method never returns
      // LoosePlay.
      if (atbatData.IsSqueezePlay)
      {
        return ScenePlayingType.JustPlay;
      }
      else if (atbatData.runnerActionInfoList.Count > 0 && atbatData.IsTagUpPlay)
      {
        return ScenePlayingType.JustPlay;
      }
      else if (BaseballSceneQuery.IsSteal(atbatData))
      {
        return ScenePlayingType.JustPlay;
      }

      var data = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData;

      // The last throw decides. With no throws the index is −1, and the result is NormalPlay.
      int throwNumber = atbatData.fielderThrowingInfoList.Count - 1;
      BaseballSceneFielderThrowingInfoRawData throwData = null;
      if (throwNumber >= 0)
      {
        throwData = atbatData.fielderThrowingInfoList[throwNumber];
      }

      if (throwData != null && throwData.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
      {
        // Finds the first runner heading to the last throw's base; only that runner is timed.
        var targetPlayerInfo = atbatData.runnerActionInfoList.FindAll(item => item.m_targetBaseId.ToTargetBaseId() == throwData.m_targetBaseId);
        if (targetPlayerInfo != null && targetPlayerInfo.Count > 0)
        {
          // Runner time is bases × baseDistance, less the lead unless the runner starts at home,
          // divided by dash speed: 24 m at 8 m/s is 3 s.
          var baseCount = (int)targetPlayerInfo[0].m_targetBaseId - (int)targetPlayerInfo[0].m_currentBaseId;
          var distance = baseCount * data.baseDistance;
          if(targetPlayerInfo[0].m_currentBaseId != ConstBaseballCommon.BaseId.Home)
          {
            distance -= data.LeadDistance;
          }
          var seconds = distance / BaseballPlaybackEngine.Instance.persistentData.RunnerDashSpeed; // 走者の塁間移動時間
          var difSecond = Mathf.Abs(seconds - playSecond);
          // Within one second of playSecond, such as 3 s against 3.6 s, the play is JustPlay.
          // Otherwise it is JustPlay only for a safe runner slower than the play, or an out runner
          // faster than it.
          if (difSecond < 1f)
          {
            return ScenePlayingType.JustPlay;
          }
          else if (targetPlayerInfo[0].m_resultType == ConstBaseballCommon.RunnerResultType.Safe)
          {
            if (seconds >  playSecond)
            {
              // 程よい差でセーフ
              return ScenePlayingType.JustPlay;
            }
          }
          else
          {
            if (seconds <  playSecond)
            {
              // 程よい差でアウト
              return ScenePlayingType.JustPlay;
            }
          }
        }
      }

      return ScenePlayingType.NormalPlay;
    }

    /// <summary>
    /// Returns zero without a detail. Other behaviors start from the real catch position with the
    /// detail's height, while HitLocation takes a location from the engine's area table instead.
    /// </summary>
    private Vector3 CalculatedBattedBallPosition(BaseballBattedBallParameter.BattedDetail battedDetail, BaseballSceneAtBatData atbatData)
    {
      if (battedDetail == null)
      {
        return Vector3.zero;
      }

      Vector3 vPosition = Vector3.zero;
      var catchId = atbatData.BattedResultInfo.BattedBallPosId;
      if (battedDetail.behaviorDefinition != BaseballBattedBallParameter.BehaviorDefinition.HitLocation)
      {
        var pos = atbatData.BattedResultInfo.GetBattedBallRealCatchPosition();
        vPosition.x = -pos.x;
        // Zero or negative heights put the ball at ground level.
        vPosition.y = battedDetail.height > 0.0f ? battedDetail.height : 0.0f;
        vPosition.z = -pos.y;

        if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly)
        {
          // A fly whose raw catch position has a magnitude of 0.99 or more sets the detail's
          // height to 3.0. This writes to the detail object itself, so later readers see the new
          // height.
          if (atbatData.BattedResultInfo.m_battedBallCatchPosition.magnitude >= 0.99f)
          {
            battedDetail.height = 3.0f;
          }
          else
          {
            var rnd = BaseballRandom.Range(1.5f, 2.4f, "FlyHight");
          }
          // In both branches y takes the detail's height, so a fly keeps its existing height
          // unless the branch above set 3.0.
          vPosition.y = battedDetail.height;
        }
        else if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner &&
            atbatData.BattedResultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FinePlay &&
            (catchId == ConstBaseballCommon.PosId.Second ||
             catchId == ConstBaseballCommon.PosId.Shortstop ||
             catchId == ConstBaseballCommon.PosId.Third ||
             catchId == ConstBaseballCommon.PosId.LeftField))
        {
          Vector3 catchShiftPosition;
          Quaternion catchShiftRotation;
          if (BaseballPlaybackEngine.Instance.locations.TryGetFielderShiftLocation(out catchShiftPosition, out catchShiftRotation, catchId, atbatData))
          {
            // Fine-play liners to the listed fielders are raised to 2.8 when the fielder's shifted
            // spot is within 1 m horizontally, that is, a squared distance under 1.
            var diffLengthSqr = Vector3Utility.FlattenSqrMagnitude(catchShiftPosition, vPosition);
            // かなり近い場合は直線上
            if (diffLengthSqr < 1)
            {
              battedDetail.height = 2.8f;
              vPosition.y = battedDetail.height;
            }
          }
        }
      }
      else
      {
        var data = BaseballPlaybackEngine.Instance.locations[battedDetail.Area];
        if (data != null)
        {
          Vector3 position;
          Quaternion rotation;
          // posRandomized picks a point from the area's range instead of its fixed point. In
          // either case, a positive detail height replaces the y.
          if (battedDetail.posRandomized)
          {
            if (data.TryGetRange(out position, out rotation))
            {
              if (battedDetail.height > 0.0f)
              {
                vPosition = new Vector3(position.x, battedDetail.height, position.z);
              }
              else
              {
                vPosition = position;
              }
            }
          }
          else
          {
            if (data.TryGet(out position, out rotation))
            {
              if (battedDetail.height > 0.0f)
              {
                vPosition = new Vector3(position.x, battedDetail.height, position.z);
              }
              else
              {
                vPosition = position;
              }
            }
          }
        }
      }

      // Stays zero when the area is missing or its lookup fails.
      return vPosition;
    }

    /// 中継位置を求める
    private Vector3 GetCurrentRelayPosition(BaseballSceneAtBatData data, Vector3 pos)
    {
      // Needs a throw to Relay and a second throw by the player who caught it; without either, the
      // result is Vector3.zero.
      var relayInfo = data.fielderThrowingInfoList.Find(obj => obj.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay);
      if (relayInfo == null) return Vector3.zero;
      var infoList = data.fielderThrowingInfoList.Find(obj => obj.m_throwPlayerPosId == relayInfo.m_catchPlayerPosId);
      if (infoList == null) return Vector3.zero;

      Vector3 targetPos = Vector3.zero;
      var ratio = 0.5f; // 中間
      // The relay player's own target base sets the far point. An Invalid target uses the
      // pitcher's area and a ratio of 0.4.
      switch (infoList.m_targetBaseId)
      {
      case ConstBaseballCommon.TargetBaseId.Home:
        targetPos = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Home].position;
        break;
      case ConstBaseballCommon.TargetBaseId.First:
        targetPos = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.FirstBase].position;
        break;
      case ConstBaseballCommon.TargetBaseId.Second:
        targetPos = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.SecondBase].position;
        break;
      case ConstBaseballCommon.TargetBaseId.Third:
        targetPos = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.ThirdBase].position;
        break;
      case ConstBaseballCommon.TargetBaseId.Invalid:
        targetPos = BaseballPlaybackEngine.Instance.locations[ConstBaseballScene.Area.Pitcher].position;
        ratio = 0.4f;
        break;
      default:
        return Vector3.zero;
      }

      // Lerps from the target toward the ball: target (0,0,0), ball (10,2,40) and ratio 0.5 give
      // (5,1,20), then y is set to 0. A ratio of 0.4 stops 40% of the way from the pitcher.
      Vector3 midpoint = Vector3.Lerp(targetPos, pos, ratio);
      midpoint.y = 0f;
      return midpoint;
    }

    /// Side エラー位置の事前演算
    private Vector3 GetSideErrorPosition(BaseballSceneAtBatData data)
    {
      // The first ErrorSide throw decides. The result is its target area's position plus the
      // catch-error side offset, or zero when no throw has that result.
      var raw = data.fielderThrowingInfoList.Find(obj => obj.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorSide);
      if (raw == null) return Vector3.zero;
      var pos = BaseballSceneQuery.GetAreaPosition(raw.m_targetBaseId.ToArea());
      pos += BaseballPlaybackEngine.Instance.fieldingParameter.catchingData.catchErrorSideROffset; /// 右サイドにはみ出る処理
      return pos;
    }

    private Vector3 GetOverErrorPosition(BaseballSceneAtBatData data)
    {
      // For an ErrorOver throw to second, the point moves 37.3 back along z. For any other base,
      // it moves 24 along x and 33 back along z.
      var raw = data.fielderThrowingInfoList.Find(obj => obj.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorOver);
      if (raw == null) return Vector3.zero;
      var pos = BaseballSceneQuery.GetAreaPosition(raw.m_targetBaseId.ToArea());
      if (raw.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second)
      {
        pos.z -= 37.3f;
      }
      else
      {
        pos.x += 24f;
        pos.z -= 33f;
      }
      return pos;
    }

    /// 書き換え対象のアニメーションクリップを記したデータを返す
    private AnimationClipData GetAnimationClipData(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
    {
      // Runs GetPair for every role with the same at-bat and precompiled data. The fielder call
      // runs last, and CoSceneBegin reads the fielder override's throw setup list right after.
      return new AnimationClipData
      {
        batter     = this.overrideClipBatter.GetPair(atbatData, precompiledData),
        pitcher    = this.overrideClipPitcher.GetPair(atbatData, precompiledData),
        catcher    = this.overrideClipCatcher.GetPair(atbatData, precompiledData),
        runner     = this.overrideClipRunner.GetPair(atbatData, precompiledData),
        umpire     = this.overrideClipUmpire.GetPair(atbatData, precompiledData),
        baseUmpire = this.overrideClipBaseUmpire.GetPair(atbatData, precompiledData),
        fielder    = this.overrideClipFielder.GetPair(atbatData, precompiledData),
      };
    }

    /// 書き換え対象のアニメーションクリップを記したデータを「プリロード」向けに使いやすい形にして返す
    private AnimationClipData GetPreloadAnimationClipData(AnimationClipData clips)
    {
      // Copies each role's pairs, keeping only those whose clip name is not yet in the cache, so
      // preloading skips clips already held.
      var result = new AnimationClipData();
      result.batter = new Dictionary<string, string>();
      foreach (var pair in clips.batter)
      {
        if (!this.AnimationClipCache.Contains(pair.Value)) result.batter.Add(pair.Key, pair.Value);
      }
      result.pitcher = new Dictionary<string, string>();
      foreach (var pair in clips.pitcher)
      {
        if (!this.AnimationClipCache.Contains(pair.Value)) result.pitcher.Add(pair.Key, pair.Value);
      }
      result.catcher = new Dictionary<string, string>();
      foreach (var pair in clips.catcher)
      {
        if (!this.AnimationClipCache.Contains(pair.Value)) result.catcher.Add(pair.Key, pair.Value);
      }
      result.runner = new Dictionary<string, string>();
      foreach (var pair in clips.runner)
      {
        if (!this.AnimationClipCache.Contains(pair.Value)) result.runner.Add(pair.Key, pair.Value);
      }
      result.umpire = new Dictionary<string, string>();
      foreach (var pair in clips.umpire)
      {
        if (!this.AnimationClipCache.Contains(pair.Value)) result.umpire.Add(pair.Key, pair.Value);
      }
      result.baseUmpire = new Dictionary<string, string>();
      foreach (var pair in clips.baseUmpire)
      {
        if (!this.AnimationClipCache.Contains(pair.Value)) result.baseUmpire.Add(pair.Key, pair.Value);
      }
      result.fielder = new Dictionary<string, string>();
      foreach (var pair in clips.fielder)
      {
        if (!this.AnimationClipCache.Contains(pair.Value)) result.fielder.Add(pair.Key, pair.Value);
      }
      return result;
    }

    /// シーンで使用するアニメーションクリップを読み込んでキャッシュを入れ替えるコルーチン
    private IEnumerator CoLoadAnimationClip(AnimationClipData animClipData)
    {
      // Builds a replacement cache. Still-needed clips are carried over from the old cache, the
      // old cache is cleared, missing clips are loaded, and the result is set; clips the new scene
      // does not name are dropped.
      var newCache = new Dictionary<string, AnimationClip>();

      // 既にキャッシュにあるクリップを引き継ぐ
      AddAnimationClipCache(newCache, animClipData.batter);
      AddAnimationClipCache(newCache, animClipData.pitcher);
      AddAnimationClipCache(newCache, animClipData.catcher);
      AddAnimationClipCache(newCache, animClipData.runner);
      AddAnimationClipCache(newCache, animClipData.umpire);
      AddAnimationClipCache(newCache, animClipData.baseUmpire);
      AddAnimationClipCache(newCache, animClipData.fielder);

      // The carried clips are held in newCache, so clearing the old cache does not lose them.
      yield return StartCoroutine(AnimationClipCache.ClearCache());

      yield return StartCoroutine(CoLoadAnimationClip(newCache, animClipData.batter, AssetLoader.Type.AnimBatter));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, animClipData.pitcher, AssetLoader.Type.AnimPitcher));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, animClipData.catcher, AssetLoader.Type.AnimCatcher));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, animClipData.runner, AssetLoader.Type.AnimRunner));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, animClipData.umpire, AssetLoader.Type.AnimUmpire));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, animClipData.baseUmpire, AssetLoader.Type.AnimUmpire));
      yield return StartCoroutine(CoLoadAnimationClip(newCache, animClipData.fielder, AssetLoader.Type.AnimFielder));
      // SetCache comes before the merge below, so the merged pairs cause no extra loads.
      AnimationClipCache.SetCache(newCache);

      // 守備のクリップは投手と捕手でも使用する
      foreach (var pair in animClipData.fielder)
      {
        // Dictionary.Add throws ArgumentException on an existing key, so fielder keys must not
        // already be in the pitcher or catcher dictionaries. This also changes the dictionaries
        // that PitcherClip and CatcherClip read.
        animClipData.pitcher.Add(pair.Key, pair.Value);
        animClipData.catcher.Add(pair.Key, pair.Value);
      }

      yield break;
    }

    /// 現在のキャッシュにあるアニメーションクリップを新しいキャッシュへ追加する
    private void AddAnimationClipCache(Dictionary<string, AnimationClip> newCache, Dictionary<string, string> clipPair)
    {
      // Pairs whose key equals the value are skipped, as are names already copied. Only clips the
      // old cache still holds are carried over.
      foreach (var pair in clipPair)
      {
        if (pair.Key.Equals(pair.Value)) continue;
        if (newCache.ContainsKey(pair.Value)) continue;

        var clip = AnimationClipCache.GetClip(pair.Value);
        if (clip != null)
        {
          newCache.Add(pair.Value, clip);
        }
      }
    }

    /// 新しいキャッシュに無いアニメーションクリップを読み込むコルーチン
    private IEnumerator CoLoadAnimationClip(Dictionary<string, AnimationClip> newCache, Dictionary<string, string> clipPair, AssetLoader.Type assetLoaderType)
    {
      // Loads clips one at a time, each with its own loader, which is unloaded after the clip is
      // stored. A clip that loads as null is left out of the cache.
      foreach (var pair in clipPair)
      {
        if (pair.Key.Equals(pair.Value)) continue;
        if (newCache.ContainsKey(pair.Value)) continue;

        var loader = AssetLoader.Create();
        yield return loader.LoadAsync<AnimationClip>(assetLoaderType, pair.Value);
        var clip = loader.GetAsset<AnimationClip>();
        if (clip != null)
        {
          newCache.Add(pair.Value, clip);
        }
        loader.UnLoadAll();
      }

      yield break;
    }

    /// アニメーションクリップの読み込み起動前の事前演算データ
    public class AnimationClipData
    {
      /// <summary>
      /// Each dictionary maps a key clip name to the clip name that is actually loaded; a pair
      /// whose two names are equal is never loaded.
      /// </summary>
      public Dictionary<string, string> batter;
      public Dictionary<string, string> pitcher;
      public Dictionary<string, string> catcher;
      public Dictionary<string, string> runner;
      public Dictionary<string, string> umpire;
      public Dictionary<string, string> baseUmpire;
      public Dictionary<string, string> fielder;

      /// instance の内容を文字列にして返す
      public string ToCompleteList()
      {
        // Writes one line per pair, in role order. Every dictionary must be non-null, since
        // foreach over null throws.
        var result = new System.Text.StringBuilder();
        foreach (var pair in batter) { result.AppendFormat("clip[ {0} ] => [ {1} ]\n", pair.Key, pair.Value); }
        foreach (var pair in pitcher) { result.AppendFormat("clip[ {0} ] => [ {1} ]\n", pair.Key, pair.Value); }
        foreach (var pair in catcher) { result.AppendFormat("clip[ {0} ] => [ {1} ]\n", pair.Key, pair.Value); }
        foreach (var pair in runner) { result.AppendFormat("clip[ {0} ] => [ {1} ]\n", pair.Key, pair.Value); }
        foreach (var pair in umpire) { result.AppendFormat("clip[ {0} ] => [ {1} ]\n", pair.Key, pair.Value); }
        foreach (var pair in baseUmpire) { result.AppendFormat("clip[ {0} ] => [ {1} ]\n", pair.Key, pair.Value); }
        foreach (var pair in fielder) { result.AppendFormat("clip[ {0} ] => [ {1} ]\n", pair.Key, pair.Value); }
        return result.ToString();
      }
    }

    /// 書き換え対象の打球の競技システム的な種類から、実際にモーションに反映する種類を求める
    public static ConstBaseballCommon.BreakingBallType GetModifiedBreakingBallType(BaseballSceneAtBatData data)
    {
      // damage を避けるための改変
      if (data.PitBatResult == ConstBaseballScene.PitBatType.HitByPitch ||
          data.PitBatResult == ConstBaseballScene.PitBatType.Intentional ||
          (data.IsSqueezePlay && data.PitBatPlusResult == ConstBaseballCommon.PlusResult.StealFail))
      {
        // Hit by pitch, intentional walks and squeeze steal failures always show a straight ball.
        return ConstBaseballCommon.BreakingBallType.Straight;
      }

      // 空振り三振の時はバウンドする変化球にする
      if (data.PitBatResult == ConstBaseballScene.PitBatType.StrikeOut && data.SwingType == ConstBaseballScene.SwingType.Swing)
      {
        // シーンの乱数で50%の確率でする
        if (data.isExistRunner(1) == false || data.OutCount == 2)
        {
          // On a swinging strikeout, when isExistRunner(1) is false or there are two outs, a
          // SceneHash % 1000 of 500 or more with a sink-type ball turns it into Bound. Hash 12750
          // gives 750.
          if (data.SceneHash % 1000 >= 500 && data.isBreakingBallTypeSink())
          {
            return ConstBaseballCommon.BreakingBallType.Bound;
          }
        }
      }

      return data.BreakingBallType;
    }

    public static Vector2 GetModifiedPitchingCourse(BaseballSceneAtBatData data, ConstBaseballCommon.BreakingBallType breakingBallType)
    {
      // Starts from the pitched course. The cases below are checked in order and the first match
      // returns, so a squeeze wins over a bunt or a wild pitch.
      var result     = new Vector2(data.PitchedCourseX, data.PitchedCourseY);
      var playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(data.Batter.PersonalInfo);

      // damage を避けるための改変
      // プロジェクト当初よりキャラクターの横幅を大きくした影響で、コースに入ったことによるデッドボールが発生してしまい、
      // 演出がちぐはぐになってしまうので、コースに入らないように投げるという調整
      if (data.IsSqueezePlay)
      {
        // A squeeze steal failure sets x by batter side and y to 0; any other squeeze sets (4, 4).
        if (data.PitBatPlusResult == ConstBaseballCommon.PlusResult.StealFail)
        {
          if (playerSpec.GetConcreteStrikesType() == Zentenix.Define.Player.RightAndLeft.Left)
          {
            result.x = 0;
          }
          else
          {
            result.x = 8;
          }
          result.y = 0;
        }
        else
        {
          result.x = 4;
          result.y = 4;
        }

        return result;
      }

      // Bunts always use (4, 0).
      if (data.IsBunt)
      {
        result.x = 4;
        result.y = 0;

        return result;
      }

      // Uncaught third strikes keep x and set y to 8.
      if (data.PitBatResult == ConstBaseballScene.PitBatType.UncaughtThirdStrike)
      {
        result.y = 8;

        return result;
      }

      if (data.PitBatResult == ConstBaseballScene.PitBatType.WildPitch)
      {
        result.x = 8;
        result.y = 0;

        return result;
      }

      if (data.PitBatResult == ConstBaseballScene.PitBatType.PassedBall)
      {
        if (playerSpec.GetConcreteStrikesType() == Zentenix.Define.Player.RightAndLeft.Left)
        {
          result.x = 1;
        }
        else
        {
          result.x = 8;
        }
        result.y = 8;

        return result;
      }

      if (data.PitBatResult == ConstBaseballScene.PitBatType.HitByPitch)
      {
        if (playerSpec.GetConcreteStrikesType() == Zentenix.Define.Player.RightAndLeft.Left)
        {
          result.x = 8;
        }
        else
        {
          result.x = 0;
        }
        result.y = 4;

        return result;
      }

      if (data.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Catcher &&
          data.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
      {
        if (playerSpec.GetConcreteStrikesType() == Zentenix.Define.Player.RightAndLeft.Left)
        {
          result.x = 8;
        }
        else
        {
          result.x = 1;
        }
        result.y = 4;

        return result;
      }

      if (data.PitBatResult == ConstBaseballScene.PitBatType.Intentional)
      {
        result.x = 4;
        result.y = 4;

        return result;
      }

      // 二塁への盗塁がある場合はコースを調整する
      var targetPlayerInfo = data.runnerActionInfoList.FirstOrDefault(obj => obj.m_targetBaseId == ConstBaseballCommon.BaseId.Second && obj.m_actionType == ConstBaseballCommon.RunnerActionType.Steal);
      if (targetPlayerInfo != null)
      {
        if (playerSpec.GetConcreteStrikesType() == Zentenix.Define.Player.RightAndLeft.Left)
        {
          result.x = 1;
          result.y = Mathf.Max(result.y, 4);
        }
        else
        {
          result.x = 7;
          result.y = Mathf.Max(result.y, 4);
        }

        return result;
      }

      // A bound ball does not return early. Left-handed batters get x of at least 4, others with
      // runners x of at most 4, and all other batters x of 2.
      if (breakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
      {
        if (playerSpec.GetConcreteStrikesType() == Zentenix.Define.Player.RightAndLeft.Left)
        {
          result.x = Mathf.Max(result.x, 4);
        } 
        else if (data.HasRunner)
        {
          result.x = Mathf.Min(result.x, 4);
        }
        else
        {
          result.x = 2;
        }
      }

      return result;
    }

    /// 打球の秒数を求める
    private float _calculateBallVelocity(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData data)
    {
      // No detail means a flight time of 0, and no velocity is set.
      if (data == null || data.battedDetail == null)
      {
        return 0.0f;
      }

      // Batting height is the pitching target's height for the modified course y, less 0.55; the
      // ball rises from there to the detail's height.
      float fBattingHeight = BaseballPlaybackEngine.Instance.ballParameter.GetPitchingTarget(4.0f, data.modifiedPitchingCourse.y).y - 0.55f;
      float fHeightDst = data.battedDetail.height - fBattingHeight;
      // Converts km/h to m/s: 144 km/h gives 40 m/s.
      var fMeterPerSecond = data.battedDetail.kmPerHour * 1000.0f / 3600;
      // A zero speed keeps this 2 s default.
      float fT = 2.0f;

      if (fMeterPerSecond > Mathf.Epsilon)
      {
        // 打者の打撃の強さでボールの速度を調整する
        if (atbatData.BattedResultInfo.BattedBallStrengthType == ConstBaseballCommon.BattedBallStrengthType.Weak)
        {
          fMeterPerSecond *= UnityEngine.Random.Range(0.85f, 0.95f);
        } else if (atbatData.BattedResultInfo.BattedBallStrengthType == ConstBaseballCommon.BattedBallStrengthType.Strong)
        {
          fMeterPerSecond *= UnityEngine.Random.Range(1.05f, 1.15f);
        }

        // Flight time is distance over speed: 60 m at 40 m/s is 1.5 s.
        fT = data.battedBallPosition.magnitude / fMeterPerSecond;
      }

      // Horizontal velocity points along the ground catch position, whose y was set to 0 by
      // CreatePrecompiledData.
      data.ballVelocity = data.battedRealCatchPosition.normalized * fMeterPerSecond;
      // Solves rise = v·fT − ½|g|·fT² for v. With gravity at −9.81, fT = 1.5 and a 1 m rise, v =
      // 7.36 + 0.67 ≈ 8.02 m/s.
      data.ballVelocity.y = 0.5f * Mathf.Abs(Physics.gravity.y) * fT + fHeightDst / fT;

      // Fly outs and homeruns keep this arc; other balls get their vertical speed and landing
      // height reworked.
      if (!BaseballSceneQuery.IsFlyOut(atbatData.BattedResultInfo) && !atbatData.isHomerun())
      {
        // Y要素を計算
        this._calculateBallVelocityY(data, atbatData, fT, fBattingHeight);
      }

      return fT;
    }

    /// 高さ方向の速度と終着点を求める
		private void _calculateBallVelocityY(BaseballScenePrecompiledData data, BaseballSceneAtBatData atbatData, float fTotalSeconds, float fBattingHeight)
		{
      // The landing height is recomputed from scratch below.
      data.battedRealCatchPosition.y = 0;

      var catchId = atbatData.BattedResultInfo.BattedBallPosId;
			bool bIsCatcherGrounder = BaseballSceneQuery.IsCatcherGrounder(atbatData.BattedResultInfo);

      // 野手守備範囲内
      if (BaseballSceneQuery.GetPositionAreaType(atbatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Infield)
      {
				// バント
				if (atbatData.IsBunt)
				{
          // Bunts get a random vertical speed between −1.5 and 0.3.
          data.ballVelocity.y = Random.Range(-1.5f, 0.3f);
				}
				// 内野ゴロ
				else if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
				{
					var weak = 0.2f;
					if (atbatData.BattedResultInfo.BattedBallStrengthType == ConstBaseballCommon.BattedBallStrengthType.Weak)
					{
            data.ballVelocity.y = Random.Range(-3f, weak);
					}
					else
					{
            // Non-weak infield grounders use −5 to 2 by default. The range is wider for middle
            // infielders (−12 to 5.5) and corners (−9 to 3.2), and fine plays halve the draw.
            float min = -5f, max = 2f;
            // 二塁手と遊撃手は球速が違う
            if (catchId == ConstBaseballCommon.PosId.Second || catchId == ConstBaseballCommon.PosId.Shortstop)
            {
              min = -12f;
              max =  5.5f;
            }
            // 三塁手と一塁手は球速が違う
            else if (catchId == ConstBaseballCommon.PosId.First || catchId == ConstBaseballCommon.PosId.Third)
            {
              min = -9f;
              max =  3.2f;
            }

            data.ballVelocity.y = Random.Range(min, max);
						if (atbatData.BattedResultInfo.BattedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.FinePlay)
						{
              data.ballVelocity.y *= 0.5f;
						}
					}
				}
        else
				{
          // Other infield balls keep 70–90% of the arc's vertical speed.
          data.ballVelocity.y = data.ballVelocity.y * Random.Range(0.7f, 0.9f);
				}
      }
      // 野手守備範囲外
			else
			{
				// Outfield grounders draw 2 to 8.5. Extra-base hits keep 80–100% of the arc speed,
				// and other hits 65–80%.
				if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
				{
          data.ballVelocity.y = Random.Range(2.0f, 8.5f);
				}
				else if (atbatData.BattedResultInfo.BattedTotalBases > 1)
				{
          data.ballVelocity.y = data.ballVelocity.y * Random.Range(0.8f, 1.0f);
				}
				else
				{
          data.ballVelocity.y = data.ballVelocity.y * Random.Range(0.65f, 0.8f);
				}
			}

			// Wall-stopped balls and catcher grounders land at ground level.
			if (data.battedDetail.bounceOffWall || bIsCatcherGrounder)
			{
        data.battedRealCatchPosition.y = 0;
			}
			else
			{
				var fHeightSafety = 2.0f;
        data.battedRealCatchPosition.y = this._calcHeightDst(data.ballVelocity.y, fTotalSeconds, fBattingHeight);

				// 設定した高さを超えた->上昇力を落として低い弾道にする
        if (data.battedRealCatchPosition.y > fHeightSafety)
				{
          data.ballVelocity.y *= 0.9f;
          data.battedRealCatchPosition.y = this._calcHeightDst(data.ballVelocity.y, fTotalSeconds, fBattingHeight);
				}
			}
		}

    /// 垂直方向の初速度から終着点を求める
    private float _calcHeightDst(float fV0, float fTotalSeconds, float fBattingHeight)
		{
      // Steps through bounces until fTotalSeconds runs out and returns the ball's height within
      // the last arc. 0.03 is both the start value and the resting height returned when a bounce
      // is shorter than Yto3Time.deltaTime.
      var fVel = fV0;
      var fBoundTime = 0f;
      var fNextTime = fTotalSeconds;
      var fDst = 0.03f;
			var nIndex = 0;
      while (fNextTime > 0.0f)
			{
				if (nIndex == 0)
				{
          // The first arc falls from batting height to the ground, so its target displacement is
          // −fBattingHeight, and the speed at impact becomes the bounce speed. A start speed of 2
          // with height 1 gives a 0.699 s arc and 4.86 m/s.
          fBoundTime = this._getNextBoundTime(fVel, -fBattingHeight);
          fVel = Mathf.Abs(fVel + Physics.gravity.y * fBoundTime);
				}
				else
				{
          // Later arcs start and end on the ground, so the speed is reused as-is after the 0.55
          // loss.
          fBoundTime = this._getNextBoundTime(fVel, 0);
				}

        if (fBoundTime < Yto3Time.deltaTime)
				{
          return 0.03f;
				}

				// 次のバウンドまで飛ぶ
        if (fNextTime - fBoundTime > 0.0f)
				{
          fNextTime -= fBoundTime;
          fVel *= 0.55f;
					nIndex++;
				}
				else
				{
          fDst = fVel * fNextTime + 0.5f * Physics.gravity.y * fNextTime * fNextTime;
          return fDst;
				}
			}

      return fDst;
		}

    ///----------------------------------------------------------
    /// YposからY方向速度ベクトルVypと重力加速度gによって変化する
    /// y = 1/2*gt^2+Vyp*t+Ypos
    ///----------------------------------------------------------
    private float _getNextBoundTime(float fV, float fH)
    {
      // Takes the later root of v·t + g·t²/2 = fH. With fH = 0 it is −2v/g, so v = 2.67 gives
      // 0.545 s with g = −9.81.
      var rad = Mathf.Sqrt(fV * fV + 2.0f * Physics.gravity.y * fH);
      return (-fV - rad) / Physics.gravity.y;
    }
	} // BaseballScenePersistentData
} // Zentenix
