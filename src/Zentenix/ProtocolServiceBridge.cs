/*
 * Copies a service's result and status code once at construction. A null service leaves both at 0,
 * and later changes to the service are not reflected.
 */
using UnityEngine;

namespace Zentenix
{
	public class ProtocolServiceBridge
	{
		public Zentenix.ProtocolService.ProtocolServiceBase service = null;
		public int result = 0;
		public int status = 0;

		public ProtocolServiceBridge(Zentenix.ProtocolService.ProtocolServiceBase service)
		{
			this.service = service;

			if (service != null)
			{
				result = service.responseObject.result;
				status = (int)service.statusCode;
			}
		}
	}
}
