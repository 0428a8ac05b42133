/*
 * Extension methods that translate an organizer DefensePosition slot into the game's position
 * enums. Fielder slots map to FielderPositionPattern, and pitcher slots map to
 * PitcherPositionPattern and MainPositionType through parallel tables. IsStarter picks out the six
 * starting-rotation slots. Each mapping has a default arm, so a slot from the other group still
 * returns a value rather than failing: fielder conversion of a pitcher slot yields
 * SubstituteInfield, and pitcher conversion of a fielder slot yields Starting.
 */
using Zentenix.EntrustedTeamOrganizationDefines;

namespace Zentenix
{
	public static class EntrustedTeamOrganizationExtension
	{
		/// <summary>
		/// The three outfield slots map to left, center and right fielder, and DH maps to DH.
		/// </summary>
		public static Zentenix.Define.Player.FielderPositionPattern ToFielderPositionPattern(this EntrustedTeamOrganizationExecutor.DefensePosition pos)
		{
			switch (pos)
			{
			case EntrustedTeamOrganizationExecutor.DefensePosition.Catcher:
				return Zentenix.Define.Player.FielderPositionPattern.Catcher;
			case EntrustedTeamOrganizationExecutor.DefensePosition.FirstBaseman:
				return Zentenix.Define.Player.FielderPositionPattern.FirstBaseman;
			case EntrustedTeamOrganizationExecutor.DefensePosition.SecondBaseman:
				return Zentenix.Define.Player.FielderPositionPattern.SecondBaseman;
			case EntrustedTeamOrganizationExecutor.DefensePosition.ThirdBaseman:
				return Zentenix.Define.Player.FielderPositionPattern.ThirdBaseman;
			case EntrustedTeamOrganizationExecutor.DefensePosition.ShortBaseman:
				return Zentenix.Define.Player.FielderPositionPattern.ShortBaseman;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Outfielder_Left:
				return Zentenix.Define.Player.FielderPositionPattern.LeftFielder;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Outfielder_Center:
				return Zentenix.Define.Player.FielderPositionPattern.CenterFielder;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Outfielder_Right:
				return Zentenix.Define.Player.FielderPositionPattern.RightFielder;
			case EntrustedTeamOrganizationExecutor.DefensePosition.DH:
				return Zentenix.Define.Player.FielderPositionPattern.DH;
			// All five bench slots collapse to the same SubstituteInfield pattern, so the result
			// cannot show which bench slot a player came from.
			case EntrustedTeamOrganizationExecutor.DefensePosition.Bench_1:
				return Zentenix.Define.Player.FielderPositionPattern.SubstituteInfield;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Bench_2:
				return Zentenix.Define.Player.FielderPositionPattern.SubstituteInfield;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Bench_3:
				return Zentenix.Define.Player.FielderPositionPattern.SubstituteInfield;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Bench_4:
				return Zentenix.Define.Player.FielderPositionPattern.SubstituteInfield;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Bench_5:
				return Zentenix.Define.Player.FielderPositionPattern.SubstituteInfield;
			// Reached by pitcher slots and any other unlisted value, so a SubstituteInfield result
			// alone does not show that the slot was a bench slot.
			default:
				return Zentenix.Define.Player.FielderPositionPattern.SubstituteInfield;
			}
		}

		public static Zentenix.Define.Player.PitcherPositionPattern ToPitcherPositionPattern(this EntrustedTeamOrganizationExecutor.DefensePosition pos)
		{
			switch (pos)
			{
			// The six starter slots share Starting and the three middle slots share MiddleRelief,
			// while Closer and SetUpper each get their own pattern.
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_1:
				return Zentenix.Define.Player.PitcherPositionPattern.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_2:
				return Zentenix.Define.Player.PitcherPositionPattern.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_3:
				return Zentenix.Define.Player.PitcherPositionPattern.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_4:
				return Zentenix.Define.Player.PitcherPositionPattern.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_5:
				return Zentenix.Define.Player.PitcherPositionPattern.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_6:
				return Zentenix.Define.Player.PitcherPositionPattern.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Middle_1:
				return Zentenix.Define.Player.PitcherPositionPattern.MiddleRelief;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Middle_2:
				return Zentenix.Define.Player.PitcherPositionPattern.MiddleRelief;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Middle_3:
				return Zentenix.Define.Player.PitcherPositionPattern.MiddleRelief;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Closer:
				return Zentenix.Define.Player.PitcherPositionPattern.Closer;
			case EntrustedTeamOrganizationExecutor.DefensePosition.SetUpper:
				return Zentenix.Define.Player.PitcherPositionPattern.Setupman;
			// Fielder and bench slots land here and come back as Starting, the same as a real
			// starter; IsStarter is what tells them apart.
			default:
				return Zentenix.Define.Player.PitcherPositionPattern.Starting;
			}
		}

		/// <summary>
		/// Same slot grouping as ToPitcherPositionPattern but producing MainPositionType, so the
		/// two switches have to stay in step when slots are added.
		/// </summary>
		public static Zentenix.Define.Player.MainPositionType ToMainPositionType(this EntrustedTeamOrganizationExecutor.DefensePosition pos)
		{
			switch (pos)
			{
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_1:
				return Zentenix.Define.Player.MainPositionType.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_2:
				return Zentenix.Define.Player.MainPositionType.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_3:
				return Zentenix.Define.Player.MainPositionType.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_4:
				return Zentenix.Define.Player.MainPositionType.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_5:
				return Zentenix.Define.Player.MainPositionType.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_6:
				return Zentenix.Define.Player.MainPositionType.Starting;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Middle_1:
				return Zentenix.Define.Player.MainPositionType.MiddleRelief;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Middle_2:
				return Zentenix.Define.Player.MainPositionType.MiddleRelief;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Middle_3:
				return Zentenix.Define.Player.MainPositionType.MiddleRelief;
			case EntrustedTeamOrganizationExecutor.DefensePosition.Closer:
				return Zentenix.Define.Player.MainPositionType.Closer;
			case EntrustedTeamOrganizationExecutor.DefensePosition.SetUpper:
				return Zentenix.Define.Player.MainPositionType.Setupman;
			// As in the pitcher mapping, non-pitcher slots default to Starting.
			default:
				return Zentenix.Define.Player.MainPositionType.Starting;
			}
		}

		/// <summary>
		/// True only for Starter_1 through Starter_6; relievers, closer, set-up and all fielder
		/// slots return false.
		/// </summary>
		public static bool IsStarter(this EntrustedTeamOrganizationExecutor.DefensePosition pos)
		{
			switch (pos)
			{
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_1:
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_2:
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_3:
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_4:
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_5:
			case EntrustedTeamOrganizationExecutor.DefensePosition.Starter_6:
				return true;
			default:
				return false;
			}
		}
	}
}
