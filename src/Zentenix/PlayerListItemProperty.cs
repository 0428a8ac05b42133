/*
 * Wraps a player's server info for list items. Assigning a non-null Info rebuilds InfoEx, Spec and
 * the Param summary of six capability sums, which are stored as batter or pitcher values depending
 * on the player type.
 */
using System;

namespace Zentenix
{
	[Serializable]
	public class PlayerListItemProperty
	{
		public PlayerListItemProperty(ProtocolService.Param.PlayerInfo info)
		{
			Info = info;
		}

		Zentenix.ProtocolService.Param.PlayerInfo _info;
		public Zentenix.ProtocolService.Param.PlayerInfo Info
		{
			get
			{
				return _info;
			}
			set
			{
				// The field is set before UpdateInfo runs, because UpdateInfo reads Info rather
				// than its argument; a null value keeps the earlier derived data.
				_info = value;
				if (value != null)
				{
					UpdateInfo(value);
				}
			}
		}

		/// <summary>
		/// NonSerialized, so Spec and InfoEx are not restored by serialization; only setting Info
		/// rebuilds them.
		/// </summary>
		[NonSerialized]
		public PlayerSpec Spec;
		[NonSerialized]
		public PlayerInfoExtends InfoEx;
		public bool FirstTeam;
		public bool RegisteredRental;

		public ParameterCollection Param = new ParameterCollection();

		[Serializable]
		public class ParameterCollection
		{
			public bool IsBatter;

			[Serializable]
			public class BatterParameter
			{
				public int NiceHit;
				public int LongHit;
				public int Running;
				public int Bunt;
				public int Defense;
				public int Spirit;
			}
			public BatterParameter Batter = new BatterParameter();

			[Serializable]
			public class PitcherParameter
			{
				public int BallSpeed;
				public int BallPower;
				public int BallControl;
				public int BreakingBall;
				public int Physical;
				public int Spirit;
			}
			public PitcherParameter Pitcher = new PitcherParameter();
		}

		private void UpdateInfo(ProtocolService.Param.PlayerInfo info)
		{
			InfoEx = new PlayerInfoExtends(info);
			Spec = PlayerInfoExtends.GetPlayerSpec(info);

			// Type 1 fills Batter and any other value fills Pitcher, while the other group keeps
			// its earlier values. playerCapabilities needs at least six entries; index 2, for
			// example, becomes Running for a batter and BallControl for a pitcher.
			Param.IsBatter = Info.type == 1;
			if (Param.IsBatter)
			{
				Param.Batter.NiceHit = InfoEx.playerCapabilities[0].CapabilitySum;
				Param.Batter.LongHit= InfoEx.playerCapabilities[1].CapabilitySum;
				Param.Batter.Running = InfoEx.playerCapabilities[2].CapabilitySum;
				Param.Batter.Bunt = InfoEx.playerCapabilities[3].CapabilitySum;
				Param.Batter.Defense = InfoEx.playerCapabilities[4].CapabilitySum;
				Param.Batter.Spirit = InfoEx.playerCapabilities[5].CapabilitySum;
			}
			else 
			{
				Param.Pitcher.BallSpeed = InfoEx.playerCapabilities[0].CapabilitySum;
				Param.Pitcher.BallPower = InfoEx.playerCapabilities[1].CapabilitySum;
				Param.Pitcher.BallControl = InfoEx.playerCapabilities[2].CapabilitySum;
				Param.Pitcher.BreakingBall = InfoEx.playerCapabilities[3].CapabilitySum;
				Param.Pitcher.Physical = InfoEx.playerCapabilities[4].CapabilitySum;
				Param.Pitcher.Spirit = InfoEx.playerCapabilities[5].CapabilitySum;
			}
		}
	}
}
