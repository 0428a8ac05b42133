/*
 * Lists build-cost, build-time and YP effect codes, with Dummy as zero.
 */
namespace Zentenix.Event
{
	public enum EffectType
	{
		Dummy = 0,
		BuildCostDownYP = 1,
		BuildCostDownMP = 2,
		BuildTimeDown = 3,
		GetYP = 4,
	}
}
