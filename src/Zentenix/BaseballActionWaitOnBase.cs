/*
 * Holds a fielder on a base while waiting for a throw and picks the moment to start the catch.
 * OnEnter chooses the idle variant, matches root position and rotation to the destination facing
 * the catch direction, and clears BaseCovering. It also prepares fieldingSetting with the catch or
 * touch clip and that clip's grab time. OnUpdate does nothing until this fielder is the ball's
 * receiver, then branches on the planned catching result.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 守備時、ベース上で送球待機状態(状態遷移のため)
	/// </summary>
	public class BaseballActionWaitOnBase : BaseballActionState
	{
		float eventFireSeconds;
		float eventLength;
		int nameHash;
		bool isTouchPlay;
		/// <summary>
		/// ボールを受けた際に取りこぼすと判断される距離
		/// </summary>
		private float thresholdCannotCatchDistance = 15.0f;

		private Quaternion m_qRotTarget = new Quaternion();

		public BaseballActionWaitOnBase ()
		{

		}
		
		public override void OnEnter ()
		{
			nameHash = ConstAnimatorStateName.FieldingStop;

			// The wait-motion switch is true only for a non-catcher who is the catcher in the
			// first throwing entry.
			if (Context.behavior.role == ConstBaseballScene.Role.Catcher) {
				animator.SetBool(ConstAnimatorParameter.FielderWaitMotionSwitch, false);
			}
			else {
				if (CurrentAtBatData.fielderThrowingInfoList.Count > 0 
				    && CurrentAtBatData.fielderThrowingInfoList[0].m_catchPlayerPosId == Context.behavior.role.ToPosId()) {

					// first will eventually catch it.
					animator.SetBool(ConstAnimatorParameter.FielderWaitMotionSwitch, true);
				}
				else {
					animator.SetBool(ConstAnimatorParameter.FielderWaitMotionSwitch, false);
				}
			}

			animator.CrossFade(nameHash, 0.1f);
			
			Vector3 catchingForward = GetCatchingForward();

			m_qRotTarget = Quaternion.LookRotation(catchingForward);

			// wait!!
			SetMatchTarget(nameHash, delegate(){
				// Position and rotation are both fully weighted, from 0.1 to the end of the clip.
				animator.MatchTarget(Context.property.MoveDestination, 
				                     this.m_qRotTarget , 
				                     AvatarTarget.Root, 
				                     new MatchTargetWeightMask(Vector3.one, 1.0f), 0.1f, 1.0f);
			});

			ParameterBank.ResetSignal(ParameterBank.Key.BaseCovering);
			
			int stateNameHashCatchAct = SelectCatchMotion();

			BaseballAnimationEventInfoList.EventInfo eventInfo = GetEventInfo(stateNameHashCatchAct);
			if (eventInfo != null) {
				// When no event info exists, eventFireSeconds, eventLength and fieldingSetting
				// keep whatever values they already held.
				eventFireSeconds = EventFireSeconds(stateNameHashCatchAct, BaseballEventMessage.MessageType.GrabBall);
				
				eventLength = eventInfo.length;

				Context.property.fieldingSetting.stateNameHash = stateNameHashCatchAct;
				Context.property.fieldingSetting.duration = 0.02f;
				Context.property.fieldingSetting.normalizedTime = 0.0f;
			}
		}

		public override void OnUpdate (float deltaTime)
		{
			if (BallBehavior.Receiver != Context.behavior.role) {
				// blocking.
				return;
			}

			BaseballSceneFielderThrowingInfoRawData currentThrowingData = Context.property.ActionList.CurrentThrowingData;
			ConstBaseballCommon.CatchingResult catchingResult = currentThrowingData.m_catchingResult;
			switch (catchingResult) {
			case ConstBaseballCommon.CatchingResult.CantCatch:
					// check distance to can't catch(just cannot catchOnBase).
					float distance = Vector3Utility.FlattenSqrMagnitude(BallBehavior.WorldPosition, Context.transform.position);
					
					if (distance <= thresholdCannotCatchDistance * thresholdCannotCatchDistance) {
						ChangeState(BaseballActionState.CatchErrorOnBase);
					}
				break;
			case ConstBaseballCommon.CatchingResult.Side:
					// Side checks the remaining time with Role.Invalid, while Ok and ErrorFall
					// pass this fielder's role.
					if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds, ConstBaseballScene.Role.Invalid)) {
						ChangeState(BaseballActionState.CatchOnBase);
					}


				break;
			case ConstBaseballCommon.CatchingResult.Ok:
			case ConstBaseballCommon.CatchingResult.ErrorFall:
				if (BallBehavior.LessReachRemainingSeconds(eventFireSeconds, Context.behavior.role)) {
					if (isTouchPlay) {
						ChangeState(BaseballActionState.TouchPlay);
					}
					else {
						float remainSecondsWithCalibration = BallBehavior.getRemainingSeconds();

						// adjust with remaining.
						if (remainSecondsWithCalibration < eventFireSeconds) {
							// For example, a grab at 0.5 s with 0.3 s left and a 1.0 s clip starts
							// the clip at 0.2, so the grab lands when the ball arrives.
							Context.property.fieldingSetting.normalizedTime = (eventFireSeconds - remainSecondsWithCalibration) / eventLength;
						}

						// CatchOnBase matches position only, so the catch facing is applied here.
						Context.transform.rotation = this.m_qRotTarget;
						
						ChangeState(BaseballActionState.CatchOnBase);
					}
				}
				break;
			default:
				break;
			}
		}
		
		public override void OnLeave ()
		{
			
		}

		private int SelectCatchMotion() {
			// Reset on every entry; a touch play uses the catcher's own touch clip, and other
			// fielders use the shared one.
			isTouchPlay = false;
			
			if (Context.property.ActionList != null) {
				BaseballSceneFielderThrowingInfoRawData data = Context.property.ActionList.CurrentThrowingData;
				if (BaseballSceneQuery.IsTouchPlayToTargetBase(CurrentAtBatData, data.m_targetBaseId)) {
					isTouchPlay = true;
					
					if (Context.behavior.role == ConstBaseballScene.Role.Catcher) {
						return ConstAnimatorStateName.CatcherTouch;
					} else {
						return ConstAnimatorStateName.FieldingSharedTouch;
					}
				}
			}
			
			return ConstAnimatorStateName.FieldingCatchAct;
		}
	}
}
