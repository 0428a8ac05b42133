namespace Zentenix.ProtocolService.Param
{
	using System;
	
	/// <summary>
	/// A study place together with its status code.
	/// </summary>
	[Serializable]
	public class StudyInfo
	{
		/// <summary>Status of a finished stay (0 is a player still abroad).</summary>
		public const int STATUS_DUSE = 1;

		public int placeId;
		public int status;
	}
}
