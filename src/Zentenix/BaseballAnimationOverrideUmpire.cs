/*
 * Builds the plate umpire's clip override table for one at-bat. GetPair first copies the umpire
 * stance from the playback engine's persistent data into umpireStanceType, which the
 * stance-dependent helpers read, so that assignment must stay first. Idle, Stance,
 * FieldingSafeCall and FieldingOutCall always add their entries. The pitch result then adds at
 * most one U_ACT_9 entry (ball, batted, wild pitch, passed ball, uncaught third strike) or one
 * U_CL entry (strikeout, walk, hit by pitch). The switch keeps these exclusive, since
 * Dictionary.Add throws on a repeated clip name.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class BaseballAnimationOverrideUmpire : IBaseballAnimationOverride
	{
		public BaseballAnimationOverrideClip animationOverrideClip;

		/// <summary>
		/// Refreshed at the start of every GetPair call, so helpers see the stance for the current
		/// at-bat.
		/// </summary>
		private ConstBaseballScene.UmpireStanceType umpireStanceType;

		public BaseballAnimationOverrideUmpire()
		{
		}

		public Dictionary<string, string> GetPair(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
		{
			Dictionary<string, string> animationOverride = new Dictionary<string, string>();
			umpireStanceType = BaseballPlaybackEngine.Instance.persistentData.UmpireStanceType;

			Idle(animationOverride, atbatData);
			Stance(animationOverride);

			// Any result not listed here adds neither a U_ACT_9 nor a U_CL override.
			switch (atbatData.PitBatResult)
			{
                case ConstBaseballScene.PitBatType.StrikeOut:
                    StrikeOut(animationOverride, atbatData);
                    break;

				case ConstBaseballScene.PitBatType.Walk:
				case ConstBaseballScene.PitBatType.Intentional:
					ForBall(animationOverride);
					break;

				case ConstBaseballScene.PitBatType.HitByPitch:
					HitByPitch(animationOverride);
					break;

				case ConstBaseballScene.PitBatType.WildPitch:
					WildPitch(animationOverride, precompiledData);
					break;
					
				case ConstBaseballScene.PitBatType.PassedBall:
					PassBall(animationOverride, precompiledData);
					break;
				
				case ConstBaseballScene.PitBatType.UncaughtThirdStrike:
					UncaughtThirdStrike(animationOverride, precompiledData);
					break;

				case ConstBaseballScene.PitBatType.Ball:
                case ConstBaseballScene.PitBatType.Batted:
                    Batted(animationOverride, atbatData);
                    break;
			}

            FieldingSafeCall(animationOverride, atbatData);
            FieldingOutCall(animationOverride, atbatData);

			return animationOverride;
		}

		private void Idle(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
			// The idle variant index comes from BaseballRandom under the "UmpireIdle" tag.
			int assetIndex = BaseballRandom.Range(0, 2, "UmpireIdle");
            BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_ACT];
            dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}

		/// <summary>
		/// Scissor maps to its Define set variant, Slot and SlotSwastika share the slot N_Action
		/// variant, and any other stance keeps index 0.
		/// </summary>
		private void Stance(Dictionary<string, string> dict)
		{
			int assetIndex = 0;

			switch (umpireStanceType)
			{
				case ConstBaseballScene.UmpireStanceType.Scissor:
					assetIndex = (int)ConstBaseballScene.UmpireScissorSetType.Define;
					break;

				case ConstBaseballScene.UmpireStanceType.Slot:
				case ConstBaseballScene.UmpireStanceType.SlotSwastika:
					assetIndex = (int)ConstBaseballScene.UmpireSlotSetType.N_Action;
					break;
			}

			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_SET];
			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}

		/// <summary>
		/// Serves both Ball and Batted results. The initial 5 is always replaced: Scissor takes
		/// Load_Scissors and every other stance the slot LeftFoot_R_Action index.
		/// </summary>
		private void Batted(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_ACT_9];
            int assetIndex = 5;

            if (umpireStanceType == ConstBaseballScene.UmpireStanceType.Scissor)
            {
                assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.Load_Scissors;
            }
            else
            {
                assetIndex = (int)ConstBaseballScene.UmpireSlotAct9Type.LeftFoot_R_Action;
            }

            dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}

		/// <summary>
		/// Walks and intentional walks share this call; Scissor has its own Ball_Scissor variant
		/// and every other stance uses Ball.
		/// </summary>
		private void ForBall(Dictionary<string, string> dict)
        {
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_CL];
			int assetIndex = (int)ConstBaseballScene.UmpireClType.Ball;
			
			if (umpireStanceType == ConstBaseballScene.UmpireStanceType.Scissor)
			{
				assetIndex = (int)ConstBaseballScene.UmpireClType.Ball_Scissor;
			}
			else
			{
				assetIndex = (int)ConstBaseballScene.UmpireClType.Ball;
			}

			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}

		/// <summary>
		/// Same stance split as ForBall, with the Hit and Hit_Scissors variants.
		/// </summary>
		private void HitByPitch(Dictionary<string, string> dict)
		{
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_CL];
			int assetIndex = (int)ConstBaseballScene.UmpireClType.Hit;

			if (umpireStanceType == ConstBaseballScene.UmpireStanceType.Scissor)
			{
				assetIndex = (int)ConstBaseballScene.UmpireClType.Hit_Scissors;
			}
			else
			{
				assetIndex = (int)ConstBaseballScene.UmpireClType.Hit;
			}

			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}

		/// <summary>
		/// The side comes from the x of the modified pitching course: 6 or more selects the LA
		/// variant and anything lower the RA variant, so x = 6.0 gives LA and x = 5.9 gives RA.
		/// Scissor takes the scissor enum's R_Pass_Ball variants, other stances the slot enum's
		/// Pass_Ball variants, and the initial index is always overwritten.
		/// </summary>
		private void WildPitch(Dictionary<string, string> dict, BaseballScenePrecompiledData precompiledData)
		{
			Vector2 course = precompiledData.modifiedPitchingCourse;

			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_ACT_9];
			int assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_LA;

			if (umpireStanceType == ConstBaseballScene.UmpireStanceType.Scissor)
			{
				if (course.x >= 6f)
				{
					assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_LA;
				}
				else
				{
					assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_RA;
				}
			}
			else
			{
				if (course.x >= 6f)
				{
					assetIndex = (int)ConstBaseballScene.UmpireSlotAct9Type.Pass_Ball_LA;
				}
				else
				{
					assetIndex = (int)ConstBaseballScene.UmpireSlotAct9Type.Pass_Ball_RA;
				}
			}

			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}

		/// <summary>
		/// Applies the same stance and course.x &gt;= 6 rule as WildPitch to the U_ACT_9 clip.
		/// </summary>
		private void PassBall(Dictionary<string, string> dict, BaseballScenePrecompiledData precompiledData)
		{
			Vector2 course = precompiledData.modifiedPitchingCourse;

			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_ACT_9];
			int assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_LA;

			if (umpireStanceType == ConstBaseballScene.UmpireStanceType.Scissor)
			{
				if (course.x >= 6f)
				{
					assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_LA;
				}
				else
				{
					assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_RA;
				}
			}
			else
			{
				if (course.x >= 6f)
				{
					assetIndex = (int)ConstBaseballScene.UmpireSlotAct9Type.Pass_Ball_LA;
				}
				else
				{
					assetIndex = (int)ConstBaseballScene.UmpireSlotAct9Type.Pass_Ball_RA;
				}
			}

			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
		
		/// <summary>
		/// Same selection as WildPitch and PassBall, for an uncaught third strike.
		/// </summary>
		private void UncaughtThirdStrike(Dictionary<string, string> dict, BaseballScenePrecompiledData precompiledData)
		{
			Vector2 course = precompiledData.modifiedPitchingCourse;

			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_ACT_9];
			int assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_LA;

			if (umpireStanceType == ConstBaseballScene.UmpireStanceType.Scissor)
			{
				if (course.x >= 6f)
				{
					assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_LA;
				}
				else
				{
					assetIndex = (int)ConstBaseballScene.UmpireScissorAct9Type.R_Pass_Ball_RA;
				}
			}
			else
			{
				if (course.x >= 6f)
				{
					assetIndex = (int)ConstBaseballScene.UmpireSlotAct9Type.Pass_Ball_LA;
				}
				else
				{
					assetIndex = (int)ConstBaseballScene.UmpireSlotAct9Type.Pass_Ball_RA;
				}
			}

			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}

		/// <summary>
		/// Picks the U_CL strikeout variant from stance, swing and the batter's concrete strike
		/// side. A NoSwing strikeout uses a named variant per side, while a swing uses a raw index
		/// drawn from a range. StrikeOut_Front remains only when the stance matches none of the
		/// three cases.
		/// </summary>
		private void StrikeOut(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
			int assetIndex = (int)ConstBaseballScene.UmpireClType.StrikeOut_Front;
			RightAndLeft batterStrikeType = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo).GetConcreteStrikesType();
			
			switch (umpireStanceType)
			{
				case ConstBaseballScene.UmpireStanceType.Scissor:
					if (atbatData.SwingType == ConstBaseballScene.SwingType.NoSwing)
					{
						if (batterStrikeType == RightAndLeft.RIGHT)
						{
							assetIndex = (int)ConstBaseballScene.UmpireClType.StrikeOut_Back_RA;
						}
						else
						{
							assetIndex = (int)ConstBaseballScene.UmpireClType.StrikeOut_Back_LA;
						}
					}
					else
					{
						// The swinging variant is a raw index, not an enum member, drawn from
						// BaseballRandom with bounds 14 and 17 under the "UmpireCallOut" tag.
						assetIndex = BaseballRandom.Range(14, 17, "UmpireCallOut");
					}
					break;

				case ConstBaseballScene.UmpireStanceType.Slot:
					if (atbatData.SwingType == ConstBaseballScene.SwingType.NoSwing)
					{
						if (batterStrikeType == RightAndLeft.RIGHT)
						{
							assetIndex = (int)ConstBaseballScene.UmpireClType.StrikeOut_OutSide_1;
						}
						else
						{
							assetIndex = (int)ConstBaseballScene.UmpireClType.StrikeOut_OutSide_2;
						}
					}
					else
					{
						// Slot draws its swinging index from the same tag with bounds 22 and 25.
						assetIndex = BaseballRandom.Range(22, 25, "UmpireCallOut");
					}
					break;

				case ConstBaseballScene.UmpireStanceType.SlotSwastika:
					if (atbatData.SwingType == ConstBaseballScene.SwingType.NoSwing)
					{
						if (batterStrikeType == RightAndLeft.RIGHT)
						{
							assetIndex = (int)ConstBaseballScene.UmpireClType.StrikeOut_RA_Witha;
						}
						else
						{
							assetIndex = (int)ConstBaseballScene.UmpireClType.StrikeOut_LA_Witha;
						}
					}
					else
					{
						// UnityEngine.Random.Range with int arguments excludes the upper bound, so
						// this yields 22, 23 or 24 from Unity's global generator.
						assetIndex = UnityEngine.Random.Range(22, 25);
					}
					break;
			}

            // Looked up after the switch so that every stance case, including the front fallback,
            // fills the same U_CL entry.
            BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_CL];
			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
		
		/// <summary>
		/// Always the Act_Both_Arms_1 safe call, whatever the stance or at-bat data.
		/// </summary>
		private void FieldingSafeCall(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			int assetIndex = (int)ConstBaseballScene.UmpireClSafeType.Act_Both_Arms_1;
			
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_CL_SAFE];
			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
		
		/// <summary>
		/// Always the Act_R_Arm_2 out call.
		/// </summary>
		private void FieldingOutCall(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			int assetIndex = (int)ConstBaseballScene.UmpireClOutType.Act_R_Arm_2;
			
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_CL_OUT];
			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
	}
}
