/*
 * Two game kinds: Pennant is 0 and the default, Excite is 1.
 */
namespace Zentenix.Training
{
	public enum GameType
	{
	    Pennant   = 0,
	    Excite    = 1,
	}
}
