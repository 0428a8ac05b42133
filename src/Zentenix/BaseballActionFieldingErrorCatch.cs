/*
 * Plays a fielding error. The catch clip from fieldingSetting runs with the glove matched to its
 * target. When the thrown-ball catch message arrives, the ball is knocked away with a force picked
 * by catch clip name instead of being held. If the clip has a ThrowBall event, a DirectGrabBall
 * message picks the ball up and turns the fielder toward the throw target, and a later ThrowBall
 * message throws it. Clips without that event end in the shared error-throw clip and BeLazy.
 */
namespace Zentenix
{
	using UnityEngine;
	using Define;
	using Define.Player;
	using Baseball;

	/// <summary>
	/// エラー時の捕球ステート
	/// </summary>
	public class BaseballActionFieldingErrorCatch : BaseballActionState
	{
		private int nameHash;
		/// <summary>
		/// from and to are captured on entry as the fielder's position and the batted ball's
		/// current position; they aim the deflection.
		/// </summary>
		private Vector3 from;
		private Vector3 to;
		/// <summary>
		/// Forward force of the deflection, set per clip name; it keeps its last value when the
		/// name matches none of them.
		/// </summary>
		private float fForceZ;

		public BaseballActionFieldingErrorCatch()
		{
		}

		public override void OnEnter()
		{
			nameHash = Context.property.fieldingSetting.stateNameHash;
			animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
			MatchGloveTarget(nameHash, Context.property.fieldingSetting.normalizedTime, Context.property.fieldingSetting.targetNormalizedTime);

			to = BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition;
			from = Context.transform.position;
		}

		public override void OnUpdate(float deltaTime)
		{
			// Only clips without a ThrowBall event hand over here, once past 98%; the others
			// finish through their throw messages.
			if (!HasEventFireSeconds(nameHash, BaseballEventMessage.MessageType.ThrowBall) && !IsAnimating(nameHash, 0.98f))
			{
				ResetLookAt(true);

				nameHash = ConstAnimatorStateName.FieldingSharedErrorThrow;
				animator.CrossFade(nameHash, 0.100f);

				ChangeState(BeLazy);
			}
		}

		public override void OnLeave()
		{
		}

		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall)
			{
				// 受け取り者として処理
				if (message as BaseballCatchThrowingBallEventMessage is var args && args != null && args.receiver == Context.behavior.role)
				{
					RightAndLeft ThrowsType = Context.behavior.appearanceData.ThrowsType;

					// Yaw in degrees added to the deflection direction and mirrored for
					// right-handed throwers below; an unmatched clip name leaves it at 0.
					float left_to_right = 0;

					if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.catchAnimationName == "F_DAS_CAT_GR_F000_1_MISS")
					{
						fForceZ = 7;
						left_to_right = -5;
					}
					else if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.catchAnimationName == "F_DAS_CAT_GR_MISS_1")
					{
						fForceZ = 0;
						left_to_right = 0;
					}
					else if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.catchAnimationName == "F_JOG_CAT_R090_MISS_1")
					{
						fForceZ = 3;
						left_to_right = 0;
					}
					else if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.catchAnimationName == "F_JOG_CAT_L090_MISS_1")
					{
						fForceZ = 3.5f;
						left_to_right = 42;
					}
					else if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.catchAnimationName == "F_JOG_CAT_R135_MISS_1")
					{
						fForceZ = 4.3f;
						left_to_right = 30;
					}
					else if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.catchAnimationName == "F_JOG_CAT_L135_MISS_1")
					{
						fForceZ = 0.7f;
						left_to_right = -5;
					}
					else if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.catchAnimationName == "F_FLY_F_8_ERR")
					{
						fForceZ = 3.5f;
						left_to_right = 70;
					}

					// E.g. 42 becomes −42 for a right-handed thrower, sending the ball to the
					// opposite side.
					if (ThrowsType == RightAndLeft.Right)
					{
						left_to_right *= -1;
					}

					Quaternion rotation = Quaternion.AngleAxis(left_to_right, Vector3.up);

					Vector3 direction = rotation * Vector3Utility.FlattenDirection(from, to);
					Vector3 forceData = Vector3.zero;
					forceData.z = fForceZ;
					// Upward force is 80% of the forward force, or a fixed 4.0 when there is none;
					// e.g. 3.5 forward gives 2.8 up.
					if (fForceZ > Mathf.Epsilon)
					{
						forceData.y = fForceZ * 0.8f;
					}
					else
					{
						forceData.y = 4.0f;
					}

					Quaternion q = Quaternion.LookRotation(direction);
					// Rotation-only matrix turning the local force (z forward, y up) into the
					// deflection direction.
					Matrix4x4 tm = Matrix4x4.TRS(Vector3.zero, q, Vector3.one);
					BobbleBall(tm.MultiplyVector(forceData));

					SignalBatterResult(true, 1.0f);

					ResetAnimationSpeed();
				}
			}
			else if (message.message == BaseballEventMessage.MessageType.DirectGrabBall)
			{
				GrabBallDirectly(true);
				if (HasEventFireSeconds(nameHash, BaseballEventMessage.MessageType.ThrowBall))
				{
					Vector3 target = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position);

					// The match runs from the clip's current normalized time up to the ThrowBall
					// event and turns only the root rotation (position weight zero, rotation
					// weight 1).
					AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
					float startNormalizeTime = stateInfo.normalizedTime;
					float endNormalizeTime = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.ThrowBall) / stateInfo.length;

					// LookAt is applied and then undone to read the facing toward the target
					// without turning the fielder yet; the match target then turns him over the
					// clip.
					Quaternion rotation = Context.behavior.transform.rotation;
					Context.behavior.transform.LookAt(target);
					Quaternion targetRotation = Context.behavior.transform.rotation;
					Context.behavior.transform.rotation = rotation;

					ResetLookAt(false);

					SetMatchTarget(nameHash, () =>
					{
						animator.MatchTarget(Vector3.zero, targetRotation, AvatarTarget.Root, new MatchTargetWeightMask(Vector3.zero, 1), startNormalizeTime, endNormalizeTime);
					});
				}
			}
			else if (message.message == BaseballEventMessage.MessageType.ThrowBall)
			{
				Vector3 target = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position);
				ThrowTo(target);
				SignalThrowingToCamera(target);
			}
		}
	}

}
