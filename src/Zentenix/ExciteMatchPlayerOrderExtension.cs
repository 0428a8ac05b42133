using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>The spec of a player in an excite match order (param.GetPlayerSpec()).</summary>
	public static class ExciteMatchPlayerOrderExtension
	{
		/// <summary>The card's spec, or the original player's spec when there is no card id; null when neither is set.</summary>
		public static PlayerSpec GetPlayerSpec(this ExciteMatchPlayerOrder order)
		{
			return MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(order.playerCardId, order.originalPlayerId);
		}
	}
}
