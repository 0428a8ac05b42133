/*
 * Lists the categories that tag log output, numbered from zero.
 */
namespace Zentenix
{
	public enum LogTag
	{
		BaseBall = 0,
		Operation = 1,
		Audio = 2,
		Network = 3,
		Scene = 4,
		Resource = 5,
		Team = 6,
	}
}
