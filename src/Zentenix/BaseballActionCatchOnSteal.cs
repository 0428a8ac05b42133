/*
 * Runs the tag play on a stealing runner after WaitOnSteal has stored the fielder's start pose,
 * clip and start time in Context.property.fieldingSetting. OnEnter restores that pose and uses the
 * first throw to decide whether an out is made and which runner is tagged. It then sets up a
 * planar glove-hand match toward the throw target up to the grab event. Past the grab point,
 * OnUpdate moves the hand target toward the runner until the touch event. ReceiveEventMessage
 * grabs the caught throw and reports the result. On an over-throw error, the entry glove match and
 * the catch handling are skipped.
 */
using UnityEngine;
using System;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 盗塁走者捕球ターン。
	/// </summary>
	public class BaseballActionCatchOnSteal : BaseballActionState
	{
		float grabTime;
		float touchTime;

		Vector3 targetPosition;
		/// <summary>
		/// isTouch makes the runner-tag match in OnUpdate happen once; isOut gates it on the throw
		/// producing an out.
		/// </summary>
		bool isTouch;
		bool isOut;
		bool isErrorOver;
		/// <summary>
		/// Runner whose position steers the tag; it stays Invalid when the out base is neither
		/// second nor third.
		/// </summary>
		ConstBaseballScene.Role targetPlayerRole;
		public BaseballActionCatchOnSteal()
		{

		}

		public override void OnEnter()
		{
			int nameHash = Context.property.fieldingSetting.stateNameHash;
			Context.transform.position = Context.property.fieldingSetting.startPosition;
			Context.transform.rotation = Context.property.fieldingSetting.startRotation;

			isTouch = false;
			isOut = false;
			isErrorOver = CurrentAtBatData.IsErrorThrowOver;

			animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
			targetPlayerRole = ConstBaseballScene.Role.Invalid;
			// The first throwing entry decides the play: a throw to second tags Runner1st, and a
			// throw to third tags Runner2nd. isOut is set for any out base, including the default
			// case.
			if (CurrentAtBatData.fielderThrowingInfoList.Count > 0 && BaseballSceneQuery.IsTargetBaseOut(CurrentAtBatData, CurrentAtBatData.fielderThrowingInfoList[0].m_targetBaseId))
			{
				switch (CurrentAtBatData.fielderThrowingInfoList[0].m_targetBaseId)
				{
					case ConstBaseballCommon.TargetBaseId.Second:
						targetPlayerRole = ConstBaseballScene.Role.Runner1st;
						break;
					case ConstBaseballCommon.TargetBaseId.Third:
						targetPlayerRole = ConstBaseballScene.Role.Runner2nd;
						break;
					default:
						targetPlayerRole = ConstBaseballScene.Role.Invalid;
						break;
				}
				isOut = true;
			}
			if (!isErrorOver && nameHash.Equals(ConstAnimatorStateName.FieldingSharedSteal))
			{
				targetPosition = BallBehavior.ThrowTargetPosition;
				targetPosition.y = 0;
				grabTime = 0.0f;
				touchTime = 0.0f;
				BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(nameHash);
				if (eventInfo != null)
				{
					float seconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.GrabBall);
					// Event seconds are turned into normalized clip time; e.g. a grab at 0.6 s in
					// a 1.2 s clip gives grabTime 0.5.
					grabTime = seconds / eventInfo.length;
					seconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.TouchRunner);
					touchTime = seconds / eventInfo.length;
				}
				// The glove is on the hand opposite the throwing arm, so a right-handed thrower
				// matches the left hand.
				AvatarTarget target = Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RHP ? AvatarTarget.LeftHand : AvatarTarget.RightHand;

				SetMatchTarget(nameHash, () =>
				{
					// Only horizontal position is matched, with zero rotation weight, from
					// normalized 0.1 up to grabTime.
					animator.MatchTarget(targetPosition, Quaternion.identity, target, new MatchTargetWeightMask(Vector3Utility.plane, 0), 0.1f, grabTime);
				});
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			// This fires once IsAnimating returns false for the steal clip up to grabTime, so the
			// tag reach follows the grab.
			if (!IsAnimating(ConstAnimatorStateName.FieldingSharedSteal, grabTime) && !isTouch && isOut)
			{
				BaseballBehavior behavior = BaseballObjectRepository.Instance.GetBehavior(targetPlayerRole);
				if (behavior != null)
				{
					// The target is shifted by 0.5 times the flattened direction from the catch
					// point toward the runner; with no runner object it stays at the catch point.
					targetPosition += Vector3Utility.FlattenDirection(targetPosition, behavior.transform.position) * 0.5f;
				}
				AvatarTarget target = Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RHP ? AvatarTarget.LeftHand : AvatarTarget.RightHand;
				
				SetMatchTarget(ConstAnimatorStateName.FieldingSharedSteal, () =>
				{
					animator.MatchTarget(targetPosition, Quaternion.identity, target, new MatchTargetWeightMask(Vector3Utility.plane, 0), grabTime, touchTime);
				});
				isTouch = true;
			}
		}

		public override void OnLeave()
		{
		}

		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
			if (!isErrorOver && message.message == BaseballEventMessage.MessageType.CatchThrowingBall)
			{
				BaseballCatchThrowingBallEventMessage messageCatchBall = message as BaseballCatchThrowingBallEventMessage;
				// Only the fielder named as receiver reacts to the message.
				if (messageCatchBall != null && messageCatchBall.receiver == Context.behavior.role)
				{
					GrabBall(true);
					SignalBatterResult(true, 0);
					SendCallUmpireResult();
				}
			}
		}
	}
}
