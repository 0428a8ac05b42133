/*
 * Announces a CatchThrowingBall event, carrying the role that receives the thrown ball.
 */
using UnityEngine;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

namespace Zentenix
{
	public class BaseballCatchThrowingBallEventMessage : BaseballEventMessage
	{
		public Role receiver;

		public BaseballCatchThrowingBallEventMessage(Role r) : base(BaseballEventMessage.MessageType.CatchThrowingBall)
		{
			receiver = r;
		}
	}
}
