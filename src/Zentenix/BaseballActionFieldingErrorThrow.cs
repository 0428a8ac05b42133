/*
 * After a fielding error, picks the throw target on entry and throws there when the clip's
 * ThrowBall event arrives, also telling the camera; OnUpdate changes no state.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	/// <summary>
	/// フィールディングエラーの時
	/// </summary>
	public class BaseballActionFieldingErrorThrow : BaseballActionState
	{
		Vector3 targetPosition;

		public BaseballActionFieldingErrorThrow()
		{
		}

		public override void OnEnter()
		{
			// The target depends on the fielder's position at entry, so movement during the clip
			// does not change it.
			targetPosition = Context.property.ActionList.GetThrowingTargetPosition(Context.transform.position);
			int nameHash = ConstAnimatorStateName.FieldingSharedErrorThrow;
			animator.CrossFade(nameHash, 0.1f);
		}

		public override void OnUpdate(float deltaTime)
		{
		}

		public override void OnLeave()
		{
		}

		public override void ReceiveEventMessage(BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.ThrowBall)
			{
				ThrowTo(targetPosition);
				SignalThrowingToCamera(targetPosition);
			}
		}
	}
}
