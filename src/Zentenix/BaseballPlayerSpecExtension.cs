/*
 * Resolves which side a batter actually hits from. A fixed side is returned as is, while a switch
 * hitter takes the side opposite the throwing hand of the pitcher in the playback engine's current
 * at-bat.
 */
using UnityEngine;




namespace Zentenix
{
	public static class BaseballPlayerSpecExtension
	{
		public static Define.Player.RightAndLeft GetConcreteStrikesType(this global::PlayerSpec spec){
			if (spec.StrikesType != Define.Player.RightAndLeft.BOTH) { return spec.StrikesType; }

			// この投球分の投手打者を取得したいです

			if (BaseballPlaybackEngine.Instance != null && BaseballPlaybackEngine.Instance.baseballSceneData != null) {
				BaseballSceneAtBatData cData = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData;
				if (cData == null || cData.Pitcher == null) { return spec.StrikesType; }
				global::PlayerSpec pitcherSpec = BaseballPlayerSpecProxy.GetPlayerSpec (cData.Pitcher.PersonalInfo);
				// A RIGHT thrower gives LEFT and a LEFT thrower gives RIGHT; any failed lookup
				// along the way leaves the spec's BOTH unchanged.
				if (pitcherSpec != null) {
					if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.RIGHT) {
						return Define.Player.RightAndLeft.LEFT;
					} else if (pitcherSpec.ThrowsType == Define.Player.RightAndLeft.LEFT) {
						return Define.Player.RightAndLeft.RIGHT;
					}
				}
			}
			return spec.StrikesType;
		}
	}
}
