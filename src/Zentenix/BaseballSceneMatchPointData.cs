/*
 * Holds one match-point event: its type, the inning phase, a count and a point value, plus
 * optionally the team side and roster type it belongs to.
 */
using System;

namespace Zentenix
{
public class BaseballSceneMatchPointData
{
	public ConstBaseballCommon.MatchPointType	Type;
	public ConstBaseballCommon.InningPhase		InningPhase;
	public ConstBaseballCommon.RosterType		RosterType;
	public ConstBaseballCommon.TeamSide		TeamSide;

	public int Count;
	public int Point;
	public BaseballSceneMatchPointData(){}
	public BaseballSceneMatchPointData( ConstBaseballCommon.InningPhase inningPhase, ConstBaseballCommon.MatchPointType type, int count, int point )
	{
		InningPhase	= inningPhase;
		Type	= type;
		Count	= count;
		Point	= point;
		// The shorter constructor marks the event as not tied to a player or team by setting both
		// to None.
		RosterType	= ConstBaseballCommon.RosterType.None;
		TeamSide	= ConstBaseballCommon.TeamSide.None;
	}
	public BaseballSceneMatchPointData( ConstBaseballCommon.InningPhase inningPhase, ConstBaseballCommon.MatchPointType type, int count, int point, ConstBaseballCommon.TeamSide teamSide, ConstBaseballCommon.RosterType rosterType )
	{
		InningPhase		= inningPhase;
		Type		= type;
		Count		= count;
		Point		= point;
		TeamSide		= teamSide;
		RosterType		= rosterType;
	}
}
}
