/*
 * Pairs a team color's info with optional frame info for a list row; the one-argument constructor
 * leaves FrameInfo null.
 */
using UnityEngine;

using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class TeamColorListItemProperty
	{
	    public TeamColorFrameInfo FrameInfo;
	    public TeamColorInfo Info;
		public TeamColorListItemProperty(TeamColorInfo info)
		{
			Info = info;
		}
		public TeamColorListItemProperty(TeamColorInfo info, TeamColorFrameInfo frameInfo)
		{
			Info = info;
			FrameInfo = frameInfo;
		}
	}
}
