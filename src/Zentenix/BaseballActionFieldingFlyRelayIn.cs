/*
 * After a fly catch, turns the fielder toward a relay target and throws the ball there. OnEnter
 * plays the relay stand clip, chooses the target area and rotates the root to face it. Animation
 * messages then move the ball to the bare hand and throw it, and the end of the clip hands off to
 * BeLazy.
 */
using UnityEngine;
using ConstBaseballScene = Zentenix.Baseball.ConstBaseballScene;

namespace Zentenix
{
	/// <summary>
	/// 捕球後、内野手のみに適応
	/// </summary>
	public class BaseballActionFieldingFlyRelayIn : BaseballActionState
	{
		private Vector3 targetPosition;
		private int nameHash;

		public BaseballActionFieldingFlyRelayIn ()
		{
		}

		public override void OnEnter ()
		{
			nameHash = ConstAnimatorStateName.FieldingStandRelayF;

			// transit

			animator.CrossFade(nameHash, 0.18f);

			// The first baseman relays to the First area; every other role relays to AfterThird.
			ConstBaseballScene.Area area = (Context.behavior.role == ConstBaseballScene.Role.First) ? 
				ConstBaseballScene.Area.First : 
					ConstBaseballScene.Area.AfterThird;

			targetPosition = GetPosition(area);
			Vector3 forward = Vector3Utility.FlattenDirection(Context.transform.position, targetPosition);

			SetMatchTarget(nameHash, delegate(){
				// With a zero position mask and rotation weight 1, only facing is matched, during
				// the first quarter of the clip.
				animator.MatchTarget(Vector3.zero, 
				                     Quaternion.LookRotation(forward), 
				                     AvatarTarget.Root, 
					new MatchTargetWeightMask(Vector3.zero, 1.0f), 0.0f, 0.25f);
			});

			// Camera movement tied to this fielder's role is stopped here.
			TerminateCameraMovement(Context.behavior.role);
		}
		
		public override void OnUpdate (float deltaTime)
		{
			if (!IsAnimating(nameHash, 1.0f)) {
				ChangeState(BaseballActionState.BeLazy);
			}
		}
		
		public override void OnLeave ()
		{

		}
		
		public override void ReceiveEventMessage (BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.GrabSwitch) {
				BaseballBehaviorBall ballBehavior = BallBehavior;
				if (ballBehavior != null)
				{
					ballBehavior.HoldInBareHand(Context.equipment, Context.behavior.appearanceData.ThrowsType);
				}
			}
			else if (message.message == BaseballEventMessage.MessageType.ThrowBall) {
				BaseballBehaviorBall ballBehavior = BallBehavior;
				if (ballBehavior != null)
				{
					Vector3 validTargetPosition = targetPosition;
					// The target height is fixed at 1.0 whatever the area's height.
					validTargetPosition.y = 1.0f;
					
					// calc estimated remaining seconds.
					float distance = Vector3Utility.FlattenMagnitude(validTargetPosition, Context.transform.position);
					// Throw parameters are looked up by flat distance, and their Id is stored on
					// the behavior for boosted throws.
					BaseballThrowingBallParameter.Data data = BaseballPlaybackEngine.Instance.throwingBallParameter.GetData(distance);
					
					// update throwingBallParameterId(for boost throwing ball).
					Context.behavior.throwingBallParameterId = data.Id;
					
					ballBehavior.ThrowTo(validTargetPosition, data.GetMovementParameter(distance), ConstBaseballScene.Role.Invalid);
				}
			}
		}
	}
}
