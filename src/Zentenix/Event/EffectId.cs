/*
 * Lists kinds of effect as fixed integer codes, with Dummy as zero.
 */
namespace Zentenix.Event
{
	public enum EffectId
	{
		Dummy = 0,
		BallClubParam = 1,
		PlayerParam = 2,
		GetItem = 3,
		Scout = 4,
		Skill = 5,
		Support = 6,
		TeamPractice = 7,
		StudyAbroad = 8,
		GetAudiences = 9,
		/// <summary>
		/// This name has the value 1 in EffectType.
		/// </summary>
		BuildCostDownYP = 10, // 0x0000000A
		BuildTimeDown = 11, // 0x0000000B
		Login = 12, // 0x0000000C
		GetYP = 13, // 0x0000000D
	}
}
