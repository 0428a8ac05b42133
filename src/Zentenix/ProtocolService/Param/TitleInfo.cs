/*
 * Links a title id to an MvpPlayer, a performance number and a commentId string.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	
	[Serializable]
	public class TitleInfo
	{
		public int titleId;
		public MvpPlayer playerInfo;
		public double performance;
		public string commentId;
	}
}
