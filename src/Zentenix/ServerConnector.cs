using System;

namespace Zentenix
{
	/// <summary>
	/// Shortcuts for server requests used from several screens: starts the request and hands the
	/// finished service (with its response) to the callback; the returned service can be waited for.
	/// </summary>
	public class ServerConnector : MonoBehaviourSingleton<ServerConnector>
	{
		/// <summary>Item acquisition info (e.g. the comeback bonus and its times).</summary>
		public ProtocolService.GetItemAcquisitionInfo GetItemAcquisitionInfo(Action<ProtocolService.GetItemAcquisitionInfo> onEnd)
		{
			var service = new ProtocolService.GetItemAcquisitionInfo();
			service.onReceiveResponse += (s) => {
				if (onEnd != null)
				{
					onEnd(s as ProtocolService.GetItemAcquisitionInfo);
				}
			};
			ProtocolManager.Request(service);
			return service;
		}
	}
}
