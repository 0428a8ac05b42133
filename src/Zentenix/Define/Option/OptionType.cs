/*
 * Option menu entries numbered 0 to 6 in order; CustomerCode is fixed at 7, right after
 * GraphicsSettings.
 */
namespace Zentenix.Define.Option {
	//####################################################################
	//enums
	//####################################################################

	public enum OptionType {
		Sound,
		Support,
		Push,
		DataPassword,
		License,
		CampaignReward,
		GraphicsSettings,
		CustomerCode = 7,
	}
}
