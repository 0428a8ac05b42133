namespace Zentenix.TeamColor
{
	/// <summary>
	/// One team colour frame (slot) of the team: its server id, kind (free / platinum / ticket),
	/// state (0 = open, otherwise locked until its condition is met) and the colour set in it
	/// (teamColorNo, 0 = none). The colour selection writes teamColorNo directly.
	/// </summary>
	public class FrameData
	{
		public long frameId;
		public int teamColorNo;
		public int status;
		public TeamColorFrameType frameType;
		public int restDays;
		public string restDate;
	}
}
