/*
 * Jogs the actor toward Context.property.MoveDestination on the ground plane, turning to face it
 * every frame, and switches to Stand on arrival.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballActionJogToPoint : BaseballActionState
	{
		/// <summary>
		/// 移動先決定のmagnitude
		/// </summary>
		private const float sqrMagnitude = 0.25f;

		private Vector3 targetPos;

		public BaseballActionJogToPoint()
		{

		}

		public override void OnEnter()
		{
			animator.CrossFade(ConstAnimatorStateName.FieldingJogLoop, 0.0f);
			targetPos = Context.property.MoveDestination;
			targetPos.y = 0;
			Context.transform.LookAt(targetPos);
		}

		public override void OnUpdate(float deltaTime)
		{
			Vector3 tmppos = targetPos - Context.transform.position;
			tmppos.y = 0;
			Context.transform.LookAt(targetPos);
			// The threshold is a squared distance, so 0.25 means within 0.5 units.
			if (tmppos.sqrMagnitude <= sqrMagnitude)
			{
				ChangeState(BaseballActionState.Stand);
			}
		}

		public override void OnLeave()
		{

		}
	}
}
