/*
 * Uniform look made of cap, uniform and font ids, cap and uniform colors as int lists, and a
 * single font color.
 */
namespace Zentenix.ProtocolService.Param
{
	using System;
	using System.Collections.Generic;
	
	[Serializable]
	public class UniformInfo  
	{
		public int capId;
		public int uniformId;
		public int teamFontId;
		public List<int> capColor;
		public List<int> uniformColor;
		public int teamFontColor;
		public string teamFontLogo;
		public int npbTeamId;
	}
}
