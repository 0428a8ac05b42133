namespace Zentenix.Define
{
	/// <summary>
	/// Rarities a player list checks by name (PlayerInfo.rare), as values of Player.Rarity: the
	/// original (Lo), legend (Le) and special (Ls) cards, and the SP card (Gd), the rarity whose
	/// rebirth is limited by rebirthSpSoulMax.
	/// </summary>
	public enum PlayerRare
	{
		LVRate_Gd = Player.Rarity.SP,
		LVRate_Lo = Player.Rarity.Original,
		LVRate_Le = Player.Rarity.LEGEND,
		LVRate_Ls = Player.Rarity.R_SPECIAL,
	}
}
