/*
 * Login sequence step identifiers, numbered 0 to 4 in declaration order.
 */
namespace Zentenix.LoginNew.Sequence
{
	public enum Sequences
	{
		DebugLogin = 0,
		Logo,
		VersionCheck,
		AssetDownload,
		Title,
	}
}
