/*
 * Drives one on-field baseball figure. At Start it gathers sibling components, creates its
 * property object and fills a state machine with one new state object per BaseballActionState key.
 * It then enters Idle and registers with the message manager on the FieldPlayer layer. Each frame
 * Update ticks the machine. Incoming event messages either force StandBy, Reposition or
 * ChangeInning directly or are passed to the current state. Animation events named
 * OnFieldingSignal turn clip data into new messages sent through the same manager.
 */
using UnityEngine;

using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 野球の俳優行動クラス.
	/// </summary>
	public class BaseballActionMonoBehavior : MonoBehaviour, IBaseballMessageBehavior
	{
		/// <summary>
		/// デバッグ用の再生タイマー.
		/// </summary>
		public float m_fPlayTime;

		/// <summary>
		/// 俳優動作.
		/// </summary>
		public BaseballBehavior behavior { get; private set; }

		/// <summary>
		/// プロパティ.
		/// </summary>
		public BaseballActionProperty property { get; private set; }

		/// <summary>
		/// 装備類の保持クラス.
		/// </summary>
		public BaseballPlayerEquipment equipment { get; private set; }

		/// <summary>
		/// ステートマシーン.
		/// </summary>
		public BaseballActionStateMachine stateMachine { get; private set; }

		/// <summary>
		/// 初期設定.
		/// </summary>
		private void Start()
		{
			// 内部クラスの初期化.
			this.behavior = this.GetComponent<BaseballBehavior>();
			// The property object gets this component as its context; its MoveDestination2D reads
			// this transform's height.
			this.property = new BaseballActionProperty(this);
			// GetComponent yields null when the GameObject lacks the component, so behavior and
			// equipment may be null.
			this.equipment = this.GetComponent<BaseballPlayerEquipment>();

			// ステートマシーンの初期化.
			this.stateMachine = new BaseballActionStateMachine();
			this.stateMachine.SetContext(this);
			// Each Add maps an enum key to a new state instance, so every figure owns its own set
			// of state objects.
			this.stateMachine.Add(BaseballActionState.StandBy, new BaseballActionStandBy());
			this.stateMachine.Add(BaseballActionState.Reposition, new BaseballActionReposition());
			this.stateMachine.Add(BaseballActionState.Idle, new BaseballActionIdle());
			
			// 移動
			this.stateMachine.Add(BaseballActionState.Walk, new BaseballActionWalk());
			this.stateMachine.Add(BaseballActionState.Stop, new BaseballActionStop());
			this.stateMachine.Add(BaseballActionState.Turn, new BaseballActionTurn());

			// キャッチ
			this.stateMachine.Add(BaseballActionState.Catch, new BaseballActionCatch());

			// 送球
			this.stateMachine.Add(BaseballActionState.Throw, new BaseballActionThrow());
			this.stateMachine.Add(BaseballActionState.BeLazy, new BaseballActionBeLazy());

			// Fielding, covering and catching keys, from moving to the ball through catches on
			// bases and steals.
			this.stateMachine.Add(BaseballActionState.MoveToBall, new BaseballActionMoveToBall());
			this.stateMachine.Add(BaseballActionState.Stand, new BaseballActionStand());
			this.stateMachine.Add(BaseballActionState.MoveToCatchFly, new BaseballActionMoveToCatchFly());
			this.stateMachine.Add(BaseballActionState.WaitToCatchFly, new BaseballActionWaitToCatchFly());
			this.stateMachine.Add(BaseballActionState.CatchFly, new BaseballActionCatchFly());
			this.stateMachine.Add(BaseballActionState.CatchFlyError, new BaseballActionCatchFlyError());
			this.stateMachine.Add(BaseballActionState.MoveToBase, new BaseballActionMoveToBase());
			this.stateMachine.Add(BaseballActionState.WaitOnBase, new BaseballActionWaitOnBase());
			this.stateMachine.Add(BaseballActionState.CatchOnBase, new BaseballActionCatchOnBase());
			this.stateMachine.Add(BaseballActionState.WaitOnSteal, new BaseballActionWaitOnSteal());
			this.stateMachine.Add(BaseballActionState.CatchOnSteal, new BaseballActionCatchOnSteal());
			this.stateMachine.Add(BaseballActionState.ChangeInning, new BaseballActionChangeInning());
			this.stateMachine.Add(BaseballActionState.StandNoThrow, new BaseballActionStandNoThrow());
			this.stateMachine.Add(BaseballActionState.WaitThrowing, new BaseballActionWaitThrowing());
			this.stateMachine.Add(BaseballActionState.JogToPoint, new BaseballActionJogToPoint());
			this.stateMachine.Add(BaseballActionState.CatchErrorOnBase, new BaseballActionCatchErrorOnBase());
			this.stateMachine.Add(BaseballActionState.MoveToErrorBall, new BaseballActionMoveToErrorBall());
			this.stateMachine.Add(BaseballActionState.CatchErrorBall, new BaseballActionCatchErrorBall());
			this.stateMachine.Add(BaseballActionState.FieldingMove, new BaseballActionFieldingMove());

			this.stateMachine.Add(BaseballActionState.FieldingFlyIn, new BaseballActionFieldingFlyIn());
			this.stateMachine.Add(BaseballActionState.FieldingFlyMoveIn, new BaseballActionFieldingFlyMoveIn());
			this.stateMachine.Add(BaseballActionState.FieldingFlyRelayIn, new BaseballActionFieldingFlyRelayIn());

			this.stateMachine.Add(BaseballActionState.FieldingOut, new BaseballActionFieldingOut());
			// The FieldingMoveOut key is served by the long-ball class. Key and class names also
			// differ for FieldingWatch, RunnerLead, PitcherLookBack and CatchOnRelay, so check the
			// Add call rather than the key name when looking for a state's class.
			this.stateMachine.Add(BaseballActionState.FieldingMoveOut, new BaseballActionFieldingLongBall());

			this.stateMachine.Add(BaseballActionState.OutFielderFielding, new BaseballActionOutFielderFielding());
			this.stateMachine.Add(BaseballActionState.OutFielderCatching, new BaseballActionOutFielderCatching());

			this.stateMachine.Add(BaseballActionState.FieldingHomeRun, new BaseballActionFieldingHomeRun());
			this.stateMachine.Add(BaseballActionState.FieldingHomeRunWait, new BaseballActionFieldingHomeRunWait());
			this.stateMachine.Add(BaseballActionState.FieldingStep, new BaseballActionFieldingStep());
			this.stateMachine.Add(BaseballActionState.FieldingWatch, new BaseballActionWatchFielder());
			
			this.stateMachine.Add(BaseballActionState.TouchPlay, new BaseballActionTouchPlay());
			this.stateMachine.Add(BaseballActionState.BaseTouch, new BaseballActionBaseTouch());
			this.stateMachine.Add(BaseballActionState.Backup, new BaseballActionBackup());

			this.stateMachine.Add(BaseballActionState.FieldingAction, new BaseballActionFieldingAction());
			this.stateMachine.Add(BaseballActionState.FieldingActionTryCatch, new BaseballActionFieldingActionTryCatch());
			this.stateMachine.Add(BaseballActionState.FieldingActionCover, new BaseballActionFieldingActionCover());
			this.stateMachine.Add(BaseballActionState.FieldingActionFly, new BaseballActionFieldingActionFly());

			// Runner keys: the lead, then running on from it or returning to the base.
			this.stateMachine.Add(BaseballActionState.RunnerLead, new BaseballActionLead());
			this.stateMachine.Add(BaseballActionState.LeadToRun, new BaseballActionLeadToRun());
			this.stateMachine.Add(BaseballActionState.LeadToReturn, new BaseballActionLeadToReturn());
			this.stateMachine.Add(BaseballActionState.LeadToReturnDash, new BaseballActionLeadToReturnDash());

			this.stateMachine.Add(BaseballActionState.Run1B, new BaseballActionRun1B());
			this.stateMachine.Add(BaseballActionState.Run1BWait, new BaseballActionRun1BWait());

			this.stateMachine.Add(BaseballActionState.EndMoveup, new BaseballActionEndMoveup());

			// Base-running, sliding and tag-up keys.
			this.stateMachine.Add(BaseballActionState.RunToBase, new BaseballActionRunToBase());
			this.stateMachine.Add(BaseballActionState.RunTurning, new BaseballActionRunTurning());
			this.stateMachine.Add(BaseballActionState.RunToError, new BaseballActionRunToError());

			this.stateMachine.Add(BaseballActionState.StopOnBase, new BaseballActionStopOnBase());
			this.stateMachine.Add(BaseballActionState.Sliding, new BaseballActionSliding());
			this.stateMachine.Add(BaseballActionState.HeadSliding, new BaseballActionHeadSliding());
			this.stateMachine.Add(BaseballActionState.SlidingDP, new BaseballActionSlidingDP());
			this.stateMachine.Add(BaseballActionState.WaitTagup, new BaseballActionWaitTagup());

			this.stateMachine.Add(BaseballActionState.WalkToPoint, new BaseballActionWalkToPoint());

			this.stateMachine.Add(BaseballActionState.ReturnToBase, new BaseballActionReturnToBase());
			this.stateMachine.Add(BaseballActionState.ForcedRun, new BaseballActionForcedRun());
			this.stateMachine.Add(BaseballActionState.RunToSteal, new BaseballActionRunToSteal());
			this.stateMachine.Add(BaseballActionState.Homein, new BaseballActionHomein());
			this.stateMachine.Add(BaseballActionState.HomerunStay, new BaseballActionHomerunStay());
			this.stateMachine.Add(BaseballActionState.RunToWait, new BaseballActionRunToWait());
			this.stateMachine.Add(BaseballActionState.RunWaitStop, new BaseballActionRunWaitStop());

			// Pitcher and catcher keys for pickoffs, steals, passed balls and squeeze touch plays.
			this.stateMachine.Add(BaseballActionState.PitcherLookBack, new BaseballActionLookBack());
			this.stateMachine.Add(BaseballActionState.ThrowSteal, new BaseballActionThrowSteal());
			this.stateMachine.Add(BaseballActionState.PassballBegin, new BaseballActionPassballBegin());
			this.stateMachine.Add(BaseballActionState.MoveToPassball, new BaseballActionMoveToPassball());
			this.stateMachine.Add(BaseballActionState.CatchPassball, new BaseballActionCatchPassball());
			this.stateMachine.Add(BaseballActionState.TouchPlaySqueeze, new BaseballActionTouchPlaySqueeze());

			// Home-run finish keys.
			this.stateMachine.Add(BaseballActionState.Homerun3rd, new BaseballActionHomerun3rd());
			this.stateMachine.Add(BaseballActionState.HomerunHomein, new BaseballActionHomerunHomein());
			this.stateMachine.Add(BaseballActionState.HomerunSayonara, new BaseballActionHomerunSayonara());

			// Double-play keys.
			this.stateMachine.Add(BaseballActionState.FieldingDP, new BaseballActionFieldingDP());
			this.stateMachine.Add(BaseballActionState.FieldingDPS, new BaseballActionFieldingDPS());
			this.stateMachine.Add(BaseballActionState.FieldingDPR, new BaseballActionFieldingDPR());

			// Error-play keys.
			this.stateMachine.Add(BaseballActionState.FieldingErrorIn, new BaseballActionFieldingErrorIn());
			this.stateMachine.Add(BaseballActionState.FieldingErrorMoveIn, new BaseballActionFieldingErrorMoveIn());
			this.stateMachine.Add(BaseballActionState.FieldingErrorThrow, new BaseballActionFieldingErrorThrow());
			this.stateMachine.Add(BaseballActionState.FieldingErrorBackup, new BaseballActionFieldingErrorBackup());

			// Catch sequence keys.
			this.stateMachine.Add(BaseballActionState.FieldingCatchStart, new BaseballActionFieldingCatchStart());
			this.stateMachine.Add(BaseballActionState.FieldingCatchMove, new BaseballActionFieldingCatchMove());
			this.stateMachine.Add(BaseballActionState.FieldingCatchMoveStop, new BaseballActionFieldingCatchMoveStop());
			this.stateMachine.Add(BaseballActionState.FieldingCatchWait, new BaseballActionFieldingCatchWait());
			this.stateMachine.Add(BaseballActionState.FieldingCatch, new BaseballActionFieldingCatch());
			this.stateMachine.Add(BaseballActionState.FieldingErrorCatch, new BaseballActionFieldingErrorCatch());
			this.stateMachine.Add(BaseballActionState.FieldingCatchEnd, new BaseballActionFieldingCatchEnd());

			// Begin/Move pairs for the different catch variants; each variant is a separate key
			// with its own Add.
			this.stateMachine.Add(BaseballActionState.FieldingCatchBegin, new BaseballActionFieldingCatchBegin());
			this.stateMachine.Add(BaseballActionState.FieldingFlyCatchBegin, new BaseballActionFieldingFlyCatchBegin());
			this.stateMachine.Add(BaseballActionState.FieldingCatchMoveOld, new BaseballActionFieldingCatchMoveOld());

			this.stateMachine.Add(BaseballActionState.FieldingFixedCatchBegin, new BaseballActionFieldingFixedCatchBegin());
			this.stateMachine.Add(BaseballActionState.FieldingFixedCatchMove, new BaseballActionFieldingFixedCatchMove());

			this.stateMachine.Add(BaseballActionState.FieldingFlyErrCatchBegin, new BaseballActionFieldingFlyErrCatchBegin());
			this.stateMachine.Add(BaseballActionState.FieldingFlyErrCatchMove, new BaseballActionFieldingFlyErrCatchMove());

			this.stateMachine.Add(BaseballActionState.FieldingFlyFixedCatchBegin, new BaseballActionFieldingFlyFixedCatchBegin());
			this.stateMachine.Add(BaseballActionState.FieldingFlyFixedCatchMove, new BaseballActionFieldingFlyFixedCatchMove());

			this.stateMachine.Add(BaseballActionState.FieldingHitBegin, new BaseballActionFieldingHitBegin());
			this.stateMachine.Add(BaseballActionState.FieldingHitMove, new BaseballActionFieldingHitMove());

			this.stateMachine.Add(BaseballActionState.FieldingFineplayBegin, new BaseballActionFieldingFineplayBegin());
			this.stateMachine.Add(BaseballActionState.FieldingFineplayMove, new BaseballActionFieldingFineplayMove());

			this.stateMachine.Add(BaseballActionState.FieldingBuntFailed, new BaseballActionFieldingBuntFailed());

			// Relay keys, then watching, umpire and coach keys.
			this.stateMachine.Add(BaseballActionState.MoveToRelay, new BaseballActionMoveToRelay());
			this.stateMachine.Add(BaseballActionState.WaitOnRelay, new BaseballActionWaitOnRelay());
			this.stateMachine.Add(BaseballActionState.CatchOnRelay, new BaseballActionRelay());

			this.stateMachine.Add(BaseballActionState.WatchPlay, new BaseballActionWatchPlay());
			this.stateMachine.Add(BaseballActionState.CallUmpire, new BaseballActionCallUmpire());
			this.stateMachine.Add(BaseballActionState.WatchPlayCoach, new BaseballActionWatchPlayCoach());
			
			// Idle is set only after every Add, so Idle is the first state entered and every other
			// key is already registered when it runs.
			this.stateMachine.SetState(BaseballActionState.Idle);

			// メッセージマネージャへの登録.
			if(BaseballMessageManager.Instance != null) {
				BaseballMessageManager.Instance.Register(BaseballMessageManager.Layer.FieldPlayer, this);
			}
			else {
				Debug.LogError("not found BaseballMessageManager.");
			}
		}

		private void Update()
		{
			// Unity calls Start before the first Update of an enabled component, so the machine is
			// built by the time this runs.
			this.stateMachine.Update();
		}

		#region interface IBaseballMessageBehavior member

		/// <summary>
		/// アクティブかどうか.
		/// </summary>
		/// <value>The is active listener.</value>
		public bool activeListener {
			// Follows the component's enabled flag, so disabling this script marks the figure as
			// an inactive listener.
			get { return this.enabled; }
		}

		/// <summary>
		/// メッセージ受信.
		/// </summary>
		/// <param name="message">Message.</param>
		public void ReceiveEventMessage(BaseballEventMessage message)
		{
			// Messages that arrive before Start has built the machine are dropped.
			if (this.stateMachine == null) {
				return;
			}

			// Three message types override whatever the current state is doing by switching state
			// directly. All three targets are registered in Start. Every other type is left to the
			// current state to interpret.
			switch (message.message) {
				case BaseballEventMessage.MessageType.StandBy:
					this.stateMachine.SetState(BaseballActionState.StandBy);
					break;
				case BaseballEventMessage.MessageType.Reposition:
					this.stateMachine.SetState(BaseballActionState.Reposition);
					break;
				case BaseballEventMessage.MessageType.ChangeInningBegin:
					this.stateMachine.SetState(BaseballActionState.ChangeInning);
					break;
				default:
					// Forwarded to the current state through the machine.
					this.stateMachine.ReceiveEventMessage(message);
					break;
			}
		}

		#endregion

		//■■■ アニメーションイベント ■■■
		/// <summary>
		/// フィールディングシグナル.
		/// </summary>
		/// <param name="evt">Evt.</param>
		private void OnFieldingSignal(AnimationEvent evt) {
			// Unity calls this for animation events whose function name is OnFieldingSignal. The
			// int parameter is cast to a layer, and any int is accepted by the cast. The string
			// must spell a MessageType member exactly: "StandBy" becomes MessageType.StandBy.
			try {
				BaseballMessageManager.Layer layer = (BaseballMessageManager.Layer)evt.intParameter;
				// Enum.Parse is case-sensitive here and throws for an unknown or empty name; the
				// catch below logs the exception and no message is sent.
				BaseballEventMessage.MessageType message = (BaseballEventMessage.MessageType)System.Enum.Parse(typeof(BaseballEventMessage.MessageType), evt.stringParameter);

				if(BaseballMessageManager.Instance != null) {
					// The message carries a null payload, and this component's hash code is passed
					// as the third argument to identify the sender.
					BaseballMessageManager.Instance.SendEventMessage(layer, new BaseballEventMessage(message, null), this.GetHashCode());
				}
			}
			catch(System.Exception e) {
				// Any failure in parsing or sending is logged, so a bad event in an animation clip
				// produces an error log rather than an exception from the event call.
				Debug.LogError(e);
			}
		}
	}
}
