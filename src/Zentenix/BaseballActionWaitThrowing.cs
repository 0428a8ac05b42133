/*
 * Holds the fielder in a stand clip while the BaseCovering signal is on, then switches to Throw.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballActionWaitThrowing : BaseballActionState
	{
		public BaseballActionWaitThrowing()
		{
		}

		public override void OnEnter()
		{
			Vector3 fieldersPosition = Context.transform.position;
			Vector3 direction = Vector3Utility.FlattenDirection(fieldersPosition, Context.property.ThrowingTargetPositionPassball);
			// A negative dot product means the pass-ball target is behind the fielder, so the
			// backward stand clip plays.
			if (Vector3.Dot(direction, Context.transform.forward) < 0)
			{
				animator.CrossFade(ConstAnimatorStateName.FieldingStandNoThrowB, 0.2f);
			}
			else
			{
				animator.CrossFade(ConstAnimatorStateName.FieldingStandNoThrow, 0.2f);
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			if (!ParameterBank.IsSignal(ParameterBank.Key.BaseCovering))
			{
				ChangeState(BaseballActionState.Throw);
			}
		}

		public override void OnLeave()
		{

		}
	}
}
