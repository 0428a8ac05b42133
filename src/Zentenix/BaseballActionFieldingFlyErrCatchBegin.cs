/*
 * Plays a fly ball that the fielder fails to hold. The Begin state positions the player with the
 * same timing scheme as the other catch starts, using the shared catch clip and the jog speed. It
 * also stores the clip time at which the grab fires. The Move state replays that clip from
 * fieldingSetting and aligns the glove toward the stored target time. When the caught-ball message
 * arrives, the Move state knocks the ball loose with BobbleBall and reports the batter result;
 * later messages cover a direct grab and the throw.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 守備.飛球エラー.開始.
	/// </summary>
	public class BaseballActionFieldingFlyErrCatchBegin : BaseballActionState
	{
		float eventFireSeconds;

		public override void OnEnter() {
			float remainingSeconds;
			Vector3 targetPosition;
			if (BallBehavior.TryGetPredictivePoint(out targetPosition, out remainingSeconds)) {
				int stateNameHash = ConstAnimatorStateName.FieldingSharedCatch;
				var position = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);
				var forward = Vector3Utility.FlattenDirection(targetPosition, position);
				var rotation = Quaternion.LookRotation(forward, Vector3.up);
				// Stays 1 when GetEventInfo returns null. Otherwise it becomes the grab's fraction
				// of the clip, computed before eventFireSeconds is shortened, so it marks the grab
				// within the full clip.
				float fireNormalizedTime = 1f;
				float normalizedTime = 0f;
				float duration = 0f;
				var offset = Vector3.zero;
				var info = GetEventInfo(stateNameHash);
				if (info != null) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
					offset = tr.MultiplyVector(info.GetPosition(Context.behavior));
					eventFireSeconds = EventFireSeconds(stateNameHash, BaseballEventMessage.MessageType.GrabBall);
					fireNormalizedTime = eventFireSeconds / info.length;
					// Example: grab at 1.0 s of a 2.0 s clip, ball due in 0.6 s.
					// fireNormalizedTime is 0.5, normalizedTime is 0.2, and eventFireSeconds
					// becomes 0.6.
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
				Context.property.fieldingSetting.targetNormalizedTime = fireNormalizedTime;
				Context.property.fieldingSetting.duration = 0.2f;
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
			// While the jog loop plays and the player is within 2 units (ignoring height) of the
			// current batted-ball position, the player switches to the jog set pose and matches
			// the glove to it.
			if (IsAnimating(ConstAnimatorStateName.FieldingJogLoop, true, 1f) && Vector3Utility.FlattenMagnitude(transform.position, BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition) < 2f) {
				animator.CrossFade(ConstAnimatorStateName.FieldingJogSet, 0.1f);
				MatchGloveTarget(ConstAnimatorStateName.FieldingJogSet, 0.1f, 1f);
			}
			// Hands the stored setting to the Move state once the ball is within eventFireSeconds
			// of its point.
			if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds, Zentenix.Baseball.ConstBaseballScene.Role.Invalid)) {
				ChangeState(BaseballActionState.FieldingFlyErrCatchMove);
			}
		}

		public override void OnLeave() {
			ResetLookAt(true);
		}
	}

	/// <summary>
	/// 守備.飛球エラー.移動.
	/// </summary>
	public class BaseballActionFieldingFlyErrCatchMove : BaseballActionState
	{
		int nameHash;

		public override void OnEnter() {
			nameHash = Context.property.fieldingSetting.stateNameHash;
			animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
			// The start argument is the cross-fade length plus the start time from Begin, and the
			// end is the grab's normalized time. With no event info, the end is 1.
			MatchGloveTarget(nameHash, Context.property.fieldingSetting.duration + Context.property.fieldingSetting.normalizedTime, Context.property.fieldingSetting.targetNormalizedTime);
		}

		public override void OnUpdate(float deltaTime) {
		}

		public override void OnLeave() {
		}

		public override void ReceiveEventMessage(BaseballEventMessage message) {
			// Only the fielder named as receiver reacts.
			if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall) { //CatchBall.
				var msg = message as BaseballCatchThrowingBallEventMessage;
				if (msg != null && msg.receiver == Context.behavior.role) {
					var src = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);
					var dir = transform.position;
					var forward = Vector3Utility.FlattenDirection(src, dir);
					// The configured bobble offset is rotated into a frame facing from Home toward
					// the player, so it points the same way relative to home plate wherever the
					// catch happens.
					var offset = BaseballPlaybackEngine.Instance.fieldingParameter.errorFieldingData.flyBobbleBall;
					var postRot = Quaternion.LookRotation(forward);
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, postRot, Vector3.one);
					// Left-handed throwers get the offset mirrored in x. Any unlisted value is
					// treated as right-handed.
					switch (Context.behavior.appearanceData.ThrowsType) {
					default:
					case Zentenix.Define.Player.RightAndLeft.Right:
						BobbleBall(tr.MultiplyVector(offset));
						break;
					case Zentenix.Define.Player.RightAndLeft.Left:
						offset = new Vector3(offset.x * -1f, offset.y, offset.z);
						BobbleBall(tr.MultiplyVector(offset));
						break;
					}
					SignalBatterResult (true, 1.0f);
				}
			}
			else if (message.message == BaseballEventMessage.MessageType.DirectGrabBall) { //DirectGrabBall.
				GrabBallDirectly(true);
			} else if (message.message == BaseballEventMessage.MessageType.ThrowBall) {
				// The throw target is looked up from the action list at the moment of the throw
				// event, based on the current position.
				var position = Context.property.ActionList.GetThrowingTargetPosition(transform.position);
				ThrowTo(position, -1);
				SignalThrowingToCamera(position);
			}
		}
	}
}
