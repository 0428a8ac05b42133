namespace Zentenix.Define.Player
{
	public enum PitchingFormType
	{
		/// <summary>
		/// Explicit numbers keep the gaps, for example 1 to 9 and 28 to 96, so a new form needs its
		/// own explicit value.
		/// </summary>
		PitchingForm_000 = 0,
		PitchingForm_001 = 1,
		PitchingForm_009 = 9,
		PitchingForm_010 = 10,
		PitchingForm_018 = 18,
		PitchingForm_019 = 19,
		PitchingForm_027 = 27,
		PitchingForm_028 = 28,
		PitchingForm_096 = 96,
		PitchingForm_097 = 97,
		PitchingForm_102 = 102,
		PitchingForm_103 = 103,
		PitchingForm_108 = 108,
		PitchingForm_109 = 109,
		PitchingForm_114 = 114,
		PitchingForm_115 = 115,
		
	}
}
