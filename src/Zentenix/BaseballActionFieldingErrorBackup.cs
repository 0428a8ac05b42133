/*
 * Sends a backup fielder running to where the ball ends up after an over-throw error, and switches
 * to Catch once within 5 units of that point.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// bobbleした選手を代わりをする野手
	/// </summary>
	public class BaseballActionFieldingErrorBackup : BaseballActionState
	{
		Vector3 targetPosition;

		public BaseballActionFieldingErrorBackup()
		{

		}

		public override void OnEnter()
		{
			if (CurrentAtBatData.IsErrorThrowOver)
			{
				targetPosition = BaseballPlaybackEngine.Instance.persistentData.OverErrorPosition;
				if (Context.behavior.role == ConstBaseballScene.Role.Left)
				{
					// For the Left role, the start position is first pushed 1.8 times the
					// flattened direction toward the error point.
					float scale = 1.8f;	//FBXの上で歩く距離を1.0として、身長による補正を含む倍率を計算
					Vector3 direction = Vector3Utility.FlattenDirection(Context.transform.position, targetPosition);
					Context.transform.position += direction * scale;
				}
			}
			Context.property.SetMoveDestination(targetPosition);
			Context.transform.LookAt(targetPosition);
			animator.CrossFade(ConstAnimatorStateName.FieldingDashLoop, 0.1f);
		}

		public override void OnUpdate(float deltaTime)
		{
			float distance = (targetPosition - Context.transform.position).sqrMagnitude;
			// A squared distance of 25 means a radius of 5 units.
			if (distance < 25.0f)
			{
				ChangeState(BaseballActionState.Catch);
			}
		}

		public override void OnLeave()
		{
		}

		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
		}
	}
}
