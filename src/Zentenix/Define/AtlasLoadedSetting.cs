/*
 * Defines a three-value setting, and its lowercase and uppercase members are aliases that share
 * those same values.
 */
namespace Zentenix.Define
{
	//一時的に専用Atlasを使用するためのデータ設定種別
	public class AtlasLoadedSetting
	{
		public enum Settingtype
		{
			Disable		= 0,	//使用しない
			Enable		= 1,	//使用する
			Referlist	= 2,	//リストを参照する
			/// <summary>
			/// Because these are aliases, a switch can't list both Disable and OFF as cases, and
			/// ToString on 0 may return any of the three names.
			/// </summary>
			disable = Disable,
			MODEL = Referlist,
			ON = Enable,
			OFF = Disable,
		}
	}
}
