/*
 * Defines a delegate type that takes an untyped sender and argument.
 */
namespace Zentenix
{
	public delegate void AppUIEventHandler(object sender, object arg);
}
