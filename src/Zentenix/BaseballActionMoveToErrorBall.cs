/*
 * Chases a loose ball after an error. OnEnter plays the dash clip, sets the move destination to
 * the ball's transform and faces the ball. OnUpdate turns toward the ball's current position at a
 * limited rate and switches to CatchErrorBall once the fielder is within the passball fielding
 * radius on the ground plane.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// バックアップ(逸球)へ移動
	/// </summary>
	public class BaseballActionMoveToErrorBall : BaseballActionState
	{
		public BaseballActionMoveToErrorBall ()
		{

		}
		
		public override void OnEnter ()
		{
			animator.CrossFade(ConstAnimatorStateName.FieldingDash, 0.1f);

			GameObject ball = BallBehavior.Target;
			Context.property.SetMoveDestination(ball.transform);
			
			Vector3 ballPos = ball.transform.position;
			// Using the fielder's own height keeps LookAt from tilting the body.
			ballPos.y = Context.transform.position.y;
			
			Context.transform.LookAt(ballPos);
		}

		public override void OnUpdate (float deltaTime)
		{
			BaseballFieldingParameter.PassballFieldingData passballFieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.passballFieldingData;
			Vector3 targetPosition = BallBehavior.WorldPosition;

			Vector3 position = Context.transform.position;

			Vector3 directionToTarget = Vector3Utility.FlattenDirection(position, targetPosition);

			// MoveTowards limits how far the facing direction can change each frame to
			// rotationSpeed × deltaTime.
			Vector3 angle = Vector3.MoveTowards(Context.transform.forward, directionToTarget, passballFieldingData.rotationSpeed * deltaTime);
			Context.transform.rotation = Quaternion.LookRotation(angle);

			float sqrMagnitude = passballFieldingData.magnitude * passballFieldingData.magnitude;
			
			Vector3 distance = targetPosition - position;
			distance.y = 0f;
			//目的地に着いた場合
			if (distance.sqrMagnitude <= sqrMagnitude) {
					ChangeState(BaseballActionState.CatchErrorBall);
			}
		}

		public override void OnLeave ()
		{

		}
	}
}
