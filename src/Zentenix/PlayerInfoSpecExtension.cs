using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>The spec of a player, called on the player's data (info.GetPlayerSpec()).</summary>
	public static class PlayerInfoSpecExtension
	{
		/// <summary>Same as PlayerInfoExtends.GetPlayerSpec: the original player's spec for an original player.</summary>
		public static PlayerSpec GetPlayerSpec(this PlayerInfo info)
		{
			return PlayerInfoExtends.GetPlayerSpec(info);
		}
	}
}
