namespace Zentenix.Define.Player
{
	public enum BattingFormType
	{
		BattingForm_000 = 0,
		BattingForm_001 = 1,
		BattingForm_002 = 2,
		BattingForm_003 = 3,
		/// <summary>
		/// Values jump from 3 to 84 and from 87 to 168, so a new form needs its own explicit
		/// number.
		/// </summary>
		BattingForm_084 = 84,
		BattingForm_085 = 85,
		BattingForm_086 = 86,
		BattingForm_087 = 87,
		BattingForm_168 = 168,
		BattingForm_169 = 169,
		BattingForm_170 = 170,
		BattingForm_171 = 171,
	}
}
