/*
 * Wraps a TeamColorFrameParam with a status, restDays and a restDate string.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TeamColorFrameInfo
	{
		public TeamColorFrameParam param;
		public int status;
		public int restDays;
		public string restDate;
	}
}
