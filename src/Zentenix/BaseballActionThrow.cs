/*
 * Drives a fielder's throw. OnEnter picks the aim point and the throw clip. ReceiveEventMessage
 * moves the ball to the bare hand at GrabSwitch and releases it at ThrowBall. The shared
 * persistentData.throwCount picks both the clip and the animation parameter entry, and is advanced
 * once per entry, so each throw in a play reads the next entry. With
 * SITUATION_FLAG_RUNNING_CATCH_ON_BASE set, the throw goes to fixed points; otherwise the
 * receiver's position is read again at release. When the clip ends, the fielder goes to BeLazy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix
{
	//送球
	public class BaseballActionThrow : BaseballActionState
	{
		Vector3 targetPosition;
		int nameHash;

		public BaseballActionThrow()
		{
		}

		public override void OnEnter()
		{
			if (Context.property.ActionList.CurrentThrowingData.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
			{
				ConstBaseballCommon.PosId posId = Context.property.ActionList.CurrentThrowingData.m_catchPlayerPosId;
				if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_RUNNING_CATCH_ON_BASE) != 0)
				{
					//リレーを待たずに直接TAGに行く可能性のある走者を当たるは脇に投げる
						if (Context.property.ActionList.CurrentThrowingData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.First)
						{
							targetPosition = new Vector3(-17.8f, 1.7f, -20.0f);
						}
						else if (Context.property.ActionList.CurrentThrowingData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second)
						{
							targetPosition = new Vector3(-1.5f, 1.4f, -39.2f);
						}
				}
				else
				{
					Vector3 recieverPos = BaseballObjectRepository.Instance.Get(posId.ToRole()).transform.position;
					targetPosition = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position, recieverPos);
					// This aim point is flattened to ground height and only orients the throw at
					// entry; the release aim is recomputed in ReceiveEventMessage.
					targetPosition.y = 0;
				}
				Vector3 throwingDirectionFlatten = Vector3Utility.FlattenDirection(Context.transform.position, targetPosition);

				nameHash = ConstAnimatorStateName.FieldingSharedThrowFirst;
				if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.isCatchToThrow)
				{
					nameHash = ConstAnimatorStateName.FieldingSharedCatch;
				}
				else
				{
					// throwCount 0, 1 and 2 select the first, second and third throw clips; any
					// higher count reuses the first.
					switch (BaseballPlaybackEngine.Instance.persistentData.throwCount)
					{
						case 0:
							nameHash = ConstAnimatorStateName.FieldingSharedThrowFirst;
							break;
						case 1:
							nameHash = ConstAnimatorStateName.FieldingSharedThrowSecond;
							break;
						case 2:
							nameHash = ConstAnimatorStateName.FieldingSharedThrowThird;
							break;
						default:
							nameHash = ConstAnimatorStateName.FieldingSharedThrowFirst;
							break;
					}
				}

				// 送球用データを取る
				List<BaseballAnimationThrowSetup.ThrowAnimationParameter> throwParameters = BaseballPlaybackEngine.Instance.persistentData.CurrentAnimationParameter;
				BaseballAnimationThrowSetup.ThrowAnimationParameter parameter = null;
				// The parameter is used only when the list has an entry for the current count;
				// e.g. two entries with throwCount 2 leave it null.
				if (throwParameters != null && throwParameters.Count > BaseballPlaybackEngine.Instance.persistentData.throwCount)
				{
					parameter = throwParameters[BaseballPlaybackEngine.Instance.persistentData.throwCount];
				}

				int currentThrowCount = BaseballPlaybackEngine.Instance.persistentData.throwCount;
				if (currentThrowCount < BaseballPlaybackEngine.Instance.persistentData.throwInformationList.Count)
				{
					// The camera margin comes from the matching throwInformationList entry, read
					// before the count advances.
					BaseballCameraObserver.Instance.ThrowingMarginTime = BaseballPlaybackEngine.Instance.persistentData.throwInformationList[currentThrowCount].catchToThrowSecond;
				}

				// Advanced after both lookups, so the next throw in the play uses the next index.
				BaseballPlaybackEngine.Instance.persistentData.throwCount += 1;

				// Outfielders, catch-to-throw, a missing parameter and toss throws use the plain
				// clip path. All other throws get their clip from SetupSharedThrowAnimation.
				if (BaseballSceneQuery.GetPositionAreaType(Context.behavior.role.ToPosId()) == ConstBaseballCommon.PositionAreaType.Outfield
					|| nameHash == ConstAnimatorStateName.FieldingSharedCatch || parameter == null || BaseballPlaybackEngine.Instance.persistentData.isTossThrow)
				{
					//アニメーションが差し替えられるので、入れ替え前のアニメーションを再生できるようにクロスフェードを大きく取らない
					float eventStartNormalizeTime = 0.1f;
					float eventEndNormalizeTime = EventFireNormalizeTime(nameHash, BaseballEventMessage.MessageType.ThrowBall);
					// The fade length also marks where the rotation match starts. If the ThrowBall
					// event comes before 0.1, half the event time is used; e.g. an event at 0.06
					// gives 0.03.
					if(eventEndNormalizeTime < eventStartNormalizeTime) { eventStartNormalizeTime = eventEndNormalizeTime * 0.5f; }

					animator.CrossFade(nameHash, eventStartNormalizeTime);

					if((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_IGNORE_ROTATION_TO_THROW ) == 0) {
						// ターゲットに向けて回転
						Quaternion currentRotation = Context.transform.rotation;
						// LookAt is applied only to read the facing toward the target; the old
						// rotation is restored so the animator turns the root instead.
						Context.transform.LookAt(targetPosition);
						Quaternion qRotate = Context.transform.rotation;
						Context.transform.rotation = currentRotation;
						SetMatchTarget(nameHash, () => {
							// Only root rotation is matched, from the fade end to the ThrowBall
							// event.
							animator.MatchTarget(Vector3.zero, qRotate, AvatarTarget.Root, new MatchTargetWeightMask(Vector3.zero, 1.0f), eventStartNormalizeTime, eventEndNormalizeTime);
						});
					}
				}
				else
				{
					nameHash = SetupSharedThrowAnimation(parameter, throwingDirectionFlatten);
				}
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			if (!IsAnimating(nameHash, 1.0f))
			{
				animator.CrossFade(ConstAnimatorStateName.FieldingOnWaitBase, 0.1f);
				ChangeState(BaseballActionState.BeLazy);
			}
		}

		public override void OnLeave()
		{	
			ResetLookAt(true);
		}

		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.GrabSwitch)
			{//捕球後すぐにバレでボールを持たせるタイミング
				BaseballBehaviorBall behaviorBall = BallBehavior;
				if (behaviorBall != null)
				{
					// The ball moves to the bare hand on this fielder's throwing side.
					behaviorBall.HoldInBareHand(Context.equipment, Context.behavior.appearanceData.ThrowsType);
				}
			}
			else if(message.message == BaseballEventMessage.MessageType.ThrowBall)
			{//ボールを投げる
				if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_RUNNING_CATCH_ON_BASE) != 0)
				{
					//リレーを待たずに直接TAGに行く可能性のある走者を当たるは脇に投げる
					ThrowTo(targetPosition);
				}
				else
				{
					ConstBaseballCommon.PosId posId = Context.property.ActionList.CurrentThrowingData.m_catchPlayerPosId;
					// The receiver's position is read at the moment of release; a relay target
					// uses the stored relay position instead.
					Vector3 receiverPos = BaseballObjectRepository.Instance.Get(posId.ToRole()).transform.position;
					if(Context.property.ActionList.CurrentThrowingData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay) {
						receiverPos = BaseballPlaybackEngine.Instance.persistentData.CurrentRelayPosition;
					}
					Matrix4x4 transform = Matrix4x4.TRS(Vector3.zero, Quaternion.LookRotation(BaseballObjectRepository.Instance.Get(posId.ToRole()).transform.forward), Vector3.one);
					// throwCatchOffset is rotated by the receiver's facing, so the aim shifts
					// relative to how the receiver stands.
					receiverPos += transform.MultiplyVector(BaseballPlaybackEngine.Instance.persistentData.throwCatchOffset);
					targetPosition = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position, receiverPos);
					if (Context.property.ActionList.CurrentThrowingData.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorSide)
					{
						// A side-error throw ignores the computed aim and goes to the stored
						// SideErrorPosition.
						targetPosition = BaseballPlaybackEngine.Instance.persistentData.SideErrorPosition;
					}
					if (Context.property.ActionList.CurrentThrowingData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Home)
					{// ターゲットがホームならば
						// The relay arrival sound plays only for a throw home when IsHomeIn holds
						// for this at-bat.
						if(BaseballSceneQuery.IsHomeIn(CurrentAtBatData)){
							SeHandler.Play(ConstBaseballSe.Id.ThrowArrivalRelay);
						}
					}
					ThrowTo(targetPosition, Context.property.ActionList.CurrentThrowingData);
				}
				// The camera gets the final aim point from either branch.
				SignalThrowingToCamera( targetPosition );
			}
		}
	}
}
