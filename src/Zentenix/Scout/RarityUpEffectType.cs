namespace Zentenix.Scout
{
	/// <summary>
	/// Index of the effect RarityUpValues.SetEffect shows for a rarity up. The rarity-up challenge
	/// passes its result as the effect (0 failed, 1 succeeded); the usual one is 2, the starting
	/// value of ScoutAnimationManager.bonusEffect, and the festival bonus follows it.
	/// </summary>
	public enum RarityUpEffectType
	{
		ChallengeFailure = 0,
		ChallengeSuccess = 1,
		UsualBonus = 2,
		FestivalBonus = 3,
	}
}
