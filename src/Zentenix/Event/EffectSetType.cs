namespace Zentenix.Event
{
	/// <summary>
	/// Kinds of effect sets stored by number in game data; values must stay stable.
	/// </summary>
	public enum EffectSetType
	{
		Dummy = 0,
		GetItem = 1,
		PlayerParameter = 2,
		PlayerRarityUp = 3,
		BattingOrderSence = 4,
		FieldingOrderSence = 5,
		BreakingBall = 6,
		BattingLinkage = 7,
		BatteryFit = 8,
		FatigueHeal = 9,
		Condition = 10, // 0x0000000A
		BallClubPopularity = 11, // 0x0000000B
		PlayerPopularity = 12, // 0x0000000C
		FlashRate = 13, // 0x0000000D
		OriginalPowerHeal = 14, // 0x0000000E
		MpMaxUp = 15, // 0x0000000F
		MpHeal = 16, // 0x00000010
		FanClub = 17, // 0x00000011
		Audience = 18, // 0x00000012
		BuildDiscount = 19, // 0x00000013
		RandomSkill = 20, // 0x00000014
		RandomSkillBoard = 21, // 0x00000015
		RandomTrainingWord = 22, // 0x00000016
	}
}
