/*
 * Base class for the states of a state machine that drives one baseball player character, whose
 * Context is a BaseballActionMonoBehavior. Enter, Update and Leave from AbstractState forward to
 * the abstract OnEnter, OnUpdate and OnLeave. Before calling OnUpdate, Update fires any pending
 * animator target match once layer 0 reaches the registered state, then advances
 * Context.m_fPlayTime. Subclasses get shared helpers for animator state and clip-event queries,
 * field positions read from BaseballPlaybackEngine.Instance.locations, ball handling and throws
 * tuned from the engine's throwing table, and event messages posted through BaseballMessageManager
 * to the UI, camera, player, field-player and scene layers. The state kept per instance is the
 * cached Animator and CharacterController, plus the match-target hash, callback and flag bits that
 * SetMatchTarget writes and Update consumes.
 */
using System;
using UnityEngine;
using System.Linq;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// Concrete states implement OnEnter, OnUpdate and OnLeave. They may override
	/// ReceiveEventMessage to react to messages, using helpers such as SetRunnerBaseInPosition,
	/// IsEndMoveup and WaitForceRunEvent.
	/// </summary>
	public abstract class BaseballActionState:AbstractState<BaseballActionMonoBehavior>
	{
		/// <summary>
		/// Bits held in stateFlags. SetMatchTarget sets MatchTargetEnabled, and Update adds
		/// MatchTargetBegin once the match callback has run. Together the two bits let a match fire
		/// exactly once per registration.
		/// </summary>
		[Flags]
		private enum Flags
		{
			None = 0x00,
			MatchTargetEnabled = 0x01,
			MatchTargetBegin = 0x02,
		};

		/// <summary>
		/// Filled on first use by the animator property and reused after that.
		/// </summary>
		private Animator animatorInternal;
		/// <summary>
		/// Filled on first use by the controller property.
		/// </summary>
		private CharacterController controllerInternal;
		/// <summary>
		/// Full path hash of the layer 0 animator state at which matchTargetCallback is to run. Set
		/// by SetMatchTarget.
		/// </summary>
		private int nameHash;
		/// <summary>
		/// Calls Animator.MatchTarget with values captured when the match was registered. Update
		/// invokes it once the state hash matches.
		/// </summary>
		private Action matchTargetCallback;
		private Flag32 stateFlags;
		protected int throwCount;

		/* 待機中 */
		public static readonly string StandBy = "StandBy";
		/* その場でポジションを変える */
		public static readonly string Reposition = "Reposition";
		/* 棒立ち */
		public static readonly string Idle = "Idle";
		/* 歩く */
		public static readonly string Walk = "Walk";
		/* 止まる */
		public static readonly string Stop = "Stop";
		/* 方向転換 */
		public static readonly string Turn = "Turn";
		/* 捕る(捕る専用)*/
		public static readonly string Catch = "Catch";
		/* 投げる(投げ専用)*/
		public static readonly string Throw = "Throw";
		/* ベースに行く */
		public static readonly string MoveToBase = "MoveToBase";
		/* ベースで待つ */
		public static readonly string WaitOnBase = "WaitOnBase";
		/* ベースで捕る */
		public static readonly string CatchOnBase = "CatchOnBase";
		/* 気を抜く(バット引きずりなど) */
		public static readonly string BeLazy = "BeLazy";
		/* ボールに近づく */
		public static readonly string MoveToBall = "MoveToBall";
		/* フライの場所に行く */
		public static readonly string MoveToCatchFly = "MoveToCatchFly";
		/* フライが落ちてくるのを待つ */
		public static readonly string WaitToCatchFly = "WaitToCatchFly";
		/* フライを捕る */
		public static readonly string CatchFly = "CatchFly";
		/* ランナー1塁から打ったとき帰塁をやめる */
		public static readonly string EndMoveup = "EndMoveup";

		/* ランナー／１塁ランナーがランニング開始 */
		public static readonly string Run1B = "Run1B";
		/// <summary>
		/// Like every constant in this list, the string equals its field name, so the same text can
		/// serve as the state key.
		/// </summary>
		public static readonly string Run1BWait = "Run1BWait";
		/* 中継に行く */
		public static readonly string MoveToRelay = "MoveToRelay";
		/* 中継で待ちの姿勢 */
		public static readonly string WaitOnRelay = "WaitOnRelay";
		/* 中継で捕る */
		public static readonly string CatchOnRelay = "CatchOnRelay";
		/* ベースに行く */
		public static readonly string RunToBase = "RunToBase";
		public static readonly string RunTurning = "RunTurning";
		/* エラーになって行き過ぎている場合 */
		public static readonly string RunToError = "RunToError";
		/* ベースで止まる（フォースアウトでこれ以上追えない）*/
		public static readonly string StopOnBase = "StopOnBase";
		/* ベースにスライディング */
		public static readonly string Sliding = "Sliding";
		/* ベアベースにヘッドスライディング */
		public static readonly string HeadSliding = "HeadSliding";
		/* ベースにダブルプレー用スライディング */
		public static readonly string SlidingDP = "SlidingDP";

		/* フライアウトのときにムーブアップして来たランナーの待ち */
		public static readonly string WaitTagup = "WaitTagup";

		/* 立ちながらベンチで動く*/
		public static readonly string Stand = "Stand";
		/* ポイントに向かって歩く*/
		public static readonly string WalkToPoint = "WalkToPoint";
		/* ランナー／プレー観戦 */
		public static readonly string WatchPlay = "WatchPlay";
		/* プレイ観戦中の監督/コーチ */
		public static readonly string WatchPlayCoach = "WatchPlayCoach";
		/* 呼ばれる */
		public static readonly string CallUmpire = "CallUmpire";
		/* ベースにタッチしに 戻るランナー用 */
		public static readonly string ReturnToBase = "ReturnToBase";
		/* フォースプレーで走塁 */
		public static readonly string ForcedRun = "ForcedRun";

		/// <summary>
		/// These steal-play state names carry no descriptive comment; their strings match the field
		/// names as in the rest of the list.
		/// </summary>
		public static readonly string ThrowSteal = "ThrowSteal";
		public static readonly string WaitOnSteal = "WaitOnSteal";
		public static readonly string CatchOnSteal = "CatchOnSteal";
		public static readonly string RunToSteal = "RunToSteal";
		/* ランナー／ベースに離れていくアニメーション */
		public static readonly string RunnerLead = "RunnerLead";
		/* ランナー／リードからランニング開始 */
		public static readonly string LeadToRun = "LeadToRun";
		/* ランナー／リードから帰塁 */
		public static readonly string LeadToReturn = "LeadToReturn";
		/* ランナー／リードから帰塁・ダッシュ */
		public static readonly string LeadToReturnDash = "LeadToReturnDash";
		public static readonly string Homerun2nd = "Homerun2nd";
		public static readonly string Homerun3rd = "Homerun3rd";
		public static readonly string HomerunHomein = "HomerunHomein";
		public static readonly string HomerunStay = "HomerunStay";
		public static readonly string RunToWait = "RunToWait";
		public static readonly string RunWaitStop = "RunWaitStop";
		public static readonly string Homein = "Homein";
		public static readonly string CatchFlyError = "CatchFlyError";

		/* パスボール発生の合図 */
		public static readonly string PassballBegin = "PassballBegin";

		/* パスボールに近づく */
		public static readonly string MoveToPassball = "MoveToPassball";
		/* パスボールを捕る */
		public static readonly string CatchPassball = "CatchPassball";
		/* タッチプレー時にスクイズの情報が記録されていた場合 */
		public static readonly string TouchPlaySqueeze = "TouchPlaySqueeze";

		/* チェンジチェンジチェンジチェンジ！！ */
		public static readonly string ChangeInning = "ChangeInning";

		/* ランナー／送球観戦  */
		public static readonly string StandNoThrow = "StandNoThrow";
		/* ランナー／送球待ち　　　　　　　　　　　　　 */
		public static readonly string WaitThrowing = "WaitThrowing";
		/* ランナー／塁にジョグで移動 */
		public static readonly string JogToPoint = "JogToPoint";

		public static readonly string CatchErrorOnBase = "CatchErrorOnBase";
		public static readonly string MoveToErrorBall = "MoveToErrorBall";
		public static readonly string CatchErrorBall = "CatchErrorBall";
		public static readonly string HomerunSayonara = "HomerunSayonara";

		/// <summary>
		/// Fielding-side state names. Each value again equals its field name.
		/// </summary>
		public static readonly string FieldingMove = "FieldingMove";
		public static readonly string FieldingStep = "FieldingStep";
		public static readonly string FieldingFlyIn = "FieldingFlyIn";
		public static readonly string FieldingFlyMoveIn = "FieldingFlyMoveIn";
		public static readonly string FieldingFlyRelayIn = "FieldingFlyRelayIn";
		public static readonly string FieldingOut = "FieldingOut";
		public static readonly string FieldingMoveOut = "FieldingMoveOut";
		public static readonly string FieldingHomeRun = "FieldingHomeRun";
		public static readonly string FieldingHomeRunWait = "FieldingHomeRunWait";
		public static readonly string FieldingWatch = "FieldingWatch";
		public static readonly string TouchPlay = "TouchPlay";
		public static readonly string BaseTouch = "BaseTouch";
		public static readonly string Backup = "Backup";
		public static readonly string FieldingDP = "FieldingDP";
		public static readonly string FieldingDPS = "FieldingDPS";
		public static readonly string FieldingDPR = "FieldingDPR";
		public static readonly string FieldingErrorIn = "FieldingErrorIn";
		public static readonly string FieldingErrorMoveIn = "FieldingErrorMoveIn";
		public static readonly string FieldingErrorThrow = "FieldingErrorThrow";
		public static readonly string FieldingErrorBackup = "FieldingErrorBackup";
		public static readonly string FieldingCatchStart = "FieldingCatchStart";
		public static readonly string FieldingCatchBegin = "FieldingCatchBegin";
		public static readonly string FieldingCatchMove = "FieldingCatchMove";
		public static readonly string FieldingCatchWait = "FieldingCatchWait";
		public static readonly string FieldingCatchMoveStop = "FieldingCatchMoveStop";
		public static readonly string FieldingCatch = "FieldingCatch";
		public static readonly string FieldingErrorCatch = "FieldingErrorCatch";
		public static readonly string FieldingFlyCatchBegin = "FieldingFlyCatchBegin";
		public static readonly string FieldingFlyCatchMove = "FieldingFlyCatchMove";
		public static readonly string FieldingCatchMoveOld = "FieldingCatchMoveOld";
		public static readonly string FieldingFixedCatchBegin = "FieldingFixedCatchBegin";
		public static readonly string FieldingFixedCatchMove = "FieldingFixedCatchMove";
		public static readonly string FieldingFlyErrCatchBegin = "FieldingFlyErrCatchBegin";
		public static readonly string FieldingFlyErrCatchMove = "FieldingFlyErrCatchMove";
		public static readonly string FieldingFlyFixedCatchBegin = "FieldingFlyFixedCatchBegin";
		public static readonly string FieldingFlyFixedCatchMove = "FieldingFlyFixedCatchMove";

		public static readonly string FieldingHitBegin = "FieldingHitBegin";
		public static readonly string FieldingHitMove = "FieldingHitMove";

		public static readonly string FieldingCatchEnd = "FieldingCatchEnd";
		public static readonly string OutFielderFielding = "OutFielderFielding";
		public static readonly string OutFielderCatching = "OutFielderCatching";
		public static readonly string PitcherLookBack = "PitcherLookBack";
		public static readonly string FieldingAction = "FieldingAction";
		public static readonly string FieldingActionTryCatch = "FieldingActionTryCatch";
		public static readonly string FieldingActionCover = "FieldingActionCover";
		public static readonly string FieldingActionFly = "FieldingActionFly";

		public static readonly string FieldingFineplayBegin = "FieldingFineplayBegin";
		public static readonly string FieldingFineplayMove = "FieldingFineplayMove";
		public static readonly string FieldingBuntFailed = "FieldingBuntFailed";

		/// <summary>
		/// Static and not readonly, so one value is shared by every state instance, and a write
		/// from any subclass changes it for all of them.
		/// </summary>
		protected static float m_fAnimationEndRate = 0.99f;


		/// <summary>
		/// The result type of both GetFieldingDirection overloads. It sorts a target direction into
		/// one of four sectors relative to the player.
		/// </summary>
		public enum FieldingDirection
		{
			Forward,	// 前
			Backward,	// 後
			Right,		// 右
			Left,		// 左
		}



		/// <summary>
		/// この状態で動かす選手の Transform
		/// </summary>
		public Transform transform {
			// Returns Context.transform on each access with no caching, so it always reflects the
			// current Context.
			get { return Context.transform; }
		}

		/// <summary>
		/// Looks up the Animator with GetComponent only while the cached field tests as null.
		/// Unity's null check also treats a destroyed component as null, which leads to a fresh
		/// lookup. If no Animator exists, the property returns null.
		/// </summary>
		public Animator animator {
			get {
				if (animatorInternal == null) {
					animatorInternal = Context.GetComponent<Animator> ();
				}
				return animatorInternal;
			}
		}
		/// <summary>
		/// Same caching pattern as animator, applied to the CharacterController on the Context
		/// object.
		/// </summary>
		public CharacterController controller {
			get {
				if (controllerInternal == null) {
					controllerInternal = Context.GetComponent<CharacterController> ();
				}
				return controllerInternal;
			}
		}

		/// <summary>
		/// True once the registered match has started (both flag bits reported by stateFlags) and
		/// the animator is no longer matching. Before SetMatchTarget has ever been called the flags
		/// are clear, so this stays false.
		/// </summary>
		protected bool IsMatchTargetEnd {
			get { return stateFlags.HasFlags ((int)(Flags.MatchTargetEnabled | Flags.MatchTargetBegin)) && !animator.isMatchingTarget; }
		}

		/// <summary>
		/// Returns the static BaseballBehaviorBall.Behavior, so every state works on the same ball
		/// object.
		/// </summary>
		protected BaseballBehaviorBall BallBehavior {
			get { return BaseballBehaviorBall.Behavior; }
		}

		// "Behavior"と名乗る変数が多すぎるのでアクセスを提供しておく
		protected BaseballSceneData CurrentSceneData {
			get { return BaseballPlaybackEngine.Instance.baseballSceneData; }
		}

		protected BaseballSceneAtBatData CurrentAtBatData {
			get { return BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData; }
		}

		/// <summary>
		/// Read from persistentData rather than the scene data. It can be null, and
		/// GetCatchingForward checks for that.
		/// </summary>
		protected BaseballBattedBallParameter.BattedDetail CurrentBattedBallData {
			get { return BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBall; }
		}

		/// <summary>
		/// Called from Enter. Subclasses put their state setup here.
		/// </summary>
		public abstract void OnEnter ();

		/// <summary>
		/// Called from Update every frame, after the match-target check and the play-time
		/// increment.
		/// </summary>
		public abstract void OnUpdate (float deltaTime);

		public abstract void OnLeave ();

		/// <summary>
		/// Interrupts any match already in progress without completing it, then clears every flag
		/// and sets only MatchTargetEnabled. A second call replaces the pending callback and hash,
		/// and clears MatchTargetBegin so the new callback can fire. The parameter shadows the
		/// field, which is why the assignment goes through this.
		/// </summary>
		protected void SetMatchTarget (int nameHash, Action callback)
		{
			InterruptMatchTarget (false);
			stateFlags.Reset ();
			stateFlags.Set ((int)Flags.MatchTargetEnabled);
			this.nameHash = nameHash;
			matchTargetCallback = callback;
		}

		/// <summary>
		/// Forwards to Animator.InterruptMatchTarget. With the default false, the body stops where
		/// it is instead of being placed at the match target.
		/// </summary>
		protected void InterruptMatchTarget (bool completeMatch = false)
		{
			animator.InterruptMatchTarget (completeMatch);
		}

		/// <summary>
		/// Matches the glove hand: the left hand for a right-handed thrower, otherwise the right
		/// hand. The ball position is read now, when the match is registered, and not when the
		/// callback later runs. Rotation weight is 0, so only position is matched, weighted by
		/// Vector3Utility.plane.
		/// </summary>
		protected void MatchGloveTarget (int nameHash, float startNormalizedTime, float targetNormalizedTime)
		{
			var matchBodyPart = (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) ?
					AvatarTarget.LeftHand : AvatarTarget.RightHand;
			var matchPosition = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
			SetMatchTarget (nameHash, () => {
				animator.MatchTarget (matchPosition, Quaternion.identity, matchBodyPart,
					new MatchTargetWeightMask (Vector3Utility.plane, 0.0f),
					startNormalizedTime, targetNormalizedTime);
			});
		}

		/// <summary>
		/// Matches the throwing hand: the right hand for a right-handed thrower. The match window
		/// opens 0.2 of normalized time before the target and is clamped at 0. For example, a
		/// target of 0.5 starts at 0.3, and a target of 0.1 starts at 0.
		/// </summary>
		protected void MatchBareTarget (int nameHash, Vector3 targetPos, float targetNormalizedTime)
		{
			var matchBodyPart = (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) ?
					AvatarTarget.RightHand : AvatarTarget.LeftHand;
			var startNormalizedTime = Mathf.Max (targetNormalizedTime - 0.2f, 0.0f);
			SetMatchTarget (nameHash, () => {
					animator.MatchTarget (targetPos, Quaternion.identity, matchBodyPart,
					new MatchTargetWeightMask (Vector3Utility.plane, 0.0f),
					startNormalizedTime, targetNormalizedTime);
			});
		}
		/// <summary>
		/// Same as the overload above, except the caller gives the start of the window instead of
		/// having it derived from the target.
		/// </summary>
		protected void MatchBareTarget (int nameHash, Vector3 targetPos , float startNormalizeTime, float targetNormalizedTime)
		{
			var matchBodyPart = (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) ?
					AvatarTarget.RightHand : AvatarTarget.LeftHand;
			SetMatchTarget (nameHash, () => {
					animator.MatchTarget (targetPos, Quaternion.identity, matchBodyPart,
					new MatchTargetWeightMask (Vector3Utility.plane, 0.0f),
					startNormalizeTime, targetNormalizedTime);
			});
		}


		/// <summary>
		/// Uses the current batted-ball position, read at the time of this call, as the bare-hand
		/// target.
		/// </summary>
		protected void MatchBareTarget (int nameHash, float targetNormalizedTime)
		{
			MatchBareTarget (nameHash, BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition, targetNormalizedTime);
		}

		public override void Enter ()
		{
			OnEnter ();
		}

		/// <summary>
		/// The match check runs before OnUpdate, so a callback registered in OnEnter fires in the
		/// first frame layer 0 reports the matching fullPathHash. Until then it is checked again
		/// each frame. Only layer 0 is inspected, so a hash from another layer never triggers.
		/// </summary>
		public override void Update (float deltaTime)
		{
			if (stateFlags.HasFlags ((int)Flags.MatchTargetEnabled) && !stateFlags.HasFlags ((int)Flags.MatchTargetBegin)) {
				if (animator.GetCurrentAnimatorStateInfo (0).fullPathHash == nameHash) {
					matchTargetCallback ();
					stateFlags.Set ((int)Flags.MatchTargetBegin);
				}
			}
			// Accumulated before OnUpdate, so OnUpdate already sees this frame's time included.
			Context.m_fPlayTime += deltaTime;

			OnUpdate (deltaTime);
		}

		public override void Leave ()
		{
			OnLeave ();
		}

		/// <summary>
		/// Reads a named spot from the engine's locations table. With no engine instance, it logs
		/// an error and returns Vector3.zero, which callers cannot tell apart from a real spot at
		/// the origin.
		/// </summary>
		protected Vector3 GetPosition (ConstBaseballScene.Area area)
		{
			if (BaseballPlaybackEngine.Instance != null) {
				return BaseballPlaybackEngine.Instance.locations [area].position;
			}
			Debug.LogError (string.Format ("not found area position[ {0} ].", area));
			return Vector3.zero;
		}

		/// <summary>
		/// Same lookup as GetPosition, but for the area's rotation. Without an engine it falls back
		/// to Quaternion.identity.
		/// </summary>
		protected Quaternion GetAreaRotation (ConstBaseballScene.Area area)
		{
			if (BaseballPlaybackEngine.Instance != null) {
				return BaseballPlaybackEngine.Instance.locations [area].rotation;
			}
			Debug.LogError (string.Format ("not found area position[ {0} ].", area));
			return Quaternion.identity;
		}

		/// <summary>
		/// Maps each of the four bases to its area. Any other id, such as Invalid, returns
		/// Vector3.zero without logging.
		/// </summary>
		protected Vector3 GetCurrentBasePosition (ConstBaseballCommon.BaseId baseId)
		{
			switch (baseId) {
			case ConstBaseballCommon.BaseId.Home:
				return GetPosition (ConstBaseballScene.Area.Home);
			case ConstBaseballCommon.BaseId.First:
				return GetPosition (ConstBaseballScene.Area.FirstBase);
			case ConstBaseballCommon.BaseId.Second:
				return GetPosition (ConstBaseballScene.Area.SecondBase);
			case ConstBaseballCommon.BaseId.Third:
				return GetPosition (ConstBaseballScene.Area.ThirdBase);
			default:
				return Vector3.zero;
			}
		}

		/// <summary>
		/// Returns the base after the given one, wrapping from Third back to Home. Any other id
		/// gives Vector3.zero.
		/// </summary>
		protected Vector3 GetNextBasePosition (ConstBaseballCommon.BaseId baseId)
		{
			if (baseId == ConstBaseballCommon.BaseId.Home) {
				return GetPosition (ConstBaseballScene.Area.FirstBase);
			}
			if (baseId == ConstBaseballCommon.BaseId.First) {
				return GetPosition (ConstBaseballScene.Area.SecondBase);
			}
			if (baseId == ConstBaseballCommon.BaseId.Second) {
				return GetPosition (ConstBaseballScene.Area.ThirdBase);
			}
			if (baseId == ConstBaseballCommon.BaseId.Third) {
				return GetPosition (ConstBaseballScene.Area.Home);
			}
			return Vector3.zero;
		}

		/// <summary>
		/// Uses last for both flags, so the final batter result also stops the camera.
		/// </summary>
		protected void SignalBatterResult (bool last, float seconds = 0.0f)
		{
			SignalBatterResult (last, last, seconds);
		}

		/// <summary>
		/// Sends the batter result to the UI, FieldPlayer and Player layers, each with the same
		/// delay. Only the UI message carries last. The camera stop is sent right away, with no
		/// delay. Nothing at all happens when no message manager exists.
		/// </summary>
		protected void SignalBatterResult (bool last, bool dontMoveCamera, float seconds)
		{
			var messageManager = BaseballMessageManager.Instance;
			if (messageManager != null) {
				var atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
				messageManager.SendEventMessage (BaseballMessageManager.Layer.UI, BaseballBattedResultUIEventMessage.Create (atbatData, last), seconds);
				messageManager.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballBattedResultEventMessage (atbatData), seconds);
				messageManager.SendEventMessage (BaseballMessageManager.Layer.Player, new BaseballBattedResultEventMessage (atbatData), seconds);
				if (dontMoveCamera) {
					TerminateCameraMovement (Context.behavior.role);
				}
			}
		}

		/// <summary>
		/// For a walk-off (isSayonara) by the home team on a hit, the UI gets an immediate
		/// ShowWinningHit in place of the delayed batted-result message. Every other case sends the
		/// batted-result UI message with the delay. atbatData and CurrentAtBatData both read the
		/// same engine property. The FieldPlayer and Player layers always get the runner result
		/// with its target base and condition.
		/// </summary>
		protected void SignalRunnerResult (ConstBaseballCommon.TargetBaseId targetBaseId, bool last, BaseballActionProperty.FildingActionCondition condition, float seconds = 0.0f)
		{
			var messageManager = BaseballMessageManager.Instance;
			if (messageManager != null) {
				var atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
				if (atbatData.isSayonara && CurrentAtBatData.TeamSide == ConstBaseballCommon.TeamSide.Home) {
					if (CurrentAtBatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit) {
						messageManager.SendEventMessage (BaseballMessageManager.Layer.UI, new BaseballEventMessage (BaseballEventMessage.MessageType.ShowWinningHit, atbatData));
					} else {
						messageManager.SendEventMessage (BaseballMessageManager.Layer.UI, BaseballBattedResultUIEventMessage.Create (atbatData, targetBaseId, last), seconds);
					}
				} else {
					messageManager.SendEventMessage (BaseballMessageManager.Layer.UI, BaseballBattedResultUIEventMessage.Create (atbatData, targetBaseId, last), seconds);
				}
				messageManager.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballBattedResultEventMessage (atbatData, targetBaseId, condition), seconds);
				messageManager.SendEventMessage (BaseballMessageManager.Layer.Player, new BaseballBattedResultEventMessage (atbatData, targetBaseId, condition), seconds);
				if (last) {
					TerminateCameraMovement (Context.behavior.role);
				}
			}
		}

		/// <summary>
		/// Broadcasts NotifyCatchFly with no payload to both the field players and the camera.
		/// </summary>
		protected void SignalCatchingFlyToAllPlayers ()
		{
			if (BaseballMessageManager.Instance != null) {
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.NotifyCatchFly, null));
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.Camera, new BaseballEventMessage (BaseballEventMessage.MessageType.NotifyCatchFly, null));
			}
		}

		/// <summary>
		/// Posts a Scoring message that carries the whole scene data object, not just the current
		/// at-bat.
		/// </summary>
		protected void SignalScoreInfoToUI ()
		{
			if (BaseballMessageManager.Instance != null) {
				var sceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.UI, new BaseballEventMessage (BaseballEventMessage.MessageType.Scoring, sceneData));
			}
		}

		/// <summary>
		/// Tells only the camera layer about a throw toward point p.
		/// </summary>
		protected void SignalThrowingToCamera (Vector3 p)
		{
			if (BaseballMessageManager.Instance != null) {
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.Camera, new BaseballNotifyThrowBallEventMessage (p));
			}
		}

		/// <summary>
		/// Sends ThrowSteal only to the Player layer, with the current at-bat as payload.
		/// </summary>
		protected void SignalThrowSteal ()
		{
			if (BaseballMessageManager.Instance != null) {
				var atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.Player, new BaseballEventMessage (BaseballEventMessage.MessageType.ThrowSteal, atbatData));
			}
		}

		protected void TerminateCameraMovement (ConstBaseballScene.Role role)
		{
			if (BaseballMessageManager.Instance != null) {
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.Camera, new BaseballTerminateCameraMovementEventMessage (role));
			}
		}

		/// <summary>
		/// Asks the scene layer to move on, passing the current at-bat.
		/// </summary>
		protected void SignalNextSceneEvent ()
		{
			if (BaseballMessageManager.Instance != null) {
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.Scene, new BaseballNextSceneEventMessage (CurrentAtBatData));
			}
		}

		//false指定でもアニメーションにループ指定がかかっていたらtrueが帰ります
		protected bool IsAnimating (int nameHash, float normalizedTime = 1.0f)
		{
			// Returns false only when layer 0 is in the given state and its normalizedTime has
			// passed the threshold. Another state playing counts as still animating. With a
			// threshold of 1.0, the same state at 0.6 gives true and at 1.02 gives false.
			var info = animator.GetCurrentAnimatorStateInfo (0);
			if (info.fullPathHash == nameHash && info.normalizedTime > normalizedTime) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Unlike the overload above, this returns false when layer 0 is in a different state. In
		/// the same state, an active cross-fade gives false, and isLoop gives true for as long as
		/// the state lasts. Otherwise it compares time: with a threshold of 0.8, a time of 0.5
		/// gives true and 0.9 gives false.
		/// </summary>
		protected bool IsAnimating (int nameHash, bool isLoop, float normalizedTime = 1.0f)
		{
			var info = animator.GetCurrentAnimatorStateInfo (0);
			if (info.fullPathHash == nameHash) {//同じstateなら
				if (IsCrossFade ()) {//クロスフェード中なら
					return false;//終了したので折り返し
				} else if (isLoop) {//クロスフェード中じゃないのに前のアニメがnameHashと同じならこのモードはアニメのループ
					return true;//ループするので待つ
				}

				if (info.normalizedTime > normalizedTime) {//アニメーションクロスフェード中について
					return false;//normalizeTimeでの閾値
				}
				return true;
			}
			return false;
		}
		//クロスフェード中ならtrue
		protected bool IsCrossFade ()
		{
			if (animator.GetNextAnimatorStateInfo (0).IsName (string.Empty)) {
				return false;
			} else {
				return true;
			}
		}

		/// <summary>
		/// Strictly past 1.0 in the given state. A different state returns false, the opposite of
		/// IsAnimating's first overload.
		/// </summary>
		protected bool IsAnimationFinish (int nameHash)
		{
			var info = animator.GetCurrentAnimatorStateInfo (0);
			if (info.fullPathHash == nameHash && info.normalizedTime > 1.0f) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Compares against fullPathHash, so the hash must come from the full layer-and-state path,
		/// as with the ConstAnimatorStateName values.
		/// </summary>
		protected bool EqualAnimationName (int nameHash)
		{
			var info = animator.GetCurrentAnimatorStateInfo (0);
			if (info.fullPathHash == nameHash) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Plays the catch sound effect unless disabled, then puts the ball in the glove hand for
		/// this player's throwing side.
		/// </summary>
		protected void GrabBall (bool soundEnable = true)
		{
			if (soundEnable) {
				SeHandler.Instance.Play (1010);
			}
			BallBehavior.HoldInGroveHand (Context.equipment, Context.behavior.appearanceData.ThrowsType);
		}

		/// <summary>
		/// Same as GrabBall, but the ball goes into the bare hand.
		/// </summary>
		protected void GrabBallDirectly (bool soundEnable = true)
		{
			if (soundEnable) {
				SeHandler.Instance.Play (1010);
			}
			BallBehavior.HoldInBareHand (Context.equipment, Context.behavior.appearanceData.ThrowsType);
		}

		/// <summary>
		/// Sends the ball off physically with the given force and no receiving role, as a fumble.
		/// </summary>
		protected void BobbleBall (Vector3 force)
		{
			BallBehavior.PhysicalThrowTo (force, ConstBaseballScene.Role.Invalid);
		}

		/// <summary>
		/// Builds a fresh movement parameter on each call, using the bounce list and roll time from
		/// the error fielding data, and rolls the ball toward targetPosition with no receiver.
		/// </summary>
		protected void BobbleBallError (Vector3 targetPosition)
		{
			BaseballAbstractBall.MovementParameter param = new BaseballAbstractBall.MovementParameter ();
			param.bounds = BaseballPlaybackEngine.Instance.fieldingParameter.errorFieldingData.boundList;
			param.totalSeconds = BaseballPlaybackEngine.Instance.fieldingParameter.errorFieldingData.rollSeconds;
			BallBehavior.ErrorTo (targetPosition, param, ConstBaseballScene.Role.Invalid);
		}

		protected void SetLookAt (IBaseballLookTarget target)
		{
			Context.behavior.SetLookAt (target);
		}

		/// <summary>
		/// Does nothing when the position has no role, when no object is registered for that role,
		/// or when that object has no BaseballBehavior.
		/// </summary>
		protected void SetLookAt (ConstBaseballCommon.PosId posId)
		{
			ConstBaseballScene.Role role = RoleExtension.ToRole (posId);
			if (role != ConstBaseballScene.Role.Invalid) {
				GameObject go = BaseballObjectRepository.Instance.Get (role);
				if (go != null) {
					BaseballBehavior behavior = go.GetComponent<BaseballBehavior> ();
					if (behavior != null) {
						Context.behavior.SetLookAt (behavior);
					}
				}
			}
		}

		protected void ResetLookAt (bool interpolate = true)
		{
			Context.behavior.ResetLookAt (interpolate);
		}

		protected void SetWeightParameter(float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight)
		{
			Context.behavior.SetWeightParameter (weight, bodyWeight, headWeight, eyesWeight, clampWeight);
		}

		/// <summary>
		/// Works only when the runtime controller is an AnimatorOverrideController. The state hash
		/// is turned into the default clip's name, and the override indexer returns the clip that
		/// replaces it. In every other case the result is null.
		/// </summary>
		protected UnityEngine.AnimationClip GetAnimationClipToFilePathHash (int fullPathHash)
		{
			AnimatorOverrideController animatorOverrideController = this.animator.runtimeAnimatorController as AnimatorOverrideController;

			if (animatorOverrideController != null) {
				var s = BaseballPlaybackEngine.Instance.animationDefaultClipList.StateHashToClipName(fullPathHash);
				if (!string.IsNullOrEmpty(s)) {
					return animatorOverrideController [s];
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the time, in seconds into the clip, of the first event whose string parameter
		/// equals the enum's name. The method also returns 0 when there is no match, so
		/// HasEventFireSeconds is the way to tell a missing event apart from one at 0.
		/// </summary>
		protected float EventFireSeconds (int fullPathHash, BaseballEventMessage.MessageType messageType)
		{
			AnimatorOverrideController animatorOverrideController = this.animator.runtimeAnimatorController as AnimatorOverrideController;

			if (animatorOverrideController != null) {
				var s = BaseballPlaybackEngine.Instance.animationDefaultClipList.StateHashToClipName(fullPathHash);
				if (!string.IsNullOrEmpty(s)) {
					var clip = animatorOverrideController [s];
					if (clip != null) {
						for (int i = 0; i < clip.events.Length; i++) {
							if (clip.events [i].stringParameter.Equals (messageType.ToString ())) {
								return clip.events [i].time;
							}
						}
					}
				}
			}
			return 0.0f;
		}

		/// <summary>
		/// Same search as EventFireSeconds, divided by the clip length. For example, an event at
		/// 0.45 s in a 1.5 s clip gives 0.3. With no match it returns 0.
		/// </summary>
		protected float EventFireNormalizeTime (int fullPathHash, BaseballEventMessage.MessageType messageType)
		{
			AnimatorOverrideController animatorOverrideController = this.animator.runtimeAnimatorController as AnimatorOverrideController;

			if (animatorOverrideController != null) {
				var s = BaseballPlaybackEngine.Instance.animationDefaultClipList.StateHashToClipName (fullPathHash);
				if (!string.IsNullOrEmpty (s)) {
					var clip = animatorOverrideController [s];
					if (clip != null) {
						for (int i = 0; i < clip.events.Length; i++) {
							if (clip.events [i].stringParameter.Equals (messageType.ToString ())) {
								return clip.events [i].time / clip.length;
							}
						}
					}
				}
			}
			return 0.0f;
		}

		/// <summary>
		/// True when the overriding clip for the state has an event tagged with this message type.
		/// It uses the same lookup chain as EventFireSeconds.
		/// </summary>
		protected bool HasEventFireSeconds (int fullPathHash, BaseballEventMessage.MessageType messageType)
		{
			AnimatorOverrideController animatorOverrideController = this.animator.runtimeAnimatorController as AnimatorOverrideController;

			if (animatorOverrideController != null) {
				var s = BaseballPlaybackEngine.Instance.animationDefaultClipList.StateHashToClipName (fullPathHash);
				if (!string.IsNullOrEmpty (s)) {
					var clip = animatorOverrideController [s];
					if (clip != null) {
						for (int i = 0; i < clip.events.Length; i++) {
							if (clip.events [i].stringParameter.Equals (messageType.ToString ())) {
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Reads the override controller held on Context.behavior rather than the animator's
		/// runtime controller. It then uses the overriding clip's own name as the key into
		/// animationEventInfoList. Returns null when the hash has no default clip name.
		/// </summary>
		protected BaseballAnimationEventInfoList.EventInfo GetEventInfo (int fullPathHash)
		{
			var s = BaseballPlaybackEngine.Instance.animationDefaultClipList.StateHashToClipName(fullPathHash);
			if (!string.IsNullOrEmpty(s)) {
				string n = Context.behavior.animatorOverrideController [s].name;
				return BaseballPlaybackEngine.Instance.animationEventInfoList.GetEventInfo (n);
			}
			return null;
		}

		/// <summary>
		/// Hands the situation, together with the current at-bat, to the camera observer.
		/// </summary>
		protected void SetCamera(BaseballCameraObserver.Situation situation)
		{
			BaseballCameraObserver.Instance.SetCamera (CurrentAtBatData, situation);
		}

		/// <summary>
		/// The angle is unsigned, from 0 to 180. Above 120 the result is Backward; otherwise the
		/// sign of the dot product with right picks the side, and only angles past threshold count
		/// as a side. With the default 60: 90° to the right gives Right, 45° gives Forward, and
		/// 150° gives Backward.
		/// </summary>
		protected FieldingDirection GetFieldingDirection(Vector3 forward, Vector3 right, Vector3 target, float threshold = 60.0f)
		{
			float angle = Vector3.Angle (target, forward);
			if (angle > 120.0f) {
				return FieldingDirection.Backward;
			} else if (Vector3.Dot (target, right) > 0.0f) {
				if (angle > threshold) {
					return FieldingDirection.Right;
				}
			} else {
				if (angle > threshold) {
					return FieldingDirection.Left;
				}
			}
			return FieldingDirection.Forward;
		}

		/// <summary>
		/// Uses Vector3Utility's signed angle, where positive angles count as Right. With the
		/// defaults, 50 gives Right, -30 gives Forward, -60 gives Left, and -130 gives Backward
		/// because its absolute value is over 120.
		/// </summary>
		protected FieldingDirection GetFieldingDirection(Vector3 from, Vector3 to, float fb_threshold = 120.0f, float rl_threshold = 45.0f)
		{
			float angle = Vector3Utility.GetSignedAngle (from, to);
			if (Mathf.Abs(angle) > fb_threshold) {
				return FieldingDirection.Backward;
			} else if (angle > rl_threshold) {
				return FieldingDirection.Right;
			} else if (angle < -rl_threshold) {
				return FieldingDirection.Left;
			}
			return FieldingDirection.Forward;
		}
		/// <summary>
		/// Returns Vector3.zero when no object is registered for the role, including positions that
		/// have no role.
		/// </summary>
		protected Vector3 GetFielderPosition (ConstBaseballCommon.PosId posId)
		{    //Role取得
			ConstBaseballScene.Role role = RoleExtension.ToRole (posId);
			GameObject go = BaseballObjectRepository.Instance.Get (role);
			if (go != null) {

				return go.transform.position;
			}
			return Vector3.zero;
		}
		/// <summary>
		/// Picks a point to face before the catch. For a ball hit to an outfield position, that is
		/// the ball's landing spot. For a throw to first from no one or from the catcher, it is the
		/// midpoint between third base and home. Otherwise it is the thrower, or the fielder of the
		/// batted ball if no thrower is set. With no batted-ball data, Vector3.forward is passed as
		/// a target point just like the others.
		/// </summary>
		protected Vector3 GetCatchingForward ()
		{
			Vector3 target = Vector3.forward;
			var battedBallData = CurrentBattedBallData;
			if (battedBallData != null) {
				if (battedBallData.PosId == ConstBaseballCommon.PosId.Center
					|| battedBallData.PosId == ConstBaseballCommon.PosId.Right
					|| battedBallData.PosId == ConstBaseballCommon.PosId.Left) {
					target = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;// 外野へのフライは捕る前にボールの落ちる位置を見る
				}
				else if (Context.property.ActionList.CurrentThrowingData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.First
					&& (Context.property.ActionList.CurrentThrowingData.m_throwPlayerPosId == ConstBaseballCommon.PosId.None
					|| Context.property.ActionList.CurrentThrowingData.m_throwPlayerPosId == ConstBaseballCommon.PosId.Catcher)) {
					target = (GetPosition (ConstBaseballScene.Area.ThirdBase) + GetPosition (ConstBaseballScene.Area.Home)) * 0.5f;
				}
				else {
					var throwPlayerPos = Context.property.ActionList.CurrentThrowingData.m_throwPlayerPosId;
					if( throwPlayerPos == ConstBaseballCommon.PosId.None ) {
						throwPlayerPos = CurrentAtBatData.BattedResultInfo.BattedBallPosId;
					}
					target = GetFielderPosition (throwPlayerPos);// 内野へのフライは捕る前に投げてくる人を見る
				}
			}
			return Vector3Utility.FlattenDirection (Context.transform.position, target);
		}

		/// <summary>
		/// Chooses parameters by horizontal distance alone when throwCategory is negative, and by
		/// distance plus category otherwise. The throwing result comes from the current throwing
		/// data, not from a parameter.
		/// </summary>
		protected void ThrowTo (Vector3 targetPosition, int throwCategory = -1)
		{
			var paramTable = BaseballPlaybackEngine.Instance.throwingBallParameter;
			var data = Context.property.ActionList.CurrentThrowingData;
			float distance = Vector3Utility.FlattenMagnitude (targetPosition, Context.transform.position);
			var param = (throwCategory >= 0) ? paramTable.GetMovementParameter (distance, throwCategory) : paramTable.GetMovementParameter (distance);
			ThrowToInternal (targetPosition, data.m_throwingResult, param);
		}

		/// <summary>
		/// Whether the throw is ErrorOver is read from the current throwing data, while the
		/// positions and target base come from throwingData. ErrorOver tries a lookup by category,
		/// thrower and catcher, then by category alone, then by distance, and throws physically; if
		/// all three fail, nothing is thrown. Other results look up category 13 by distance and
		/// positions, and fall back to the default ThrowTo when no entry exists. A null
		/// throwingData also goes straight to the default.
		/// </summary>
		protected void ThrowTo(Vector3 targetPosition, BaseballSceneFielderThrowingInfoRawData throwingData)
		{
			if(throwingData != null) {
				var paramTable = BaseballPlaybackEngine.Instance.throwingBallParameter;
				var data = Context.property.ActionList.CurrentThrowingData;
				if(data.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorOver ) {
					int throwCategory = BaseballSceneQuery.IsRunnerStopped( throwingData.m_targetBaseId) ? 15 : 14; // 進塁違いの場合
					var d = paramTable.GetData(throwCategory, throwingData.m_throwPlayerPosId, throwingData.m_catchPlayerPosId);
					if( d==null ) {
						d=paramTable.GetData(throwCategory); // 投げた野手、捕った野手、いずれもInvalidの場合
					}
					if( d==null) {	// カテゴリのデータが指定されていなければ飛距離データを使う
						float distance = Vector3Utility.FlattenMagnitude (targetPosition, Context.transform.position);
						d = paramTable.GetData(distance);
					}
					if( d != null ) {
						ThrowPhysicalbasedBall(targetPosition, d.GetDynamicMovementParameter());
					}
				}
				else {
					float distance = Vector3Utility.FlattenMagnitude (targetPosition, Context.transform.position);
					var param = paramTable.GetMovementParameter (distance, 13, throwingData.m_throwPlayerPosId, throwingData.m_catchPlayerPosId);
					if (param != null) {
						// A short throw from the outfield to an infielder loses its bounces and is
						// thrown on the fly. The parameter gets its own empty bounce list, as its
						// list is the table entry's own and later throws still need it.
						if (distance < BaseballPlaybackEngine.Instance.fieldingParameter.throwData.OutFielderNoBoundRange
							&& BaseballSceneQuery.GetPositionAreaType (throwingData.m_throwPlayerPosId) == ConstBaseballCommon.PositionAreaType.Outfield
							&& BaseballSceneQuery.GetPositionAreaType (throwingData.m_catchPlayerPosId) == ConstBaseballCommon.PositionAreaType.Infield) {
							param.bounds = new System.Collections.Generic.List<float> ();
						}
						ThrowToInternal (targetPosition, data.m_throwingResult, param);
					} else {
						ThrowTo (targetPosition);
					}
				}
			} else {
				ThrowTo (targetPosition);
			}
		}

		/// <summary>
		/// Looks up parameters by distance, the given category and the two fielder positions, with
		/// no fallback.
		/// </summary>
		protected void ThrowTo (Vector3 targetPosition, int throwCategory, ConstBaseballCommon.PosId throwPlayerPosId, ConstBaseballCommon.PosId catchPlayerPosId)
		{
			var paramTable = BaseballPlaybackEngine.Instance.throwingBallParameter;
			var data = Context.property.ActionList.CurrentThrowingData;
			float distance = Vector3Utility.FlattenMagnitude (targetPosition, Context.transform.position);
			var param = paramTable.GetMovementParameter (distance, throwCategory, throwPlayerPosId, catchPlayerPosId);
			ThrowToInternal (targetPosition, data.m_throwingResult, param);
		}

		/// <summary>
		/// The parameter Id is written to the behavior before the switch, so a result that matches
		/// no case still records the Id but throws nothing. Each listed result currently leads to
		/// the same calculated throw.
		/// </summary>
		private void ThrowToInternal (Vector3 targetPosition, ConstBaseballCommon.ThrowingResult throwingResult, BaseballAbstractBall.MovementParameter movementParameter)
		{
			Context.behavior.throwingBallParameterId = movementParameter.Id;
			switch (throwingResult) {
			case ConstBaseballCommon.ThrowingResult.Ok:
			case ConstBaseballCommon.ThrowingResult.BaseTouch:
				ThrowCalculatedBall (targetPosition, movementParameter);
				break;
			case ConstBaseballCommon.ThrowingResult.ErrorSide:	//外野
			case ConstBaseballCommon.ThrowingResult.OkSide:
				ThrowCalculatedBall(targetPosition, movementParameter);
				break;
			case ConstBaseballCommon.ThrowingResult.ErrorOver:	//内野から二塁
				ThrowCalculatedBall( targetPosition, movementParameter);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// A relay player returns right after the throw, so no ThrowingBegin messages go out. When
		/// the target base is an out, the catch-to-touch seconds of every touch entry are added to
		/// the flight time. For example, 1.2 s of flight plus entries of 0.3 s and 0.5 s gives 2.0
		/// s. Each of the three layers gets its own message instance.
		/// </summary>
		private void ThrowCalculatedBall (Vector3 targetPosition, BaseballAbstractBall.MovementParameter movementParameter)
		{
			BaseballBehaviorBall behavior = BallBehavior;
			if (behavior != null) {
				behavior.ThrowTo(targetPosition, movementParameter, Context.property.ActionList.Receiver);

                if (Context.property.IsRelayPlayer) {
					return;
				}

				var data = Context.property.ActionList.CurrentThrowingData;

				float totaltime = movementParameter.totalSeconds;

				if (BaseballSceneQuery.IsTargetBaseOut(CurrentAtBatData, data.m_targetBaseId)) {
					var touchInformationList = BaseballPlaybackEngine.Instance.persistentData.touchInformatinoList;

					if (touchInformationList != null) {
						for(int i = 0; i < touchInformationList.Count ; i++){
							totaltime = totaltime + touchInformationList[i].catchToTouchSecond;
						}
					}
				}

				if (BaseballMessageManager.Instance != null) {
					var p0 = Context.transform.position;
					var p1 = targetPosition;
					BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, BaseballThrowingBeginEventMessage.Create (data, p0, p1, totaltime));
					BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.Player, BaseballThrowingBeginEventMessage.Create (data, p0, p1, totaltime));
					BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.Camera, BaseballThrowingBeginEventMessage.Create (data, p0, p1, totaltime));
				}
			}
		}

		/// <summary>
		/// Unlike ThrowCalculatedBall, this sends no ThrowingBegin messages. It records the
		/// parameter Id only when a ball behavior exists.
		/// </summary>
		private void ThrowPhysicalbasedBall(Vector3 targetPosition, BaseballAbstractBall.DynamicMovementParameter movementParameter)
		{
			BaseballBehaviorBall behavior = BallBehavior;
			if (behavior != null) {
				Context.behavior.throwingBallParameterId = movementParameter.Id;
				behavior.PhysicalThrowTo (targetPosition, movementParameter.vec, Context.property.ActionList.Receiver);
			}
		}

		/// <summary>
		/// Cross-fades using normalizeTime as the transition length, then turns the body by the
		/// difference between the target's signed angle and the angle the clip already turns. For
		/// example, a target at 70° and a clip angle of 30° rotate the body by 40° about up. The
		/// returned hash can be passed to IsAnimating or IsAnimationFinish.
		/// </summary>
		public int SetupSharedThrowAnimation(BaseballAnimationThrowSetup.ThrowAnimationParameter throwAnimationParameter, Vector3 targetDirection)
		{
			var nameHash = ConstAnimatorStateName.FieldingSharedThrowFirst;
			animator.CrossFade (nameHash, throwAnimationParameter.normalizeTime);

			var angle = Vector3Utility.GetSignedAngle(Context.behavior.transform.forward, targetDirection);
			var adjustmentAngle = angle - throwAnimationParameter.angle;
			Quaternion adjustmentRotation = Quaternion.AngleAxis(adjustmentAngle, Vector3.up);
			Context.behavior.transform.rotation *= adjustmentRotation;
			return nameHash;
		}

		/// <summary>
		/// Only direction.x is tested. For a right-handed thrower, positive x gives the left-side
		/// miss, and a left-handed thrower gets the mirror of that.
		/// </summary>
		public int GetTryCatchAnimationHashGrounder(Vector3 direction)
		{
			if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) {
				if (direction.x > 0.0f) {
					return ConstAnimatorStateName.FieldingDashCatchMissL;
				} else {
					return ConstAnimatorStateName.FieldingDashCatchMissR;
				}
			} else {
				if (direction.x > 0.0f) {
					return ConstAnimatorStateName.FieldingDashCatchMissR;
				} else {
					return ConstAnimatorStateName.FieldingDashCatchMissL;
				}
			}
		}

		/// <summary>
		/// The mapping is the reverse of the grounder case: for a right-handed thrower, positive x
		/// gives the right-side liner miss.
		/// </summary>
		public int GetTryCatchAnimationHashLiner(Vector3 direction)
		{
			if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) {
				if (direction.x > 0.0f) {
					return ConstAnimatorStateName.FieldingDashCatchMissLinerR;
				} else {
					return ConstAnimatorStateName.FieldingDashCatchMissLinerL;
				}
			} else {
				if (direction.x > 0.0f) {
					return ConstAnimatorStateName.FieldingDashCatchMissLinerL;
				} else {
					return ConstAnimatorStateName.FieldingDashCatchMissLinerR;
				}
			}
		}

		/// <summary>
		/// Reacts only to ThrowingBegin messages of the throwing-begin type. It returns early for
		/// foul-zone balls, home runs, missing property or behavior, throw errors, error throws
		/// found in the at-bat, and force plays at the runner's target. A catch error, or a runner
		/// whose base is not being thrown to, gets back the base run rate for their current base.
		/// Otherwise the message timing picks which time is used before CalculateRunSpeed sets the
		/// animation speed.
		/// </summary>
		protected void SetRunnerBaseInPosition (BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.ThrowingBegin) {
				var msg = message as BaseballThrowingBeginEventMessage;
				if (msg == null) {
					return;
				}

				var atbatData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;

				// ランナーのアニメ、速度制御
				if (atbatData.BattedResultInfo.IsFoulZone || atbatData.isHomerun()) {
					return;
				}

				var prop = Context.property;
				if (prop == null) { return; }

				if (prop.runnerActionInfo == null) { return; }

				var behavior = Context.behavior;
				if (behavior == null) { return; }

				// キャッチエラーだった場合は 塁に到着させる
				if (atbatData.BattedResultInfo.m_battedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.ErrorCatch) {
					Context.property.runningSpeed = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos [(int)Context.property.runnerActionInfo.m_currentBaseId].runSpeedRate;
					SetAnimationSpeed (Context.property.runningSpeed);
					return;
				}

				// エラー判定だった場合はなにもしない
				if (atbatData.BattedResultInfo.m_battedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.ErrorThrow) {
					return;
				}

				// ランナーが進塁の対象ではない場合
				if (BaseballSceneQuery.CheckThrowBallToBase (atbatData, BaseIdExtension.ToTargetBaseId (prop.runnerActionInfo.TargetBaseId)) == false) {
					Context.property.runningSpeed = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos [(int)Context.property.runnerActionInfo.m_currentBaseId].runSpeedRate;
					// Keeps the existing animator speed when the table rate is zero or effectively
					// zero.
					if (Context.property.runningSpeed > Mathf.Epsilon) {
						SetAnimationSpeed (Context.property.runningSpeed);
					}
					return;
				}

				// Out判定でタッチしない場合は なにもしない
				if (BaseballSceneQuery.GetErrorThrow (atbatData) != null) {
					return;
				}

				// フォースプレーが行われているかどうか
				if (BaseballSceneQuery.isBaseTouch(atbatData, BaseIdExtension.ToTargetBaseId(prop.runnerActionInfo.TargetBaseId))) {
					return;
				}

				// 送球位置にあわせてランナーアニメスピード制御
				var runnerFieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData;

				var timingdata = msg.playtimeData;
				float limitTime = timingdata.TotalPlayingSeconds;

				switch (msg.timing) {
					case BaseballThrowingBeginEventMessage.Timing.Batting:
					// ランナーが三塁の場合はreturntobaseがない為実行しない
					if (prop.runnerActionInfo.ActionType != ConstBaseballCommon.RunnerActionType.TagUp) {
						// タッチや送球の情報でランナーの塁到達時間を制御
						if (msg.throwingInfo.m_targetBaseId == BaseIdExtension.ToTargetBaseId (prop.runnerActionInfo.TargetBaseId)) {
							// The throw is headed for this runner's base, so the throw's own
							// seconds apply instead of the whole play's length.
							limitTime = msg.seconds;
						} else {		// ランナーが二塁だが無視して三塁に行く場合はそのまま突っ込む
							limitTime = msg.playtimeData.TotalPlayingSeconds;
						}
						CalculateRunSpeed (atbatData, limitTime, behavior.transform.position, prop, runnerFieldingData);
					}
					break;
				// Only tag-up and steal runners react at throwing time; every other action type is
				// left unchanged.
				case BaseballThrowingBeginEventMessage.Timing.Throwing:
					float seconds = 0.0f;
					switch (prop.runnerActionInfo.ActionType) {
						case ConstBaseballCommon.RunnerActionType.TagUp:
						seconds = msg.seconds;
						CalculateRunSpeed (atbatData, seconds, behavior.transform.position, prop, runnerFieldingData);
						break;
					case ConstBaseballCommon.RunnerActionType.Steal:
						seconds = msg.seconds;
						CalculateRunSpeed (atbatData, seconds, behavior.transform.position, prop, runnerFieldingData);
						break;
					default:
						break;
					}
					break;
				default:
					break;
				}

			}
		}

		/// <summary>
		/// Resets runningSpeed to the run rate for the runner's current base. A runner heading home
		/// (BaseId.Num) who is not the last to score gets 1.2 times that rate, so 1.0 becomes 1.2.
		/// The result is applied as the animator's playback speed.
		/// </summary>
		private void CalculateRunSpeed (BaseballSceneAtBatData atbatData, float limitTime, Vector3 runnerPosition, BaseballActionProperty property, BaseballFieldingParameter.RunnerFieldingData fieldingData)
		{
			// ダッシュ速度を取得
			float dashSpeed = BaseballPlaybackEngine.Instance.persistentData.RunnerDashSpeed;

			// 現在のアニメーションクリップの再生時間を取得
			float fixedSeconds = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos [(int)Context.property.runnerActionInfo.m_currentBaseId].GetTotalSeconds ();

			// ランナーはアニメーションの再生速度を使っているので・・・
			property.runningSpeed = BaseballPlaybackEngine.Instance.persistentData.runnerInformation.animationInfos [(int)Context.property.runnerActionInfo.m_currentBaseId].runSpeedRate;
			if (property.runnerActionInfo.TargetBaseId == ConstBaseballCommon.BaseId.Num) {      //ホームの場合　速度上げる 20150730
				if (!BaseballSceneQuery.IsLastHomeinRunner (atbatData, property.runnerActionInfo.CurrentBaseId)) {
					property.runningSpeed = property.runningSpeed * 1.2f;
				}
			}

			SetAnimationSpeed (property.runningSpeed);
		}

		/// <summary>
		/// Looks only at BattedDetailedResult messages, and a double play always returns false. For
		/// an out at the target base, it returns true while the runner is still farther than
		/// endupDistance from the base. Squared distances are compared, so an endupDistance of 3 is
		/// tested against 9. The base is taken from the message's target, not from the parameter.
		/// With an Invalid target and an out, only the batter role returns true.
		/// </summary>
		protected bool IsEndMoveup (BaseballEventMessage message, ConstBaseballCommon.TargetBaseId targetBaseId)
		{
			if (message.message == BaseballEventMessage.MessageType.BattedDetailedResult) {
				if(BaseballSceneQuery.IsDoublePlay( CurrentAtBatData ) ) {
					return false;
				}

				var msg = message as BaseballBattedResultEventMessage;
				if(msg != null) {
					if(BaseballSceneQuery.IsTargetBaseOut( CurrentAtBatData, targetBaseId ) ) {
						if (msg.atbatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Out) {
							// ランナーがベースまで結構近くまで戻っている場合は打者を止めてあげる
							float endupDistance = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData.endupDistance;
							Vector3 basePos = GetCurrentBasePosition (TargetBaseIdExtension.ToBaseId (msg.targetBaseId));

							var dist = Vector3Utility.FlattenSqrMagnitude (basePos, Context.transform.position);
							if ( dist > (endupDistance * endupDistance)) {    // ３進甘いのは戻り切って停止したとされているため
								return true;
							}
						}
					}else if(targetBaseId == ConstBaseballCommon.TargetBaseId.Invalid ){
						// アウトになった打者を帰す

						if(msg.atbatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Out){
							if(this.Context.behavior.role == ConstBaseballScene.Role.Batter ){
								return true;
							}
						}
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Ignores height and includes the boundary. An offset of (3, 5, 4) has a length of 5, so
		/// it passes for a range of 5.
		/// </summary>
		protected bool CheckRangeInTargetPosition (Vector3 targetPosition, float range = 1.0f)
		{
			Vector3 vec = targetPosition - Context.transform.position;
			vec.y = 0.0f;
			if (vec.magnitude <= range) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only a runner whose target is home (BaseId.Num) can be home in. The check is then a 1
		/// unit horizontal radius.
		/// </summary>
		protected bool CheckHomein (Vector3 targetPosition)
		{
			if (Context.property.runnerActionInfo.m_targetBaseId != ConstBaseballCommon.BaseId.Num) {
				return false;
			}

			return CheckRangeInTargetPosition (targetPosition, 1.0f);
		}


		/// <summary>
		/// Home and any other id have no steal spot and return Vector3.zero.
		/// </summary>
		protected Vector3 GetStealPosition (ConstBaseballCommon.BaseId baseId)
		{
			switch (baseId) {
			case ConstBaseballCommon.BaseId.First:
				return GetPosition (ConstBaseballScene.Area.Steal1st);
			case ConstBaseballCommon.BaseId.Second:
				return GetPosition (ConstBaseballScene.Area.Steal2nd);
			case ConstBaseballCommon.BaseId.Third:
				return GetPosition (ConstBaseballScene.Area.Steal3rd);
			default:
				return Vector3.zero;
			}
		}

		/// <summary>
		/// Each base maps to the rounding spot toward the next base, so Home gives the spot for
		/// first. Third and other ids return Vector3.zero.
		/// </summary>
		protected Vector3 GetAroundBasePosition (ConstBaseballCommon.BaseId baseId)
		{
			switch (baseId) {
			case ConstBaseballCommon.BaseId.Home:
				return GetPosition (ConstBaseballScene.Area.AraundBaseFirst);
			case ConstBaseballCommon.BaseId.First:
				return GetPosition (ConstBaseballScene.Area.AraundBaseSecond);
			case ConstBaseballCommon.BaseId.Second:
				return GetPosition (ConstBaseballScene.Area.AraundBaseThird);
			default:
				return Vector3.zero;
			}
		}

		/// <summary>
		/// Same mapping as GetAroundBasePosition, but to the stop spots. Third and other ids return
		/// Vector3.zero.
		/// </summary>
		protected Vector3 GetAroundStopBasePosition (ConstBaseballCommon.BaseId baseId)
		{
			switch (baseId) {
			case ConstBaseballCommon.BaseId.Home:
				return GetPosition (ConstBaseballScene.Area.AraundStopBaseFirst);
			case ConstBaseballCommon.BaseId.First:
				return GetPosition (ConstBaseballScene.Area.AraundStopBaseSecond);
			case ConstBaseballCommon.BaseId.Second:
				return GetPosition (ConstBaseballScene.Area.AraundStopBaseThird);
			default:
				return Vector3.zero;
			}
		}

		/// <summary>
		/// Home, and any id other than the three bases, resolve to the batter's current position.
		/// </summary>
		protected Vector3 GetRunnerPosition (ConstBaseballCommon.BaseId baseId)
		{
			switch (baseId) {
			case ConstBaseballCommon.BaseId.First:
				return BaseballObjectRepository.Instance.Get (ConstBaseballScene.Role.Runner1st).transform.position;
			case ConstBaseballCommon.BaseId.Second:
				return BaseballObjectRepository.Instance.Get (ConstBaseballScene.Role.Runner2nd).transform.position;
			case ConstBaseballCommon.BaseId.Third:
				return BaseballObjectRepository.Instance.Get (ConstBaseballScene.Role.Runner3rd).transform.position;
			default:
				return BaseballObjectRepository.Instance.Get (ConstBaseballScene.Role.Batter).transform.position;
			}
		}


		/// <summary>
		/// Scans every runner entry, so when several runners target the same base, the last one in
		/// the list wins. The time is flat distance divided by dash speed: 27 units at 9 units per
		/// second gives 3 seconds. It returns 0 when no runner targets the base.
		/// </summary>
		protected float GetBaseInSecond(BaseballSceneAtBatData atbatData, ConstBaseballCommon.BaseId targetBase)
		{
			float inTime = 0.0f;
			BaseballFieldingParameter.RunnerFieldingData runnerFieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.runnerFieldingData;
			BaseballSceneRunnerActionInfoRawData data = null;
			foreach (BaseballSceneRunnerActionInfoRawData runnerData in atbatData.runnerActionInfoList) {
				if (runnerData.TargetBaseId == targetBase) {
					data = runnerData;
				}
			}

			if (data != null) {
				Vector3 p0 = GetRunnerPosition (data.CurrentBaseId);
				Vector3 p1 = GetPosition (BaseIdExtension.ToArea (targetBase));

				float distance = Vector3Utility.FlattenMagnitude (p0, p1);
				inTime = distance / BaseballPlaybackEngine.Instance.persistentData.RunnerDashSpeed;
			}
			return inTime;
		}


		/// <summary>
		/// On ForcedRunBegin only the third-base runner switches to ForcedRun. The batter and every
		/// other role ignore it.
		/// </summary>
		protected void WaitForceRunEvent (BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.ForcedRunBegin) {
				switch (Context.behavior.role) {
				case ConstBaseballScene.Role.Runner3rd:
					ChangeState (ForcedRun);
					break;
				case ConstBaseballScene.Role.Batter:
					break;
				}
			}
		}

		/// <summary>
		/// Changes the playback speed of the whole animator, on every layer, until it is set again.
		/// </summary>
		protected void SetAnimationSpeed (float speed)
		{
			animator.speed = speed;
		}

		/// <summary>
		/// Sets the speed back to 1.0, normal playback, after run-speed scaling.
		/// </summary>
		protected void ResetAnimationSpeed ()
		{
			SetAnimationSpeed (1.0f);
		}


		/// <summary>
		/// Rotates a clip-space offset into world space so that its z axis points along forward.
		/// For example, (0, 0, 1) with forward (1, 0, 0) gives (1, 0, 0). Only rotation is applied,
		/// with no translation or scale.
		/// </summary>
		protected Vector3 CalculationAnimationOffset (Vector3 eventOffset, Vector3 forward)
		{
			Quaternion rotation = Quaternion.LookRotation (forward, Vector3.up);
			return Matrix4x4.TRS (Vector3.zero, rotation, Vector3.one).MultiplyVector (eventOffset);
		}

		/// <summary>
		/// Finds the first throw caught by this player's position. It stops silently if there is
		/// none or the target base is invalid. On a failed catch, the umpire call uses the result
		/// of the first runner headed to that base, and nothing is sent if no such runner exists.
		/// Any other catching result calls Safe.
		/// </summary>
		protected void SendCallUmpireResult ()
		{
			ConstBaseballCommon.PosId posId = RoleExtension.ToPosId (Context.behavior.role);
			BaseballSceneFielderThrowingInfoRawData data = CurrentAtBatData.fielderThrowingInfoList.FirstOrDefault (obj => obj.m_catchPlayerPosId == posId);
			if (data == null) {
				return;
			}

			ConstBaseballCommon.BaseId targetBaseId = TargetBaseIdExtension.ToBaseId (data.m_targetBaseId);
			if (targetBaseId == ConstBaseballCommon.BaseId.Invalid) {
				return;
			}

			if (data.m_catchingResult == ConstBaseballCommon.CatchingResult.Failure) {
				BaseballSceneRunnerActionInfoRawData info = CurrentAtBatData.runnerActionInfoList.FirstOrDefault (obj => obj.m_targetBaseId == targetBaseId);
				if (info == null) {
					return;
				}
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballNotifyCallUmpireEventMessage (targetBaseId, info.m_resultType));
			} else {
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballNotifyCallUmpireEventMessage (targetBaseId, ConstBaseballCommon.RunnerResultType.Safe));
			}
		}

		/// <summary>
		/// Home, and any id other than the three bases, send the batter's run-begin message. Every
		/// message goes only to the FieldPlayer layer.
		/// </summary>
		protected void SendRunBegin (ConstBaseballCommon.BaseId baseId)
		{
			switch (baseId) {
			case ConstBaseballCommon.BaseId.First:
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.RunBeginFirst, CurrentAtBatData));
				break;
			case ConstBaseballCommon.BaseId.Second:
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.RunBeginSecond, CurrentAtBatData));
				break;
			case ConstBaseballCommon.BaseId.Third:
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.RunBeginThird, CurrentAtBatData));
				break;
			default:
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.RunBeginBattar, CurrentAtBatData));
				break;
			}
		}

		/// <summary>
		/// Mirrors SendRunBegin with the finish messages. Any id other than the three bases counts
		/// as the batter.
		/// </summary>
		protected void SendRunFinish (ConstBaseballCommon.BaseId baseId)
		{
			switch (baseId) {
			case ConstBaseballCommon.BaseId.First:
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.RunFinishFirst, CurrentAtBatData));
				break;
			case ConstBaseballCommon.BaseId.Second:
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.RunFinishSecond, CurrentAtBatData));
				break;
			case ConstBaseballCommon.BaseId.Third:
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.RunFinishThird, CurrentAtBatData));
				break;
			default:
				BaseballMessageManager.Instance.SendEventMessage (BaseballMessageManager.Layer.FieldPlayer, new BaseballEventMessage (BaseballEventMessage.MessageType.RunFinishBattar, CurrentAtBatData));
				break;
			}
		}

		/// <summary>
		/// The left and right back-dash clips swap for a left-handed thrower. Dash and every other
		/// move type use the dash loop.
		/// </summary>
		protected int GetMoveAnimationNameHash ()
		{
			switch (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveType) {
			case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.LeftBackDash:
				if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) {
					return ConstAnimatorStateName.FieldingBackDashL;
				} else {
					return ConstAnimatorStateName.FieldingBackDashR;
				}
			case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.RightBackDash:
				if (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) {
					return ConstAnimatorStateName.FieldingBackDashR;
				} else {
					return ConstAnimatorStateName.FieldingBackDashL;
				}
			case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Dash:
				return ConstAnimatorStateName.FieldingDashLoop;        //ダッシュの待機アニメーション追加
			default:
				return ConstAnimatorStateName.FieldingDashLoop;//ダッシュ待機
			}
		}
		/// <summary>
		/// Does nothing by default. States that need messages override it.
		/// </summary>
		public virtual void ReceiveEventMessage (BaseballEventMessage message)
		{ }

	}
}
