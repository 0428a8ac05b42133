/*
 * Plays a fielder's catch animation during live play, pulls the glove hand toward the ball's
 * position, grabs the ball once on an animation event, and picks the next fielding state when the
 * clip ends. OnEnter chooses the clip and the ball position according to whether the at-bat is an
 * over-throw error. OnUpdate branches on walk-off, that error, a pending base-covering signal and
 * whether a throw is needed. OnLeave stops target matching and, in the error case, calls the
 * umpire and advances the scene.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// プレイ中のキャッチ
	/// </summary>
	public class BaseballActionCatch : BaseballActionState
	{
		private int nameHash;
		private AvatarTarget avatarTarget;
		private Vector3 ballPos;
		private float grabNormalizeTime;
		bool bGrabBall = false;

		public BaseballActionCatch ()
		{

		}
		
		public override void OnEnter ()
		{
			bGrabBall = false;
			if (CurrentAtBatData.IsErrorThrowOver) {
				nameHash = ConstAnimatorStateName.FieldingSharedCatch;
			} else {
				nameHash = ConstAnimatorStateName.FieldingCatch;
			}
			animator.CrossFade(nameHash, 0.05f);
			
			// The glove hand is the one opposite the throwing hand, so a right-handed thrower
			// matches the left hand.
			avatarTarget = (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) ? 
				AvatarTarget.LeftHand : AvatarTarget.RightHand;
			// With the default of 1.0, matching runs to the end of the clip when this state has no
			// GrabBall event info.
			grabNormalizeTime = 1.0f;

			BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(nameHash);
			if (eventInfo != null) {
				if (eventInfo.messageType == BaseballEventMessage.MessageType.GrabBall) {
					// For example, an event at 0.3 s in a 0.6 s clip gives 0.5, so the hand
					// reaches the ball halfway through the clip.
					grabNormalizeTime = eventInfo.time / eventInfo.length;
				}
			}

			if (CurrentAtBatData.IsErrorThrowOver) {
				ballPos = BaseballPlaybackEngine.Instance.persistentData.OverErrorPosition;
			} else {
				ballPos = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
			}

			SetMatchTarget(nameHash, delegate() {
				// Only horizontal position is weighted (plane mask, rotation weight 0), over the
				// span from 0.1 to the grab time.
				animator.MatchTarget(ballPos, 
				                     Quaternion.identity, 
				                     avatarTarget, 
									 new MatchTargetWeightMask(Vector3Utility.plane, 0f), 
									 0.1f, 
				                     grabNormalizeTime);
			});
		}
		
		public override void OnUpdate (float deltaTime)
		{
			if (!IsAnimating(nameHash, 1.0f)) {
				BaseballSceneAtBatData atBatData = CurrentAtBatData;

				//サヨナラ処理
				if (atBatData.IsWalkOff) {
					//次アクションへ
					SignalNextSceneEvent();
					ChangeState(BaseballActionState.BeLazy);
				}
				else if (atBatData.IsErrorThrowOver) {
					ChangeState(BaseballActionState.StandNoThrow);
				}
				//座標補正が必要な野手[WaitThrowing]
				else if (ParameterBank.Peek<object>(ParameterBank.Key.BaseCovering, null) != null) {
					Context.property.ThrowingTargetPositionPassball = Context.property.ActionList.CoverPosition;
					ChangeState(BaseballActionState.WaitThrowing);
				}
				else if (Context.property.ActionList.NeedsThrow) {
					ChangeState(BaseballActionState.Throw);
				} else {
					ChangeState(BaseballActionState.StandNoThrow);
				}
			}
		}
		
		public override void OnLeave ()
		{
			InterruptMatchTarget(false);

			if (CurrentAtBatData.IsErrorThrowOver) {
				SendCallUmpireResult();
				SignalNextSceneEvent();
			}
		}
		
		public override void ReceiveEventMessage (BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.GrabBall ||
			    message.message == BaseballEventMessage.MessageType.CatchThrowingBall) {
				// The flag makes GrabBall run only once when both GrabBall and CatchThrowingBall
				// arrive; OnEnter resets it.
				if (bGrabBall == false) {
					GrabBall(message.message == BaseballEventMessage.MessageType.CatchThrowingBall);
					bGrabBall = true;
				}
			}
		}
	}
}
