/*
 * Plays the error clip chosen by FieldingErrorIn from the stored pose and start time. A glove
 * match is set over normalized 0 to the bobble event. When this fielder's catch message arrives,
 * the ball is bobbled to errorBallTargetPosition. OnUpdate then steers the bare hand toward that
 * point until shortly before the direct-grab event. At 98% of the clip the state moves on to
 * FieldingErrorThrow.
 */
using UnityEngine;
using System;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// フィールディングエラー（歩いて止まってトンネル）の時
	/// </summary>
	public class BaseballActionFieldingErrorMoveIn : BaseballActionState
	{
		int nameHash;
		/// <summary>
		/// Normalized time of the bobble event; targetNormalizedTime is that of the direct-grab
		/// event.
		/// </summary>
		float startNormalizeTime;
		float targetNormalizedTime;

		/// <summary>
		/// Where the bobbled ball is sent; it is set by the catch message and used by the bare-hand
		/// match.
		/// </summary>
		Vector3 errorBallTargetPosition;

		public BaseballActionFieldingErrorMoveIn()
		{
		}

		public override void OnEnter()
		{
			nameHash = Context.property.fieldingSetting.stateNameHash;
			Context.transform.position = Context.property.fieldingSetting.startPosition;
			Context.transform.rotation = Context.property.fieldingSetting.startRotation;

			animator.CrossFade(nameHash, Context.property.fieldingSetting.duration, 0, Context.property.fieldingSetting.normalizedTime);
			BaseballAnimationEventInfoList.EventInfo stateEventInfo = GetEventInfo(nameHash);
			if (stateEventInfo != null)
			{
				float eventFireSeconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.BobbleBall);
				startNormalizeTime = eventFireSeconds / stateEventInfo.length;
				eventFireSeconds = EventFireSeconds(nameHash, BaseballEventMessage.MessageType.DirectGrabBall);
				targetNormalizedTime = eventFireSeconds / stateEventInfo.length;
				MatchGloveTarget(nameHash, 0, startNormalizeTime);
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			//ボールがグラブから開放される前にキャラは回転を始めるべきだが、「回転しながら開放」とかあった時に瞬回転してしまうからそれを回避するので2重構造にしてる
			AnimatorStateInfo animationState = animator.GetCurrentAnimatorStateInfo(0);
			float normalizedTime = animationState.normalizedTime;
			// Matching stops targetMatchSecond before the grab time; e.g. a grab at 0.7 with
			// targetMatchSecond 0.1 stops after normalized 0.6.
			if (normalizedTime <= targetNormalizedTime - BaseballPlaybackEngine.Instance.fieldingParameter.errorFieldingData.targetMatchSecond)
			{
				MatchBareTarget(nameHash, errorBallTargetPosition, normalizedTime, targetNormalizedTime);
			}
			if (!IsAnimating(nameHash, 0.98f))
			{
				ChangeState(BaseballActionState.FieldingErrorThrow);
			}
		}

		public override void OnLeave()
		{
		}

		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.CatchThrowingBall)
			{
				BaseballCatchThrowingBallEventMessage messageCatchBall = message as BaseballCatchThrowingBallEventMessage;
				if (messageCatchBall != null && messageCatchBall.receiver == Context.behavior.role)
				{
					float distance = BaseballPlaybackEngine.Instance.fieldingParameter.errorFieldingData.rollDistance;
					// ランナーを捕球した時に転がすほどの距離はない。
					AnimatorClipInfo[] animClip = animator.GetCurrentAnimatorClipInfo(0);
					if (string.Equals(animClip[0].clip.name, "F_DAS_CAT_GR_MISS_1"))
					{
						distance = 0;
					}
					// The ball goes rollDistance ahead along the fielder's facing, or to their
					// feet for the named clip, and the batter result is signalled with 1.0.
					errorBallTargetPosition = Context.transform.position + Context.transform.forward * distance;
					BobbleBallError(errorBallTargetPosition);
					SignalBatterResult(true, 1.0f);
				}
			}
			else if (message.message == BaseballEventMessage.MessageType.DirectGrabBall)
			{
				GrabBallDirectly(true);
				// Grabbing the ball by hand ends any active match target.
				InterruptMatchTarget(true);
			}
		}
	}
}
