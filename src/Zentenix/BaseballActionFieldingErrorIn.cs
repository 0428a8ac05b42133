/*
 * Sets up a bobbled grounder from the predicted ball point. The fielder faces from that point
 * toward home plate and is placed so the clip's bobble point lands on the ball. Pose, clip, start
 * time and target time go into Context.property.fieldingSetting for FieldingErrorMoveIn. OnUpdate
 * switches to that state once the ball's remaining time falls under the time to the bobble event.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// フィールディングでエラーの時
	/// </summary>
	public class BaseballActionFieldingErrorIn : BaseballActionState
	{
		float eventFireSeconds;

		public BaseballActionFieldingErrorIn()
		{
		}

		public override void OnEnter()
		{
			float timeRemaining;
			Vector3 targetPosition;
			if (BallBehavior.TryGetPredictivePoint(out targetPosition, out timeRemaining))
			{
				int nameHash = ConstAnimatorStateName.FieldingSharedErrorCatch;

				Vector3 homePosition = GetPosition(ConstBaseballScene.Area.Home);
				Vector3 directionIn = Vector3Utility.FlattenDirection(targetPosition, homePosition);
				Quaternion rotation = Quaternion.LookRotation(directionIn, Vector3.up);

				float normalizedTime = 0.0f;
				float targetNormalizedTime = 0.0f;

				Vector3 offsetPosition = Vector3.zero;
				BaseballAnimationEventInfoList.EventInfo stateEventInfo = GetEventInfo(nameHash);
				if (stateEventInfo != null)
				{
					Matrix4x4 qTransform = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
					// The clip's bobble offset is rotated into the facing direction and subtracted
					// from the ball point, then the height is set to ground level.
					offsetPosition = qTransform.MultiplyVector(stateEventInfo.GetPosition(Context.behavior));
					eventFireSeconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.BobbleBall);
					// When the ball arrives sooner than the bobble event, the clip starts partway.
					// Example: event at 1.2 s, ball in 0.8 s, length 2.0 s gives diff 0.4,
					// normalizedTime 0.2 and eventFireSeconds 0.8.
					if (timeRemaining < eventFireSeconds)
					{
						float diff = eventFireSeconds - timeRemaining;
						normalizedTime = diff / stateEventInfo.length;
						eventFireSeconds -= diff;
					}
					targetNormalizedTime = eventFireSeconds / stateEventInfo.length;
				}
				Vector3 position = targetPosition - offsetPosition;

				position.y = 0.0f;
				Context.transform.position = position;
				Context.transform.rotation = rotation;
				Context.property.fieldingSetting.startPosition = position;
				Context.property.fieldingSetting.startRotation = rotation;
				Context.property.fieldingSetting.stateNameHash = nameHash;
				Context.property.fieldingSetting.normalizedTime = normalizedTime;
				Context.property.fieldingSetting.targetNormalizedTime = targetNormalizedTime;
				// A zero duration makes the next state's cross-fade switch straight to the stored
				// pose.
				Context.property.fieldingSetting.duration = 0;
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds, ConstBaseballScene.Role.Invalid))
			{
				ChangeState(BaseballActionState.FieldingErrorMoveIn);
			}
		}

		public override void OnLeave()
		{
		}
	}
}
