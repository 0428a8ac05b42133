/*
 * Builds the pitcher's clip override table for one at-bat, mapping each overridden clip name to an
 * asset path. Pitching always adds the P_TRW_WU and P_TRW_SP entries from the player's spec. After
 * that at most one P_AF_ACT entry follows: a steal of first base forces Hold_4_Throw, otherwise
 * the pitch result dispatches to Batted, StrikeOut or HitByPitch. Keeping these paths exclusive
 * matters because Dictionary.Add throws if P_AF_ACT is added twice.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;
using Zentenix.Define;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballAnimationOverridePitcher : IBaseballAnimationOverride
	{
		public BaseballAnimationOverrideClip animationOverrideClip;

		public BaseballAnimationOverridePitcher()
		{
		}

		public Dictionary<string, string> GetPair(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
		{
			Dictionary<string, string> animationOverride = new Dictionary<string, string>();

			Pitching(animationOverride, atbatData);

			ConstBaseballCommon.BaseId stealBaseId = BaseballSceneQuery.GetStealBaseId(atbatData);

			// A steal of first takes priority over the pitch result, and skipping the switch keeps
			// P_AF_ACT from being added a second time.
			if (stealBaseId == ConstBaseballCommon.BaseId.First)
			{
				BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_AF_ACT];

				animationOverride.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.PitcherAfterActType.Hold_4_Throw));
			}
			else
			{
				// Results other than these three, such as a walk, add no P_AF_ACT entry.
				switch (atbatData.PitBatResult)
				{
                    case ConstBaseballScene.PitBatType.Batted:
                        Batted(animationOverride, atbatData);
                        break;

                    case ConstBaseballScene.PitBatType.StrikeOut:
                        StrikeOut(animationOverride, atbatData);
                        break;

					case ConstBaseballScene.PitBatType.HitByPitch:
						HitByPitch(animationOverride, atbatData);
						break;
				}
			}

			return animationOverride;
		}

		/// <summary>
		/// Fills both throw clips from the pitcher's PlayerSpec: a spec path is used verbatim as
		/// the asset path, otherwise PitchingForm1 or PitchingForm2 is converted to a variant index
		/// for GetAssetPath.
		/// </summary>
		private void Pitching(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
			BaseballScenePlayerData pitcher = atbatData.Pitcher;
			PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec(pitcher.PersonalInfo);
			string trwWuAssetPath = spec.PitchingTrwWu;
			string trwSpAssetPath = spec.PitchingTrwSp;

			// An explicit path in the spec wins over the form-based lookup; null and empty strings
			// both fall through to the else branch.
			if (!string.IsNullOrEmpty(trwWuAssetPath))
			{
				BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_TRW_WU];
				dict.Add(animationClip.originalClipName, trwWuAssetPath);
			}
			else
			{
				BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_TRW_WU];
				int pitcherForm = spec.PitchingForm1.ConvertTo();
				dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(pitcherForm));
			}

			if (!string.IsNullOrEmpty(trwSpAssetPath))
			{
				BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_TRW_SP];
				dict.Add(animationClip.originalClipName, trwSpAssetPath);
			}
			else
			{
				BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_TRW_SP];
				int pitcherForm = spec.PitchingForm2.ConvertTo();
				dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(pitcherForm));
			}
		}

        /// <summary>
        /// Chooses the P_AF_ACT variant from the fielding position of the batted ball and the
        /// throwing hand of the live pitcher behaviour in the playback engine's object repository;
        /// if that behaviour is missing, nothing is added.
        /// </summary>
        private void Batted(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
			BaseballBehavior pitcherBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(ConstBaseballScene.Role.Pitcher);

			if (pitcherBehavior != null)
			{
				BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_AF_ACT];
				ConstBaseballCommon.PosId battedPosId = atbatData.BattedResultInfo.BattedBallPosId;

				// The two side groups mirror each other: a right-hander gets Leg_R_Action_2 for
				// First, Second or Right and Leg_R_Action_1 for Third, Shortstop or Left, and a
				// left-hander gets the reverse. Center always uses Leg_Out_1_Action_1, and any
				// other PosId adds no entry.
				switch (battedPosId)
				{
					case ConstBaseballCommon.PosId.First:
					case ConstBaseballCommon.PosId.Second:
					case ConstBaseballCommon.PosId.Right:

						if (pitcherBehavior.appearanceData.ThrowsType == RightAndLeft.RIGHT) dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.PitcherAfterActType.Leg_R_Action_2));
						else dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.PitcherAfterActType.Leg_R_Action_1));
						break;

					case ConstBaseballCommon.PosId.Third:
					case ConstBaseballCommon.PosId.Shortstop:
					case ConstBaseballCommon.PosId.Left:

						if (pitcherBehavior.appearanceData.ThrowsType == RightAndLeft.RIGHT) dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.PitcherAfterActType.Leg_R_Action_1));
						else dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.PitcherAfterActType.Leg_R_Action_2));
						break;

					case ConstBaseballCommon.PosId.Center:

						dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.PitcherAfterActType.Leg_Out_1_Action_1));
						break;
				}
			}
		}

		/// <summary>
		/// Adds a P_AF_ACT override only for a strikeout with NoSwing and no steal base; swinging
		/// strikeouts and steals add nothing here.
		/// </summary>
		private void StrikeOut(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			ConstBaseballCommon.BaseId stealBaseId = BaseballSceneQuery.GetStealBaseId(atbatData);

			if (stealBaseId == ConstBaseballCommon.BaseId.Invalid && atbatData.SwingType == ConstBaseballScene.SwingType.NoSwing)
			{
				// With two or more outs the index is a raw 1 or 2 from team side and hand: Home
				// right-hander 2, Home left-hander 1, Away right-hander 1, Away left-hander 2.
				// Fewer outs use the Computer variant.
				if (atbatData.OutCount >= 2)
				{
					int pitcherForm = 0;
					PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Pitcher.PersonalInfo);

					if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
					{
						pitcherForm = (spec.ThrowsType == RightAndLeft.RIGHT) ? 2 : 1;
					}
					else
					{
						pitcherForm = (spec.ThrowsType == RightAndLeft.RIGHT) ? 1 : 2;
					}

					BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_AF_ACT];
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(pitcherForm));
				}
				else
				{
					BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_AF_ACT];
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.PitcherAfterActType.Computer));
				}
			}
		}

		/// <summary>
		/// Fixed HBP variant, reached only when GetPair found no steal of first.
		/// </summary>
		private void HitByPitch(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.P_AF_ACT];

			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.PitcherAfterActType.HBP));
		}
	}
}
