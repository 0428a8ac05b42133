/*
 * Enumerates four event kinds: going to main or shop, and two card double-clicks.
 */
namespace Zentenix
{
	public enum ExtendContractEventType
	{
		GoToMain = 0,
		GoToShop = 1,
		DoubleClickMiniCard = 2,
		DoubleClickManagerCard = 3,
	}
}
