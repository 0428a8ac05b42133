/*
 * Defines one hair color value, Black, whose underlying integer is zero.
 */
namespace Zentenix.Define.Manager
{
	public enum Haircolortype
	{
		Black,			//基本髪色_黒
	}
}
