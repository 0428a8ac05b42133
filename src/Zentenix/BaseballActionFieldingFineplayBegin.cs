/*
 * Places a fielder so that a fly-catch clip's grab event happens just as the ball reaches its
 * predicted point. OnEnter chooses a clip and facing: the catcher gets a fixed clip, and every
 * other role goes through TryGetAnimationInfo. It then sets the player back by the clip's grab
 * offset. If the ball arrives early, the clip is started part-way through; if there is spare time,
 * the player is set back along the facing and jogs or dashes in. The result is written to
 * Context.property.fieldingSetting, and OnUpdate switches to FieldingFineplayMove when the ball is
 * close enough.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 守備.外野フライ（宙を切る）.開始.
	/// </summary>
	public class BaseballActionFieldingFineplayBegin : BaseballActionState
	{
		/// <summary>
		/// Per-entry catch choice: clip and run-loop hashes, a run speed that turns spare seconds
		/// into distance, the facing, and whether a relay is banned after the catch.
		/// </summary>
		struct FlyAnimationInfo
		{
			public int nameHash;
			public int runNameHash;
			public float movementInSecond;
			public Vector3 forwardVec;
			public bool banRelay;
		}

		/// <summary>
		/// Lead time before arrival at which OnUpdate changes state. OnEnter shortens it when the
		/// clip starts part-way, and leaves it as it was when GetEventInfo finds nothing.
		/// </summary>
		float eventFireSeconds;

		public override void OnEnter() {
			float remainingSeconds;
			Vector3 targetPosition;
			if (BallBehavior.TryGetPredictivePoint(out targetPosition, out remainingSeconds)) {
				FlyAnimationInfo flyAnimationInfo;
				flyAnimationInfo.nameHash = 0;
				flyAnimationInfo.runNameHash = 0;
				flyAnimationInfo.movementInSecond = 0;
				flyAnimationInfo.forwardVec = Vector3.zero;
				flyAnimationInfo.banRelay = false;
				// The catcher's movementInSecond stays 0, so duration stays 0 and the catcher is
				// placed straight at the goal without a run-in.
				if (Context.behavior.role == Zentenix.Baseball.ConstBaseballScene.Role.Catcher) {
					flyAnimationInfo.nameHash = ConstAnimatorStateName.FieldingCatchFlyB;
					var position = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);
					flyAnimationInfo.forwardVec = Vector3Utility.FlattenDirection(position, targetPosition);
					animator.CrossFade(ConstAnimatorStateName.FieldingIdle, 0f);
				} else {
					TryGetAnimationInfo(out flyAnimationInfo, targetPosition);
				}
				var rotation = Quaternion.LookRotation(flyAnimationInfo.forwardVec, Vector3.up);
				float normalizedTime = 0f;
				float duration = 0f;
				var offset = Vector3.zero;
				// The clip's grab position is rotated into world space by the facing, so
				// subtracting it from the target puts the grab point, not the root, on the
				// predicted ball point.
				var info = GetEventInfo(flyAnimationInfo.nameHash);
				if (info != null) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
					offset = tr.MultiplyVector(info.GetPosition(Context.behavior));
					eventFireSeconds = EventFireSeconds(flyAnimationInfo.nameHash, BaseballEventMessage.MessageType.GrabBall);
					// Example: grab at 1.2 s, ball due in 0.8 s, clip 2.0 s long. Then seconds is
					// 0.4, normalizedTime is 0.2, and eventFireSeconds drops to 0.8, matching the
					// ball.
					if (remainingSeconds < eventFireSeconds) {
						var seconds = eventFireSeconds - remainingSeconds;
						normalizedTime = seconds / info.length;
						eventFireSeconds -= seconds;
					} else {
						// Spare time becomes a distance. Example: ball in 2.0 s, grab at 1.2 s,
						// speed 5 per second gives 4 units.
						var seconds = remainingSeconds - eventFireSeconds;
						duration = flyAnimationInfo.movementInSecond * seconds;
					}
				}
				var goalPosition = targetPosition - offset;
				goalPosition.y = 0f;
				Context.property.fieldingSetting.startPosition = goalPosition;
				Context.property.fieldingSetting.startRotation = rotation;
				Context.property.fieldingSetting.stateNameHash = flyAnimationInfo.nameHash;
				Context.property.fieldingSetting.normalizedTime = normalizedTime;
				Context.property.fieldingSetting.banRelay = flyAnimationInfo.banRelay;
				// The player starts that distance behind the goal, plays the run loop and looks at
				// the ball. The later cross-fade into the catch clip then takes 0.1 s instead of
				// 0.
				if (duration > 0f) {
					Matrix4x4 tr = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
					transform.position = goalPosition + tr.MultiplyVector(-Vector3.forward * duration);
					transform.rotation = rotation;
					animator.CrossFade(flyAnimationInfo.runNameHash, 0f);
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
				ChangeState(BaseballActionState.FieldingFineplayMove);
			}
		}

		public override void OnLeave() {
			ResetLookAt(true);
		}

		///<summary>
		/// FlyAnimationInfo を配置.
		///</summary>
		bool TryGetAnimationInfo(out FlyAnimationInfo flyAnimationInfo, Vector3 targetPos )
		{
			var role = Context.behavior.role;
			var result = CurrentAtBatData.BattedResultInfo;
			var rightAndLeft = Context.behavior.appearanceData.ThrowsType;
			var position = GetPosition(Zentenix.Baseball.ConstBaseballScene.Area.Home);
			var forward = Vector3Utility.FlattenDirection(targetPos, position);
			// Default for any role other than the three outfielders: one of two jog clips picked
			// with equal odds, the jog speed, a facing taken from the target and Home, and relay
			// allowed.
			flyAnimationInfo.nameHash = Random.value > 0.5f ? ConstAnimatorStateName.FieldingCatchFlyJog : ConstAnimatorStateName.FieldingCatchFlyJog3;
			flyAnimationInfo.forwardVec = forward;
			flyAnimationInfo.runNameHash = ConstAnimatorStateName.FieldingJogLoop;
			flyAnimationInfo.movementInSecond = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.jogMovementInSecond;
			flyAnimationInfo.banRelay = false;
			// Outfielders dash along their own flattened path to the target. A
			// FielderExactDirection of 0 picks the Div clip and any other value picks the Sld
			// clip. Both ban the relay, which the fly-catch move state reads from fieldingSetting.
			if (role == Zentenix.Baseball.ConstBaseballScene.Role.Left || role == Zentenix.Baseball.ConstBaseballScene.Role.Center || role == Zentenix.Baseball.ConstBaseballScene.Role.Right) {
				int fD = CurrentBattedBallData.GetInteger( ConstBattedBallCommon.IntegerParam.FielderExactDirection );
				if ( fD == 0 ) {
					flyAnimationInfo.nameHash = ConstAnimatorStateName.FieldingCatchFlyDiv;
					flyAnimationInfo.runNameHash = ConstAnimatorStateName.FieldingDashLoop;
					flyAnimationInfo.movementInSecond = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.dashMovementInSecond;
					flyAnimationInfo.forwardVec = Vector3Utility.FlattenDirection(transform.position, targetPos);
					flyAnimationInfo.banRelay = true;
				} else {
					flyAnimationInfo.nameHash = ConstAnimatorStateName.FieldingCatchFlySld;
					flyAnimationInfo.runNameHash = ConstAnimatorStateName.FieldingDashLoop;
					flyAnimationInfo.movementInSecond = BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.dashMovementInSecond;
					flyAnimationInfo.forwardVec = Vector3Utility.FlattenDirection(transform.position, targetPos);
					flyAnimationInfo.banRelay = true;
				}
			}
			// A liner replaces only the clip and keeps speed, facing and relay flag. A Left result
			// picks L2; every other result, including Forward and Backward, picks R2.
			if (result.BattedBallType == ConstBaseballCommon.BattedBallType.Liner) {
				var fwVec = Vector3Utility.FlattenDirection(transform.position, targetPos);
				var direction = GetFieldingDirection(transform.forward, transform.right, fwVec, 60f);
				switch (direction) {
				default:
				case FieldingDirection.Forward:
				case FieldingDirection.Backward:
				case FieldingDirection.Right:
					flyAnimationInfo.nameHash = ConstAnimatorStateName.FieldingCatchGrFineR2;
					break;
				case FieldingDirection.Left:
					flyAnimationInfo.nameHash = ConstAnimatorStateName.FieldingCatchGrFineL2;
					break;
				}
			} else if (result.IsFoulZone) {
				var fwVec = Vector3Utility.FlattenDirection(transform.position, targetPos);
				var direction = GetFieldingDirection(transform.forward, transform.right, fwVec, 0f);
				switch (direction) {
				default:
				case FieldingDirection.Forward:
				case FieldingDirection.Backward:
					break;
				case FieldingDirection.Right:
					// Mirrored by throwing hand: Right gives R090 for a right-handed thrower and
					// L090 for a left-handed one. The facing is the default forward turned 90
					// degrees about Y, so (0,0,1) becomes (1,0,0).
					flyAnimationInfo.nameHash = rightAndLeft == Zentenix.Define.Player.RightAndLeft.Right ? ConstAnimatorStateName.FieldingCatchFlyR090 : ConstAnimatorStateName.FieldingCatchFlyL090;
					Matrix4x4 tr90 = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 90f, 0f), Vector3.one);
					flyAnimationInfo.forwardVec = tr90.MultiplyVector(forward);
					break;
				case FieldingDirection.Left:
					flyAnimationInfo.nameHash = rightAndLeft == Zentenix.Define.Player.RightAndLeft.Right ? ConstAnimatorStateName.FieldingCatchFlyL090 : ConstAnimatorStateName.FieldingCatchFlyR090;
					Matrix4x4 tr270 = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, -90f, 0f), Vector3.one);
					flyAnimationInfo.forwardVec = tr270.MultiplyVector(forward);
					break;
				}
			}
			return true;
		}
	}
}
