/*
 * Base for ability panels. The static SetParameters overloads forward one player's data to one or
 * many helpers, and the empty virtual SetData leaves the drawing to subclasses such as
 * UIAbilityBatterHelper.
 */
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define.Player;

namespace Zentenix
{
	/// <summary>
	/// 能力パラメータセット用ヘルパー
	/// </summary>
	public class UIAbilityHelper : MonoBehaviourExtends
	{
		public static void SetParameters(PlayerInfoExtends playerInfoEx, List<UIAbilityHelper> abilityHelpers, CardDefines cardDefines, SpriteStocker paramStocker)
		{
			foreach (var abilityHelper in abilityHelpers)
			{
				abilityHelper.SetData(playerInfoEx, cardDefines, paramStocker);
			}
		}

		public static void SetParameters(PlayerInfoExtends playerInfoEx, UIAbilityHelper abilityHelpers, SpriteStocker paramStocker)
		{
			// Passes null for cardDefines.
			abilityHelpers.SetData(playerInfoEx, null, paramStocker);
		}

		public virtual void SetData(PlayerInfoExtends data, CardDefines cardDefines, SpriteStocker paramIconStocker)
		{
		}
	}
}
