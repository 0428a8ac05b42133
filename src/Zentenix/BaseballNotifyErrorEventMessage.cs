/*
 * Builds the NotifyError event, holding the throwing record of the throw that turns into an error.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	// エラーを通知する
	public class BaseballNotifyErrorEventMessage : BaseballEventMessage
	{
		public BaseballSceneFielderThrowingInfoRawData info;	// エラーになる送球の情報

		public BaseballNotifyErrorEventMessage(BaseballSceneFielderThrowingInfoRawData data) : base(BaseballEventMessage.MessageType.NotifyError)
		{
			this.info = data;
		}
	}
}
