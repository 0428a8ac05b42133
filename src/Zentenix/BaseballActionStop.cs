/*
 * Keeps a fielder idle while waiting for a ball. Its only reaction is to a ContactBall message,
 * routed through a BaseballMessageResponse table, which switches to the Catch state.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 守備時、捕球待機
	/// </summary>
	public class BaseballActionStop : BaseballActionState
	{
		private BaseballMessageResponse messageResponse = new BaseballMessageResponse();

		public BaseballActionStop ()
		{
			// if hit ball, try to grab.
			messageResponse.Add(BaseballEventMessage.MessageType.ContactBall, ResponseContactBall);
		}
		
		public override void OnEnter ()
		{

		}

		public override void OnUpdate (float deltaTime)
		{

		}
		
		public override void OnLeave ()
		{

		}

		public override void ReceiveEventMessage (BaseballEventMessage message)
		{
			messageResponse.Call(message);
		}

		private void ResponseContactBall(BaseballEventMessage message)
		{
			if (message.message == BaseballEventMessage.MessageType.ContactBall) {
				ChangeState(BaseballActionState.Catch);
			}
		}
	}
}
