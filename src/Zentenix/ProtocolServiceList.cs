/*
 * A list of protocol services searched by runtime type, where the first match wins. CheckError
 * reports a non-OK status through the system dialog. An absent service counts as no error.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class ProtocolServiceList : List<Zentenix.ProtocolService.ProtocolServiceBase>
	{
		public ProtocolServiceList()
		{
		}

		/// <summary>
		/// Matches subclasses of T too. Returns null when nothing matches.
		/// </summary>
		public T GetService<T>() where T : Zentenix.ProtocolService.ProtocolServiceBase
		{
			foreach (var service in this)
			{
				if (service is T)
				{
					return service as T;
				}
			}
			return null;
		}

		public ProtocolResponse GetServiceResponse<T>() where T : Zentenix.ProtocolService.ProtocolServiceBase
		{
			foreach (var service in this)
			{
				if (service is T)
				{
					return service.responseObject;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns true after showing the server error dialog with the status code. Returns false
		/// when no T service is present or its status is OK.
		/// </summary>
		public bool CheckError<T>() where T : Zentenix.ProtocolService.ProtocolServiceBase
		{
			var service = GetService<T>();
			if (service != null && service.statusCode != ProtocolStatusCode.OK)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError((int)service.statusCode);
				return true;
			}
			return false;
		}
	}
}
