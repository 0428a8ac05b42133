namespace Zentenix.Event
{
	/// <summary>
	/// Codes naming which player stat an event effect raises. Other game data stores these numbers,
	/// so existing values must not be renumbered or reused.
	/// </summary>
	public enum EffectDetailPlayerParamValueType
	{
		/// <summary>
		/// Zero is the default of the enum, so an unset field reads as Dummy.
		/// </summary>
		Dummy = 0,
		RightHit = 1,
		LeftHit = 2,
		BattingEye = 3,
		LongHit = 4,
		Running = 5,
		RunTechnology = 6,
		Bunt = 7,
		Catch = 8,
		Shoulder = 9,
		Pitching = 10, // 0x0000000A
		CatcherLead = 11, // 0x0000000B
		CatcherReaction = 12, // 0x0000000C
		FirstReaction = 13, // 0x0000000D
		SecondReaction = 14, // 0x0000000E
		ThirdReaction = 15, // 0x0000000F
		ShortstopReaction = 16, // 0x00000010
		OutfieldReaction = 17, // 0x00000011
		EmotionalStrengthF = 18, // 0x00000012
		EmotionalStrengthP = 19, // 0x00000013
		PhysicalStrength = 20, // 0x00000014
		BallSpeed = 21, // 0x00000015
		BallPower = 22, // 0x00000016
		BallControl = 23, // 0x00000017
		/// <summary>
		/// The ten pitch slots run 24 to 33 in order; slot n is 23 plus n, e.g. slot 3 is 26.
		/// </summary>
		PitchesVariety1Lv = 24, // 0x00000018
		PitchesVariety2Lv = 25, // 0x00000019
		PitchesVariety3Lv = 26, // 0x0000001A
		PitchesVariety4Lv = 27, // 0x0000001B
		PitchesVariety5Lv = 28, // 0x0000001C
		PitchesVariety6Lv = 29, // 0x0000001D
		PitchesVariety7Lv = 30, // 0x0000001E
		PitchesVariety8Lv = 31, // 0x0000001F
		PitchesVariety9Lv = 32, // 0x00000020
		PitchesVariety10Lv = 33, // 0x00000021
		PitcherReaction = 34, // 0x00000022
	}
}
