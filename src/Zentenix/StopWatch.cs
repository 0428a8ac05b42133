using UnityEngine;
using System.Diagnostics;
using Zentenix;

namespace Zentenix
{
	/// <summary>
	/// Timing hooks with empty bodies.
	/// </summary>
	public class StopWatch
	{
		/// <summary>
		/// Conditional removes calls to these methods, including their argument evaluation, unless
		/// ZENTENIX_DEBUG is defined.
		/// </summary>
		[Conditional("ZENTENIX_DEBUG")]
		public static void Start(string key)
		{
		}

		[Conditional("ZENTENIX_DEBUG")]
		public static void Stop(string key)
		{
		}
	}
}
