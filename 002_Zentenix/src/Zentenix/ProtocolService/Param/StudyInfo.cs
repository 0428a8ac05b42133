namespace Zentenix.ProtocolService.Param
{
	using System;
	
	/// <summary>
	/// A study place together with its status code.
	/// </summary>
	[Serializable]
	public class StudyInfo
	{
		public int placeId;
		public int status;
	}
}
