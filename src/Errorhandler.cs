/*
 * Declares a delegate type that takes no arguments and returns nothing.
 */
namespace Zentenix.ProtocolService
{
	public delegate void ErrorHandler();
}
