/*
 * Carries one row of inning detail as plain serializable fields: runner, player and result text,
 * the out count, both scores with flags for an added score, the team id and logo, and display
 * flags.
 */
using Zentenix.Result;

namespace Zentenix
{
	[System.Serializable]
	public class InningDetailsRecordData
	{
		public string Runner;
		public string PlayerName;
		public string Result;
		public int outCount;
		public int ScoreVisitor;
		public int ScoreHome;
		public bool showSkillIcon;
		public bool isScoreVisitorAdded;
		public bool isScoreHomeAdded;
		public long TeamId;
		public int TeamLogo;
		public bool isPotential;
		public bool isDreamMatch;
		public bool isDreamMatchNpb;
	}
}
