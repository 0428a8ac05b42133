using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix.Define.Support
{
	public class SupportCenterInfo
	{
		public SupportCenterInfo()
		{
		}

		/// <summary>
		/// Copy constructor: the condition list is copied, but spec still refers to the same
		/// object.
		/// </summary>
		public SupportCenterInfo(SupportCenterInfo p)
		{
			this.spec = p.spec;
			this.progress = new List<PreparationCondition>(p.progress);
		}

		public global::SupportCenterLevelSpec spec;

		public List<PreparationCondition> progress;
	}
}
