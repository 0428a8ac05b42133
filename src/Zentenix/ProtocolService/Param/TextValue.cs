/*
 * Serializable pair of an int type and a long value.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TextValue
	{
		public int type;
		public long value;
	}
}
