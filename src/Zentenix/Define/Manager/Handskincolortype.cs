/*
 * Defines a single hand skin color value, Yellow1, equal to zero.
 */
namespace Zentenix.Define.Manager
{
	public enum Handskincolortype
	{
		Yellow1,			//肌の色黄(mHandSkinColor1)
	}
}
