/*
 * Plays a clean fly-ball out and decides what the fielder does after the catch. The Begin state
 * places the player with the shared timing scheme: start the clip late if the ball is early, or
 * jog in if there is time. It writes the goal pose to fieldingSetting. The Move state snaps to
 * that pose and plays the clip. On the caught-ball message it sets flags that say whether this is
 * the last play and whether a relay follows. OnUpdate reads those flags, after a tag-up delay if
 * needed, to pick the next state: relay, throw, or an idle pose.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 守備.飛球アウト.開始.
	/// </summary>
	public class BaseballActionFieldingFlyFixedCatchBegin : BaseballActionState
	{
		float eventFireSeconds;

		public override void OnEnter() {
			float remainingSeconds;
			Vector3 targetPosition;
			if (BallBehavior.TryGetPredictivePoint(out targetPosition, out remainingSeconds)) {
				int stateNameHash = ConstAnimatorStateName.FieldingSharedFlyCatch;
				var position = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);
				var forward = Vector3Utility.FlattenDirection(targetPosition, position);
				var rotation = Quaternion.LookRotation(forward, Vector3.up);
				float normalizedTime = 0f;
				float duration = 0f;
				var offset = Vector3.zero;
				var info = GetEventInfo(stateNameHash);
				if (info != null) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
					offset = tr.MultiplyVector(info.GetPosition(Context.behavior));
					eventFireSeconds = EventFireSeconds(stateNameHash, BaseballEventMessage.MessageType.GrabBall);
					// Same timing as the other catch starts. A ball due before the grab starts the
					// clip late; otherwise the surplus seconds times the jog speed become a run-in
					// distance.
					if (remainingSeconds < eventFireSeconds) {
						var seconds = eventFireSeconds - remainingSeconds;
						normalizedTime = seconds / info.length;
						eventFireSeconds -= seconds;
					} else {
						var seconds = remainingSeconds - eventFireSeconds;
						duration = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.jogMovementInSecond * seconds;
					}
				}
				var goalPosition = targetPosition - offset;
				goalPosition.y = 0f;
				transform.position = goalPosition;
				transform.rotation = rotation;
				Context.property.fieldingSetting.startPosition = goalPosition;
				Context.property.fieldingSetting.startRotation = rotation;
				Context.property.fieldingSetting.stateNameHash = stateNameHash;
				Context.property.fieldingSetting.normalizedTime = normalizedTime;
				Context.property.fieldingSetting.duration = 0.2f;
				// A positive distance means the player starts behind the goal along the facing, in
				// the jog loop, so the Move state's cross-fade lasts 0.1 s. With no distance, it
				// is instant.
				if (duration > 0f) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
					transform.position = goalPosition + tr.MultiplyVector(-Vector3.forward * duration);
					transform.rotation = rotation;
					animator.CrossFade(ConstAnimatorStateName.FieldingJogLoop, 0f);
					Context.property.fieldingSetting.duration = 0.1f;
					SetLookAt(BallBehavior);
				} else {
					transform.position = goalPosition;
					transform.rotation = rotation;
					Context.property.fieldingSetting.duration = 0f;
				}
			}
		}

		public override void OnUpdate(float deltaTime) {
			if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds, Zentenix.Baseball.ConstBaseballScene.Role.Invalid)) {
				ChangeState(BaseballActionState.FieldingFlyFixedCatchMove);
			}
		}

		public override void OnLeave() {
			ResetLookAt(true);
		}
	}

	/// <summary>
	/// 守備.飛球アウト.移動.
	/// </summary>
	public class BaseballActionFieldingFlyFixedCatchMove : BaseballActionState
	{
		int nameHash;
		/// <summary>
		/// True until the catch shows that a throw is still needed. Together with needsAction, it
		/// selects the next state in OnUpdate.
		/// </summary>
		bool lastPlay;
		bool needsAction;
		bool isTagup = false;
		float tagupWaitSeconds = 0f;
		/// <summary>
		/// Stays false until the catch message arrives, so OnUpdate does nothing before the catch.
		/// </summary>
		private bool isChangeState;

		public override void OnEnter() {
			nameHash = Context.property.fieldingSetting.stateNameHash;
			// Snaps to the goal pose stored by Begin, whatever distance the run-in actually
			// covered.
			transform.position = Context.property.fieldingSetting.startPosition;
			transform.rotation = Context.property.fieldingSetting.startRotation;
			animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
			lastPlay = true;
			needsAction = true;
			isTagup = false;
			isChangeState = false;
		}

		public override void OnUpdate(float deltaTime) {
			// Tag-up plays count up 0.4 s before allowing the state change.
			if (isTagup) {
				tagupWaitSeconds += deltaTime;
				if (tagupWaitSeconds >= 0.4f) { //3タッチ演出のため遅延させる.
					isChangeState = true;
				}
			}

			if (isChangeState) {
				// Last play with a relay goes to FieldingFlyRelayIn. Last play without one plays a
				// stop or wait pose and idles. Otherwise a throw follows.
				if (lastPlay) {
					if (needsAction) {
						ChangeState(BaseballActionState.FieldingFlyRelayIn);
					} else {
						// Liners and bunts end in the throw-stop pose; any other batted ball ends
						// in the wait-on-base pose.
						if (CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Liner) {
							animator.CrossFade(ConstAnimatorStateName.FieldingThrowStop, 0.2f);
						} else if (CurrentAtBatData.BattedResultInfo.BattedSwingType == Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt) {
							animator.CrossFade(ConstAnimatorStateName.FieldingThrowStop, 0.2f);
						} else {
							animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.2f);
						}
						ChangeState(BaseballActionState.BeLazy);
					}
				} else {
					ChangeState(BaseballActionState.Throw);
				}
			}
		}

		public override void OnLeave() {
		}

		public override void ReceiveEventMessage(BaseballEventMessage message) {
			if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall) { //CatchBall.
				var msg = message as BaseballCatchThrowingBallEventMessage;
				if (msg != null && msg.receiver == Context.behavior.role) {
					// The ball is taken first, before the result is signalled with a 0.4 delay.
					GrabBall(true);

					if (Context.property.ActionList.NeedsThrow) {
						lastPlay = false;
					} else {
						lastPlay = true;
					}
					SignalBatterResult (lastPlay, 0.4f);

					// A relay is kept only if none of these holds: fine play, a relay ban from
					// fieldingSetting, runners on base, or an inning change.
					needsAction = true;
					if (CurrentAtBatData.isFinePlay()) {
						needsAction = false;
					}
					if (Context.property.fieldingSetting.banRelay) {
						needsAction = false;
					}
					if (CurrentAtBatData.HasRunner) {
						needsAction = false;
					}
					if (CurrentAtBatData.IsInningChange) {
						needsAction = false;
					}

					// When this is not a tag-up play, isChangeState becomes true here at once;
					// a tag-up play waits in OnUpdate first.
					isTagup = CurrentAtBatData.IsTagUpPlay;
					isChangeState = !isTagup;
					tagupWaitSeconds = 0f;
					// 全員に対してフライキャッチを通知（各役割側でどの動作を行うか決定）.
					SignalCatchingFlyToAllPlayers();
				}
			}
			else if (message.message == BaseballEventMessage.MessageType.GrabSwitch) { //PlayerGrabSwitch.
				var ball = BallBehavior;
				if (ball != null) {
					// Only moves the ball when one exists.
					ball.HoldInBareHand(Context.equipment, Context.behavior.appearanceData.ThrowsType);
				}
			} else if (message.message == BaseballEventMessage.MessageType.ThrowBall) {
				var position = Context.property.ActionList.GetThrowingTargetPosition(transform.position);
				ThrowTo(position, -1);
				SignalThrowingToCamera(position);
			}
		}
	}
}
