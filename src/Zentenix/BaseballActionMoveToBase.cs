/*
 * Runs a fielder toward a base they are covering and decides on arrival whether to catch there or
 * wait. For a running catch, it prepares fieldingSetting for CatchOnBase and scales the animation
 * speed so the dash plus the grab fits the scene's remaining time. Otherwise it skips the fielder
 * ahead along the path so that arrival lines up with the ball. OnEnter also raises the
 * BaseCovering signal that Catch reads and WaitOnBase clears.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// 守備時、ベース付近へ移動
	/// </summary>
	public class BaseballActionMoveToBase : BaseballActionState
	{
		private Vector3 targetDir;
		private float sqrMagnitude;

		public BaseballActionMoveToBase ()
		{

		}
		
		public override void OnEnter ()
		{
			Vector3 position2D = Context.property.MoveDestination2D;
			Context.transform.LookAt(position2D);

			targetDir = Vector3Utility.FlattenDirection(Context.transform.position, Context.property.MoveDestination);
			float magnitude = Vector3Utility.FlattenMagnitude(Context.transform.position, Context.property.MoveDestination);

			if (BaseballSceneQuery.IsRunningCatchOnBase(CurrentAtBatData, Context.behavior.role)) {
				// Resetting the play time lets CatchOnBase compute its remaining time from the
				// start of this run.
				Context.m_fPlayTime = 0;
				// catching with a grab.
				BaseballAnimationEventInfoList.EventInfo eventInfoCatch = GetEventInfo(ConstAnimatorStateName.FieldingCatchAct);
				float eventFireSecondsCatch = 0.0f;
				if (eventInfoCatch != null) {
					// calc timing to fire event(GrabBall).
					eventFireSecondsCatch = EventFireSeconds(
						ConstAnimatorStateName.FieldingCatchAct, BaseballEventMessage.MessageType.GrabBall);
					
					Context.property.fieldingSetting.stateNameHash = ConstAnimatorStateName.FieldingCatchAct;
					Context.property.fieldingSetting.duration = 0.05f;
					Context.property.fieldingSetting.normalizedTime = 0.0f;

					float touchBaseSeconds = EventFireSeconds(ConstAnimatorStateName.FieldingCatchAct, BaseballEventMessage.MessageType.TouchBase);
					// tweak.
					if (touchBaseSeconds < Mathf.Epsilon) {
						touchBaseSeconds = eventFireSecondsCatch;
					}

					// For example, a touch at 0.4 s in a 0.8 s clip gives 0.5.
					Context.property.fieldingSetting.basetouchNormalizedTime = touchBaseSeconds / eventInfoCatch.length;
				}
				
				// calc remaining seconds.
				float baseScenePlayingTime = BaseballPlaybackEngine.Instance.persistentData.
					currentPrecompiledData.playtimeData.TotalPlayingSeconds - 
						BaseballPlaybackEngine.Instance.persistentData.currentPrecompiledData.waitTimeToChangeFieldingScene;
				
				// calc distance.
				float runningSpeed = 8.8f;
				// Dash time assumes a fixed 8.8 units per second.
				float dashTime = magnitude / runningSpeed;
				float remainingSeconds = dashTime + eventFireSecondsCatch;
				
				if (baseScenePlayingTime > Mathf.Epsilon) {
					// For example, distance 17.6 gives a 2 s dash plus a 0.5 s grab; 2.5 s over a
					// 5 s scene gives speed 0.5. When the scene time is not positive, runningSpeed
					// keeps its previous value.
					Context.property.runningSpeed = remainingSeconds / baseScenePlayingTime;
				}

				SetAnimationSpeed(Context.property.runningSpeed);

				// set look at.
				if (CurrentAtBatData.fielderThrowingInfoList.Count > 0) {
					SetLookAt(CurrentAtBatData.fielderThrowingInfoList[0].m_throwPlayerPosId);
				}
			} else {
				// dash by pseudo movement.
				float ballReachSeconds = BaseballPlaybackEngine.Instance.persistentData.ToFielderReachSeconds;
				float playerReachSeconds =
					magnitude / BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.dashMovementInSecond;

				// delay when the first catch is an error or made by another player.
				if (CurrentAtBatData.BattedResultInfo.m_battedFieldingResultType == ConstBaseballCommon.BattedFieldingResultType.ErrorCatch) {
					// The ball's arrival is delayed by 1.2 s after an error catch, or by 1.0 s
					// when another fielder makes the first catch.
					ballReachSeconds += 1.2f;
				}
				else if (CurrentAtBatData.fielderThrowingInfoList != null && CurrentAtBatData.fielderThrowingInfoList.Count > 0
					&& CurrentAtBatData.fielderThrowingInfoList[0].m_catchPlayerPosId != Context.behavior.role.ToPosId()) {
					ballReachSeconds += 1.0f;
				}
				
				// good timing.
				if (ballReachSeconds < playerReachSeconds) {
					// For example, with the ball at 2 s and the player at 3 s, the fielder jumps
					// ahead 1 s of dash distance, so the rest of the run takes 2 s.
					float bias = playerReachSeconds - ballReachSeconds;
					Context.transform.position += 
						targetDir * bias * BaseballPlaybackEngine.Instance.fieldingParameter.outfieldFieldingData.dashMovementInSecond;
				}
			}

			animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.0f);
			
			ParameterBank.SetSignal(ParameterBank.Key.BaseCovering);
			
			// The threshold is squared once here for comparison against sqrMagnitude in OnUpdate.
			sqrMagnitude = Mathf.Pow(BaseballPlaybackEngine.Instance.fieldingParameter.relayFieldingData.magnitude, 2);
		}
		
		public override void OnUpdate (float deltaTime)
		{
			Vector3 position2D = Context.property.MoveDestination2D;
			Vector3 currentMoveToDir = position2D - Context.transform.position;
			Context.transform.LookAt(position2D);

			bool arrived = false;
			
			// A negative dot product means the fielder has passed the destination, and that also
			// counts as arrival.
			if (Vector3.Dot(currentMoveToDir, targetDir) < 0.0f) {
				arrived = true;
			} else if (currentMoveToDir.sqrMagnitude <= sqrMagnitude) {
				arrived = true;
			}
			
			if (arrived) {
					if (BaseballSceneQuery.IsRunningCatchOnBase(CurrentAtBatData, Context.behavior.role)) {
						// state transitions catch on base after clean-up.
						
						// clean-up after running.
						ResetLookAt(interpolate: false);
						
						ChangeState(BaseballActionState.CatchOnBase);
					}
					else {
						ChangeState(BaseballActionState.WaitOnBase);
					}
			}
		}
		
		public override void OnLeave ()
		{

		}
	}
}
