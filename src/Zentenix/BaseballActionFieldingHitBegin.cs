/*
 * Fields a bunt that becomes a hit. The Begin state turns the player sideways from the Home-based
 * direction according to the fielder direction parameter. It then places the player so the shared
 * grab clip's event matches the ball. The Move state replays that clip and, when the set pose
 * ends, starts a throw animation once. Message handling grabs the ball, moves it to the bare hand,
 * and throws it.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 守備.バントHIT.開始.
	/// </summary>
	public class BaseballActionFieldingHitBegin : BaseballActionState
	{
		float eventFireSeconds;

		public override void OnEnter() {
			float remainingSeconds;
			Vector3 targetPosition;
			if (BallBehavior.TryGetPredictivePoint(out targetPosition, out remainingSeconds)) {
				// A single clip is used for every direction; only the facing changes.
				int stateNameHash = ConstAnimatorStateName.FieldingSharedDasDiv;
				var position = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);
				var forward = Vector3Utility.FlattenDirection(targetPosition, position);
				var rotation = Quaternion.identity;
				// N塁:0 三塁:1,2 一塁:3
				int fD = CurrentBattedBallData.GetInteger( ConstBattedBallCommon.IntegerParam.FielderExactDirection );
				// Values 0 and any other unlisted value turn +90 degrees about Y, and 1 and 2 turn
				// −90. Example: a forward of (0,0,1) becomes (1,0,0) for +90 and (−1,0,0) for −90.
				if (fD == 0) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 90f, 0f), Vector3.one);
					rotation = Quaternion.LookRotation(tr.MultiplyVector(forward), Vector3.up);
				} else if (fD == 1) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, -90f, 0f), Vector3.one);
					rotation = Quaternion.LookRotation(tr.MultiplyVector(forward), Vector3.up);
				} else if (fD == 2) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, -90f, 0f), Vector3.one);
					rotation = Quaternion.LookRotation(tr.MultiplyVector(forward), Vector3.up);
				} else {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 90f, 0f), Vector3.one);
					rotation = Quaternion.LookRotation(tr.MultiplyVector(forward), Vector3.up);
				}
				float normalizedTime = 0f;
				var offset = Vector3.zero;
				var info = GetEventInfo(stateNameHash);
				if (info != null) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
					// Uses the clip's stored event position, not the per-behavior lookup used by
					// the fly-catch states.
					offset = tr.MultiplyVector(info.position);
					eventFireSeconds = EventFireSeconds(stateNameHash, BaseballEventMessage.MessageType.GrabBall);
					// There is no run-in branch: with spare time the player simply waits at the
					// goal, and the Move state cross-fades in at once.
					if (remainingSeconds < eventFireSeconds) {
						var seconds = eventFireSeconds - remainingSeconds;
						normalizedTime = seconds / info.length;
						eventFireSeconds -= seconds;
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
				Context.property.fieldingSetting.duration = 0f;
			}
		}

		public override void OnUpdate(float deltaTime) {
			if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds, Zentenix.Baseball.ConstBaseballScene.Role.Invalid)) {
				ChangeState(BaseballActionState.FieldingHitMove);
			}
		}

		public override void OnLeave() {
		}
	}

	/// <summary>
	/// 守備.バントHIT.移動.
	/// </summary>
	public class BaseballActionFieldingHitMove : BaseballActionState
	{
		/// <summary>
		/// Lets the throw setup in OnUpdate run once; AfterFollow does nothing.
		/// </summary>
		enum SubState
		{
			Updating = 0,
			AfterFollow,
		}

		int nameHash;
		Vector3 forward;
		Vector3 targetPosition;
		SubState subState;

		public override void OnEnter() {
			nameHash = Context.property.fieldingSetting.stateNameHash;
			transform.position = Context.property.fieldingSetting.startPosition;
			transform.rotation = Context.property.fieldingSetting.startRotation;
			animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
			subState = SubState.Updating;
			// The throw target and facing are computed once on entry, from the snapped goal
			// position.
			targetPosition = Context.property.ActionList.GetThrowingTargetPosition(transform.position);
			forward = Vector3Utility.FlattenDirection(transform.position, targetPosition);
		}

		public override void OnUpdate(float deltaTime) {
			switch (subState) {
			case SubState.Updating:
				// When the set pose is no longer playing, the first entry of the current animation
				// parameters shapes the throw. With none, the plain first-base throw clip plays.
				if (!IsAnimating(ConstAnimatorStateName.FieldingDasDivSet, 1f)) {
					var parameters = BaseballPlaybackEngine.Instance.persistentData.CurrentAnimationParameter;
					if (parameters != null && parameters.Count > 0) {
						SetupSharedThrowAnimation(parameters[0], forward);
					} else {
						animator.CrossFade(ConstAnimatorStateName.FieldingSharedThrowFirst, 0.25f);
					}

					subState = SubState.AfterFollow;

					// When no throw is needed, the batter result is signalled right away with 0
					// delay.
					if (!Context.property.ActionList.NeedsThrow) {
						SignalBatterResult(true, 0f);
					}
				}
				break;
			case SubState.AfterFollow:
				break;
			}
		}

		public override void OnLeave() {
		}

		public override void ReceiveEventMessage(BaseballEventMessage message) {
			if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall) { //CatchBall.
				var msg = message as BaseballCatchThrowingBallEventMessage;
				if (msg != null && msg.receiver == Context.behavior.role) {
					// fieldingSetting.directGrab chooses between GrabBallDirectly and GrabBall.
					if (Context.property.fieldingSetting.directGrab) {
						GrabBallDirectly(true);
					} else {
						GrabBall(true);
					}
				}
			} else if (message.message == BaseballEventMessage.MessageType.GrabSwitch) { //PlayerGrabSwitch.
				var ball = BallBehavior;
				if (ball != null) {
					ball.HoldInBareHand(Context.equipment, Context.behavior.appearanceData.ThrowsType);
				}
			} else if (message.message == BaseballEventMessage.MessageType.ThrowBall) {
				var position = Context.property.ActionList.GetThrowingTargetPosition(transform.position);
				// Passes the thrower's position id from the current throwing data, with PosId.None
				// as the last argument.
				ThrowTo(position, 11, Context.property.ActionList.CurrentThrowingData.m_throwPlayerPosId, ConstBaseballCommon.PosId.None);
				SignalThrowingToCamera(position);
			}
		}
	}
}
