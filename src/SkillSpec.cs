/// <summary>
/// Serializable row for one skill. It begins with its ids, type, rank, series, sub-series and name,
/// followed by one int level for each batter, fielder and pitcher attribute. The pitch variety
/// level appears both as PitchesVarietyLv and as ten numbered slots, PitchesVarietyLv1 to
/// PitchesVarietyLv10, each its own field. The Create, Game and Pay ints that close the row are
/// also stored in SkillSpecList assets.
/// </summary>
[System.Serializable]
public class SkillSpec
{
	public int SkillId;

	public int ItemId;

	public int Type;

	public int Rank;

	public int Series;

	public int SubSeries;

	public string Name;

	public int BatterEmotionalStrengthLv;

	public int HitLv;

	public int RightHitLv;

	public int LeftHitLv;

	public int LongHitLv;

	public int RunLv;

	public int RunningLv;

	public int RunTechnologyLv;

	public int BuntLv;

	public int CatchLv;

	public int ShoulderLv;

	public int PitchingLv;

	public int ReactionLv;

	public int CatcherReactionLv;

	public int FirstReactionLv;

	public int SecondReactionLv;

	public int ThirdReactionLv;

	public int ShortstopReactionLv;

	public int OutfieldReactionLv;

	public int CatcherLeadLv;

	public int DefenseLv;

	public int PitcherEmotionalStrengthLv;

	public int PhysicalStrengthLv;

	public int BallSpeedLv;

	public int BallPowerLv;

	public int BallControlLv;

	public int PitchesVarietyLv;

	public int PitchesVarietyLv1;

	public int PitchesVarietyLv2;

	public int PitchesVarietyLv3;

	public int PitchesVarietyLv4;

	public int PitchesVarietyLv5;

	public int PitchesVarietyLv6;

	public int PitchesVarietyLv7;

	public int PitchesVarietyLv8;

	public int PitchesVarietyLv9;

	public int PitchesVarietyLv10;

	public int PitcherReactionLv;

	public int Create;

	public int Game;

	public int Pay;
}
