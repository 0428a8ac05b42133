/*
 * Dispatch tables that map a message type, or a type and role pair, to a handler; Call runs the
 * handler if one is registered and does nothing otherwise.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Zentenix.Baseball;
using Zentenix.Define.Player;

namespace Zentenix
{
	/// <summary>
	/// メッセージを受けて来たときの内容
	/// </summary>
	public class BaseballMessageResponse : Dictionary<BaseballEventMessage.MessageType, System.Action<BaseballEventMessage>>
	{
		public void Call(BaseballEventMessage message){
			if(ContainsKey(message.message)){
				this[message.message](message);
			}
		}
	}

	/// <summary>
	/// メッセージを受けて来たときの内容
	/// </summary>
	public class BaseballMultiMessageResponse : MultiDictionary<BaseballEventMessage.MessageType, ConstBaseballScene.Role, System.Action<BaseballEventMessage>>
	{
		public void Call(BaseballEventMessage message, ConstBaseballScene.Role role){
			if(ContainsKey(message.message, role)){
				// Both the message type and the receiving role must match a registered entry.
				this[message.message, role](message);
			}
		}
	}
}
