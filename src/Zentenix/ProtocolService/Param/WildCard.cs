/*
 * Serializable param string with its int type and long id.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using UnityEngine;
	
	[Serializable]
	public class WildCard
	{
		public string param;
		public int paramType;
		public long paramId;
	}
}
