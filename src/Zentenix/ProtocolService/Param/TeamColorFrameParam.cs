/*
 * Serializable pair that links a frame id to a team color number.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TeamColorFrameParam
	{
		public long frameId;
		public int teamColorNo;
	}
}
