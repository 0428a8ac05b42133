/*
 * Plays the catch motion for a fielder picking up a loose ball, pulling the glove hand toward the
 * ball. When the clip ends, it picks the next state from the at-bat and action-list data.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// バックアップ(逸球)位置での捕球
	///　※カットマンは何もしない
	/// </summary>
	public class BaseballActionCatchErrorBall : BaseballActionState
	{
		int nameHash;

		public BaseballActionCatchErrorBall ()
		{

		}
		
		/// <summary>
		/// Picks up a loose ball with the glove hand, matched on the horizontal plane only, by 80%
		/// of the clip.
		/// </summary>
		public override void OnEnter ()
		{
			nameHash = ConstAnimatorStateName.FieldingCatch;
			
			animator.CrossFade(nameHash, 0.1f);

			// return the ball.
			AvatarTarget retAvatarTarget = (Context.behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) ? 
				AvatarTarget.LeftHand : AvatarTarget.RightHand;

			// Read once on entry and captured by the delegate, so the match aims at where the ball
			// was then.
			Vector3 ballPos = BallBehavior.WorldPosition;

			SetMatchTarget(nameHash, delegate() {
				animator.MatchTarget(ballPos, Quaternion.identity, retAvatarTarget, new MatchTargetWeightMask(Vector3Utility.plane, 0f), 
				                     0f, 0.8f);
			});
		}

		public override void OnUpdate (float deltaTime)
		{
			if (!IsAnimating(nameHash, 1.0f)) {
				BaseballSceneAtBatData atBatData = CurrentAtBatData;
				if (atBatData.IsWalkOff) {
					SignalNextSceneEvent();
					ChangeState(BaseballActionState.BeLazy);
				}
				else if (ParameterBank.Peek<object>(ParameterBank.Key.BaseCovering, null) != null) {
					Context.property.ThrowingTargetPositionPassball = Context.property.ActionList.CoverPosition;
					ChangeState(BaseballActionState.WaitThrowing);
				}
				else if (Context.property.ActionList.StepNext()) {
					ChangeState(BaseballActionState.Throw);
				}
				else {
					ChangeState(BaseballActionState.StandNoThrow);
				}
			}
		}
		
		public override void OnLeave ()
		{
			InterruptMatchTarget(false);
		}

		public override void ReceiveEventMessage (BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.GrabBall) {
				// Only GrabBall is handled here, and CatchThrowingBall messages are ignored.
				GrabBall(true);
			} 
		}
	}
}
