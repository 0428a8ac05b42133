/*
 * Extends the generic state machine for field figures so event messages reach the current state; a
 * current state that is not a BaseballActionState gets nothing.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 俳優の行動ステートマシーン.
	/// </summary>
	public class BaseballActionStateMachine : FiniteStateMachine<BaseballActionMonoBehavior>
	{
		/// <summary>
		/// 送信されてきたメッセージと現在の状態を元に処理をする.
		/// </summary>
		/// <param name="message">Message.</param>
		public void ReceiveEventMessage(BaseballEventMessage message) {
			var state = this.currentState as BaseballActionState;
			if(state != null) {
				state.ReceiveEventMessage(message);
			}
		}
	}
}
