namespace Zentenix.Define
{
	/// <summary>
	/// プレミアム状態 (isPremium of the team profile response)
	/// </summary>
	public enum PREMIUM_STATUS
	{
		NORMAL = 0,
		PREMIUM = 1,
	}
}
