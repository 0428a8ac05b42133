/*
 * Event argument type that carries no data and has only a parameterless constructor.
 */
namespace Zentenix
{
	public class AppUIEventArgs
	{
		public AppUIEventArgs()
		{

		}
	}
}
