/*
 * Fills a row of ability gauges from a player's capabilities. The static entry pairs the i-th
 * gauge and optional label with the i-th capability, and each gauge's SetData draws two bar values
 * plus the rank and title.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// かんたん作成ゲージ設定用関数
	/// </summary>
	public class OriginalPlayerGaugeHelper : UIGaugeHelper
	{
		public static void SetGaugeParameters(PlayerInfoExtends playerInfoEx, int playerType, SpriteStocker paramStocker, List<UIGaugeHelper> gauges, List<UILabel> upLabels = null)
		{
			// Labels are optional. When labels are given, upLabels must have at least as many
			// entries as gauges, and playerCapabilities must always have at least that many. Each
			// gauge must be an OriginalPlayerGaugeHelper, or the cast yields null.
			var hasUpLabel = !upLabels.IsNullOrEmpty();
			var i = 0;
			foreach (var gauge in gauges)
			{
				var capability = playerInfoEx.playerCapabilities[i];
				(gauge as OriginalPlayerGaugeHelper).SetData(capability, playerType, paramStocker);

				// 数値表示
				if (hasUpLabel)
				{
					string label;
					if (capability.CapabilityDifference > 0)
					{
						// A positive difference shows the addition text followed by the number;
						// for example, 5 becomes that text plus "5". Zero or a negative difference
						// falls to the hyphen.
						label = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_ADDITION) + capability.CapabilityDifference.ToString();
					}
					else
					{
						label = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_HYPHEN); // 差分がない場合は「－」で表示
					}

					upLabels[i].text = label;
				}

				i++;
			}
		}

		public void SetData(PlayerInfoExtends.PlayerCapability capability, int playerType, SpriteStocker paramStocker)
		{
			if (gaugeList != null && gaugeList.Count > 0)
			{
				this.SetGaugeValue(0, capability.playerParam.paramBase);								// レベル無効値
				this.SetGaugeValue(1, capability.playerParam.paramBase + capability.playerParam.paramOther);	// レベル有効値
			}

			// This runs even when gaugeList is empty, so the rank and title still update when
			// there are no bars.
			ShowRankAndTitle(playerType, capability.CapabilitySum, paramStocker);
		}
	}
}
