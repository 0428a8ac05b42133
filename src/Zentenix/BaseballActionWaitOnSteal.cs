/*
 * Readies a fielder at the base for a steal throw and waits for the ball. OnEnter gives the steal
 * clip to the throw's named catcher and the cover clip to anyone else. It works out the start pose
 * and clip start time and stores them in Context.property.fieldingSetting for CatchOnSteal.
 * OnUpdate switches to CatchOnSteal once the ball's remaining travel time is under the time to the
 * grab event.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 盗塁走者をけん制時の待機アニメ
	/// </summary>
	public class BaseballActionWaitOnSteal : BaseballActionState
	{
		float eventFireSeconds;

		public BaseballActionWaitOnSteal()
		{
		}

		public override void OnEnter()
		{
			float timeRemaining = 0;
			Vector3 throwTargetPosition;

			bool throwErrorFlag = CurrentAtBatData.IsErrorThrowOver;
			// An over-throw error still sets up the fielder even without a predicted ball point.
			if (BallBehavior.TryGetPredictivePoint(out throwTargetPosition, out timeRemaining) || throwErrorFlag)
			{
				int nameHash = 0;
				// Reads the first throwing entry, so the list needs at least one entry here.
				if (CurrentAtBatData.fielderThrowingInfoList[0].m_catchPlayerPosId == Context.behavior.role.ToPosId())
				{
					nameHash = ConstAnimatorStateName.FieldingSharedSteal;
				}
				else
				{
					nameHash = ConstAnimatorStateName.FieldingSharedStealCover;
				}

				// Defaults to the fielder's current pose when the clip has no world-space event info.
				Vector3 position = Context.transform.position;
				Quaternion rotation = Context.transform.rotation;
				float normalizedTime = 0.0f;

				BaseballAnimationEventInfoList.EventInfo stateEventInfo = GetEventInfo(nameHash);
				if (stateEventInfo != null)
				{
					// World-space event info gives an absolute start pose; otherwise the current
					// pose is kept.
					if (stateEventInfo.worldSpace)
					{
						position = stateEventInfo.position;
						rotation = stateEventInfo.rotation;
					}
					eventFireSeconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.GrabBall);
					// If the ball would arrive before the grab event, the clip starts partway.
					// Example: grab at 0.9 s, ball in 0.6 s, length 1.5 s gives normalizedTime 0.2
					// and eventFireSeconds 0.6.
					if (timeRemaining < eventFireSeconds)
					{
						float diff = eventFireSeconds - timeRemaining;
						normalizedTime = diff / stateEventInfo.length;
						eventFireSeconds -= diff;
					}
				}
				Context.transform.position = position;
				Context.transform.rotation = rotation;
				Context.property.fieldingSetting.startPosition = position;
				Context.property.fieldingSetting.startRotation = rotation;
				Context.property.fieldingSetting.stateNameHash = nameHash;
				Context.property.fieldingSetting.normalizedTime = normalizedTime;
				Context.property.fieldingSetting.duration = 0;

				// On an over-throw error, fixed start times replace the computed one for the
				// Second and Shortstop roles, and for Third in the steal clip; other roles keep
				// the computed time.
				if (CurrentAtBatData.IsErrorThrowOver)
				{
					if (nameHash == ConstAnimatorStateName.FieldingSharedSteal)
					{
						if (Context.behavior.role == ConstBaseballScene.Role.Second)
						{
							Context.property.fieldingSetting.normalizedTime = 0.165f;
						}
						else if (Context.behavior.role == ConstBaseballScene.Role.Shortstop)
						{
							Context.property.fieldingSetting.normalizedTime = 0.14f;
						}
						else if (Context.behavior.role == ConstBaseballScene.Role.Third)
						{
							Context.property.fieldingSetting.normalizedTime = 0.13f;
						}
					}
					else
					{
						if (Context.behavior.role == ConstBaseballScene.Role.Second)
						{
							Context.property.fieldingSetting.normalizedTime = 0.138f;
						}
						else if (Context.behavior.role == ConstBaseballScene.Role.Shortstop)
						{
							Context.property.fieldingSetting.normalizedTime = 0.27f;
						}
					}
				}
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds, ConstBaseballScene.Role.Invalid))
			{
				ChangeState(BaseballActionState.CatchOnSteal);
			}
		}

		public override void OnLeave()
		{
		}
	}
}
