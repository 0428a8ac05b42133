/*
 * Builds, for the batter of one at-bat scene, a map from each base animation clip name to the
 * asset path that should replace it. GetPair fills the map in a fixed order: the stance act, an
 * optional pinch-hitter clip, the set and take-back clips, then a swing or bunt clip, then a clip
 * chosen by the pitch/bat result. The choices read the batter's PlayerSpec (custom clip paths,
 * batting form, concrete batting side), the pitch course, the scene hash, the shared situation
 * flags, and both BaseballRandom and UnityEngine.Random. Every step writes through Dictionary.Add,
 * so if two steps produce the same original clip name the call throws ArgumentException.
 */
using Zentenix.Define.Player;

namespace Zentenix
{
	/// <summary>
	/// Batter-side implementation of IBaseballAnimationOverride; it holds no state besides the clip
	/// table, so one instance can serve any number of at-bats.
	/// </summary>
	public class BaseballAnimationOverrideBatter : IBaseballAnimationOverride
	{
		/// <summary>
		/// Clip table indexed by ConstAnimationClipName constants; each ClipInfo gives the original
		/// clip name used as the map key and, through GetAssetPath(index), one of its override
		/// assets. It must be assigned before GetPair is called.
		/// </summary>
		public BaseballAnimationOverrideClip animationOverrideClip;
		/// <summary>
		/// Returns a new dictionary on each call; the caller owns it. Scene types, swing types or
		/// results with no matching case simply add fewer entries.
		/// </summary>
		public System.Collections.Generic.Dictionary<string, string> GetPair(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
		{
			// The spec is looked up again inside most helpers rather than passed down, so each
			// helper reads the same batter through the proxy.
			PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			// A null or empty custom path on the spec means the batter has no personal clip and a
			// clip from the table is used instead.
			string actClipPath = playerSpec.BattingAct;
			string setClipPath = playerSpec.BattingSet;
			string takeBackClipPath = playerSpec.BattingTb;
			if (string.IsNullOrEmpty(actClipPath))
			{
				BaseballAnimationOverrideClip.ClipInfo actClip = this.animationOverrideClip[ConstAnimationClipName.B_STD_ACT];
				// The index is drawn over the act clip's override list, so adding entries to that
				// list widens the pick without code changes; the clip name constant is passed as
				// the third argument.
				int clipIndex = BaseballRandom.Range(0, actClip.overrideClipName.Count, ConstAnimationClipName.B_STD_ACT);
				dictionary.Add(actClip.originalClipName, actClip.GetAssetPath(clipIndex));
			}
			else
			{
				// A custom path is stored as-is, bypassing GetAssetPath, so it must already be a
				// usable asset path.
				BaseballAnimationOverrideClip.ClipInfo actClip = this.animationOverrideClip[ConstAnimationClipName.B_STD_ACT];
				dictionary.Add(actClip.originalClipName, actClipPath);
			}
			// Only a batter switch adds the pinch-hitter clip; other switch types leave it out of
			// the map.
			if (atbatData.SwitchType == global::Zentenix.Baseball.ConstBaseballScene.SwitchType.Batter)
			{
				BaseballAnimationOverrideClip.ClipInfo pinchHitterClip = this.animationOverrideClip[ConstAnimationClipName.B_SHARED_ACT_PH];
				// The hash picks the variant without randomness: an even hash gives variant 1, an
				// odd one variant 0. A negative odd hash yields -1 here, not 0, so it also takes
				// variant 0.
				if (atbatData.SceneHash % 2 == 0)
				{
					dictionary.Add(pinchHitterClip.originalClipName, pinchHitterClip.GetAssetPath(1));
				}
				else
				{
					dictionary.Add(pinchHitterClip.originalClipName, pinchHitterClip.GetAssetPath(0));
				}
			}
			// One form index feeds both the set and take-back clips so the two stay from the same
			// form; it is computed even when both clips are custom.
			int index = playerSpec.BattingForm.ConvertTo();
			if (string.IsNullOrEmpty(setClipPath))
			{
				BaseballAnimationOverrideClip.ClipInfo setClip = this.animationOverrideClip[ConstAnimationClipName.B_SET];
				dictionary.Add(setClip.originalClipName, setClip.GetAssetPath(index));
			}
			else
			{
				BaseballAnimationOverrideClip.ClipInfo setClip = this.animationOverrideClip[ConstAnimationClipName.B_SET];
				dictionary.Add(setClip.originalClipName, setClipPath);
			}
			if (string.IsNullOrEmpty(takeBackClipPath))
			{
				BaseballAnimationOverrideClip.ClipInfo takeBackClip = this.animationOverrideClip[ConstAnimationClipName.B_TB];
				dictionary.Add(takeBackClip.originalClipName, takeBackClip.GetAssetPath(index));
			}
			else
			{
				BaseballAnimationOverrideClip.ClipInfo takeBackClip = this.animationOverrideClip[ConstAnimationClipName.B_TB];
				dictionary.Add(takeBackClip.originalClipName, takeBackClipPath);
			}
			// Swing types other than Swing and Bunt add no swing clip.
			switch (atbatData.SwingType)
			{
			case global::Zentenix.Baseball.ConstBaseballScene.SwingType.Swing:
				this.Swing(dictionary, atbatData, precompiledData);
				break;
			case global::Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt:
				this.Bunt(dictionary, atbatData);
				break;
			}
			// Results not listed here, such as batted balls, add no result clip; their animation
			// comes only from the swing clips above.
			switch (atbatData.PitBatResult)
			{
			case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.StrikeOut:
				this.StrikeOut(dictionary, atbatData, precompiledData);
				break;
			case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.UncaughtThirdStrike:
				this.UncaughtThirdStrike(dictionary, atbatData);
				break;
			case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.WildPitch:
				this.WildPitch(dictionary, atbatData);
				break;
			case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.Walk:
			case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.Intentional:
				this.Walk(dictionary, atbatData);
				break;
			case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.HitByPitch:
				this.HitByPitch(dictionary, atbatData, precompiledData);
				break;
			case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.Ball:
				this.Ball(dictionary, atbatData);
				break;
			case global::Zentenix.Baseball.ConstBaseballScene.PitBatType.Strike:
				this.Strike(dictionary, atbatData);
				break;
			}
			return dictionary;
		}
		/// <summary>
		/// Adds the swing clip for the pitch course, then exactly one finishing clip: a home-run
		/// clip, an opposite-side clip, or a follow-through chosen by fly, steal or course.
		/// </summary>
		private void Swing(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompileData)
		{
			PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
			BaseballAnimationOverrideClip.ClipInfo swingClip = this.animationOverrideClip[ConstAnimationClipName.B_BT_SW];
			// The course enum is cast straight to an index, so the swing clip's override list must
			// follow the enum's order.
			int courseIndex = (int)atbatData.GetPitchingCourseFromBatter(precompileData);
			dict.Add(swingClip.originalClipName, swingClip.GetAssetPath(courseIndex));
			if (BaseballSceneQuery.IsHRSwing(atbatData))
			{
				BaseballAnimationOverrideClip.ClipInfo hrClip = this.animationOverrideClip[ConstAnimationClipName.B_BT_HR];
				int hrCourseIndex = (int)atbatData.GetPitchingCourseFromBatter(precompileData);
				dict.Add(hrClip.originalClipName, hrClip.GetAssetPath(hrCourseIndex));
			}
			else
			{
				// A negative value means no opposite-side swing applies; zero or more is used
				// directly as the clip index.
				int oppositeSideSwing = BaseballSceneQuery.getOppositeSideSwing(atbatData);
				if (oppositeSideSwing >= 0)
				{
					BaseballAnimationOverrideClip.ClipInfo oppositeSideClip = this.animationOverrideClip[ConstAnimationClipName.B_BT_FT_CLEVERLY];
					string assetPath = oppositeSideClip.GetAssetPath(oppositeSideSwing);
					dict.Add(oppositeSideClip.originalClipName, assetPath);
				}
				else
				{
					BaseballAnimationOverrideClip.ClipInfo followThroughClip = this.animationOverrideClip[ConstAnimationClipName.B_BT_FT];
					// Infield foul flies use the fly indices 18 or 19 from
					// GetFlyAnimationClipIndex, picked by which side the batted ball lands on.
					if (BaseballSceneQuery.IsFoulFlyInfield(atbatData.BattedResultInfo))
					{
						int flyAnimationClipIndex = this.GetFlyAnimationClipIndex(precompileData.battedBallPosition);
						dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(flyAnimationClipIndex));
					}
					else
					{
						// A steal with no batted ball position uses fixed follow-through index 20.
						if (BaseballSceneQuery.IsSteal(atbatData) && atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.None)
						{
							dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(20));
						}
						else
						{
							// Follow-through indices are laid out in blocks of nine course
							// entries: Right batters use the first block, every other side adds 9,
							// so course 4 becomes 13.
							int followThroughIndex = (int)atbatData.GetPitchingCourseFromBatter(precompileData);
							RightAndLeft concreteStrikesType = playerSpec.GetConcreteStrikesType();
							if (concreteStrikesType != RightAndLeft.Right)
							{
								followThroughIndex += 9;
							}
							dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(followThroughIndex));
						}
					}
				}
			}
		}
		/// <summary>
		/// Adds two bunt clips: a take-back (0 for Right, 1 otherwise) and a follow-through picked
		/// by side and the wasted-squeeze flags.
		/// </summary>
		private void Bunt(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
			RightAndLeft concreteStrikesType = playerSpec.GetConcreteStrikesType();
			BaseballAnimationOverrideClip.ClipInfo takeBackClip = this.animationOverrideClip[ConstAnimationClipName.B_BT_TB_BUNT];
			if (concreteStrikesType == RightAndLeft.Right)
			{
				dict.Add(takeBackClip.originalClipName, takeBackClip.GetAssetPath(0));
			}
			else
			{
				dict.Add(takeBackClip.originalClipName, takeBackClip.GetAssetPath(1));
			}
			// situationFlag is static shared state, so the bunt clip depends on flags set
			// elsewhere for the current situation, not on atbatData.
			bool isWastedSqueeze = (BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_WASTED_SQUEEZE_MASK) != 0;
			BaseballAnimationOverrideClip.ClipInfo followThroughClip = this.animationOverrideClip[ConstAnimationClipName.B_BT_FT_BUNT];
			// Follow-through indices: Right normal 0, other side normal 1; with a wasted squeeze,
			// Right takes 2 when the F bit is set and 3 when not, the other side 4 and 5.
			if (concreteStrikesType == RightAndLeft.Right)
			{
				if (isWastedSqueeze)
				{
					if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_WASTED_SQUEEZE_F) != 0)
					{
						dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(2));
					}
					else
					{
						dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(3));
					}
				}
				else
				{
					dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(0));
				}
			}
			else if (isWastedSqueeze)
			{
				if ((BaseballScenePersistentData.situationFlag & BaseballScenePersistentData.SITUATION_FLAG_WASTED_SQUEEZE_F) != 0)
				{
					dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(4));
				}
				else
				{
					dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(5));
				}
			}
			else
			{
				dict.Add(followThroughClip.originalClipName, followThroughClip.GetAssetPath(1));
			}
		}
		/// <summary>
		/// Picks the strikeout clip by swing type: a swinging strikeout, a missed bunt, or a called
		/// strikeout for any other swing type.
		/// </summary>
		private void StrikeOut(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
		{
			PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
			RightAndLeft concreteStrikesType = playerSpec.GetConcreteStrikesType();
			if (atbatData.SwingType == global::Zentenix.Baseball.ConstBaseballScene.SwingType.Swing)
			{
				BaseballAnimationOverrideClip.ClipInfo swingingClip = this.animationOverrideClip[ConstAnimationClipName.B_KS];
				int courseIndex = (int)atbatData.GetPitchingCourseFromBatter(precompiledData);
				// Courses 0 to 2 with a breaking ball other than Straight or Bound get the extra
				// block starting at 18 about half the time, decided by the hash: course 1 with
				// hash 12345 gives 2345 < 5000 and index 19. A negative hash always has a
				// remainder below 5000 and takes this branch.
				if (courseIndex <= 2 && BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType != ConstBaseballCommon.BreakingBallType.Straight && BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType != ConstBaseballCommon.BreakingBallType.Bound && atbatData.SceneHash % 10000 < 5000)
				{
					courseIndex += 18;
				}
				else if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
				{
					// For a Bound pitch the course collapses to 2 when it is 5 or less and to 8
					// above that, before the side offset is applied.
					if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
					{
						if (courseIndex <= 5)
						{
							courseIndex = 2;
						}
						else
						{
							courseIndex = 8;
						}
					}
					// On the home side, Right batters take the second block of nine; on the away
					// side the offset is reversed, so an away left-hander with a Bound pitch at
					// course 7 ends at 8 + 9 = 17.
					if (concreteStrikesType == RightAndLeft.Right)
					{
						courseIndex += 9;
					}
				}
				else
				{
					if (BaseballPlaybackEngine.Instance.persistentData.ModifiedBreakingBallType == ConstBaseballCommon.BreakingBallType.Bound)
					{
						if (courseIndex <= 5)
						{
							courseIndex = 2;
						}
						else
						{
							courseIndex = 8;
						}
					}
					if (concreteStrikesType != RightAndLeft.Right)
					{
						courseIndex += 9;
					}
				}
				dict.Add(swingingClip.originalClipName, swingingClip.GetAssetPath(courseIndex));
			}
			else if (atbatData.SwingType == global::Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt)
			{
				BaseballAnimationOverrideClip.ClipInfo missedBuntClip = this.animationOverrideClip[ConstAnimationClipName.B_FAN_BUNT];
				// A squeeze play, or a hash whose last two digits are 70 or more, uses the
				// course-based missed-bunt clips 0 to 4; a negative hash never reaches 70, so
				// without a squeeze it falls to the side-based clips.
				if (atbatData.IsSqueezePlay || atbatData.SceneHash % 100 >= 70)
				{
					// Course values outside the nine listed add no missed-bunt clip at all.
					switch (atbatData.GetPitchingCourseFromBatter(precompiledData))
					{
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.OM:
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.OL:
						dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(0));
						break;
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.OH:
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.MH:
						dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(1));
						break;
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.MM:
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.ML:
						dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(2));
						break;
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.IH:
						dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(3));
						break;
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.IM:
					case global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.IL:
						dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(4));
						break;
					}
				}
				else if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
				{
					// Side-based missed-bunt indices: home Right 6, home other 8, away Right 5,
					// away other 7, the same table MissedBunt uses.
					if (concreteStrikesType == RightAndLeft.Right)
					{
						dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(6));
					}
					else
					{
						dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(8));
					}
				}
				else if (concreteStrikesType == RightAndLeft.Right)
				{
					dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(5));
				}
				else
				{
					dict.Add(missedBuntClip.originalClipName, missedBuntClip.GetAssetPath(7));
				}
			}
			else
			{
				// Called strikeouts draw from one pair of indices, 0 to 1 or 2 to 3; which pair a
				// Right batter gets flips between home and away.
				BaseballAnimationOverrideClip.ClipInfo calledClip = this.animationOverrideClip[ConstAnimationClipName.B_KL_F];
				if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
				{
					int index = (concreteStrikesType == RightAndLeft.Right) ? BaseballRandom.Range(2, 4, ConstAnimationClipName.B_KL_F) : BaseballRandom.Range(0, 2, ConstAnimationClipName.B_KL_F);
					dict.Add(calledClip.originalClipName, calledClip.GetAssetPath(index));
				}
				else
				{
					int index = (concreteStrikesType == RightAndLeft.Right) ? BaseballRandom.Range(0, 2, ConstAnimationClipName.B_KL_F) : BaseballRandom.Range(2, 4, ConstAnimationClipName.B_KL_F);
					dict.Add(calledClip.originalClipName, calledClip.GetAssetPath(index));
				}
			}
		}
		/// <summary>
		/// Uses the called-strikeout table too, at indices 5 for Right and 4 otherwise, past the
		/// ranges drawn by StrikeOut.
		/// </summary>
		private void UncaughtThirdStrike(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
			BaseballAnimationOverrideClip.ClipInfo clipInfo = this.animationOverrideClip[ConstAnimationClipName.B_KL_F];
			RightAndLeft concreteStrikesType = playerSpec.GetConcreteStrikesType();
			if (concreteStrikesType == RightAndLeft.Right)
			{
				dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(5));
			}
			else
			{
				dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(4));
			}
		}
		/// <summary>
		/// A wild pitch draws its clip from the pitch-reaction table starting at index 0, with 3 as
		/// the upper argument of the draw; HitByPitch uses indices 3 to 5 of the same table.
		/// </summary>
		private void WildPitch(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			BaseballAnimationOverrideClip.ClipInfo clipInfo = this.animationOverrideClip[ConstAnimationClipName.B_IPB];
			int index = BaseballRandom.Range(0, 3, ConstAnimationClipName.B_IPB);
			dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(index));
		}
		/// <summary>
		/// Picks one walk clip by priority: the tech check with a random pass first, then elbow
		/// guard, then shin guard, then a side- and team-based random pick.
		/// </summary>
		private void Walk(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
			int index = 2;
			// The threshold 700 is passed to the query as it stands, and the clip for a batter who
			// passes it is kept only when the random value exceeds 0.4, about 60 percent of the
			// time.
			bool isOverTech = BaseballSceneQuery.IsOverTech(700, atbatData);
			RightAndLeft concreteStrikesType = playerSpec.GetConcreteStrikesType();
			if (isOverTech && global::UnityEngine.Random.value > 0.4f)
			{
				if (concreteStrikesType == RightAndLeft.Right)
				{
					index = 8;
				}
				else
				{
					index = 9;
				}
			}
			else if (playerSpec.ElbowCap != ElbowPadType.None)
			{
				// An elbow guard is checked before a shin guard, so a batter wearing both gets
				// clip 7.
				index = 7;
			}
			else if (playerSpec.ShinGuard != ShinGuardType.None)
			{
				index = 6;
			}
			else if (concreteStrikesType == RightAndLeft.Right)
			{
				// These picks use UnityEngine.Random rather than BaseballRandom; a Right batter
				// gets clip 2 or, by team side, 0 for home and 1 for away.
				if (global::UnityEngine.Random.value > 0.5f)
				{
					index = 2;
				}
				else
				{
					index = ((atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home) ? 0 : 1);
				}
			}
			else if (global::UnityEngine.Random.value > 0.5f)
			{
				// Non-Right batters mirror that choice with clip 5, or 4 for home and 3 for away.
				index = 5;
			}
			else
			{
				index = ((atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home) ? 4 : 3);
			}
			BaseballAnimationOverrideClip.ClipInfo clipInfo = this.animationOverrideClip[ConstAnimationClipName.B_BB];
			dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(index));
		}
		/// <summary>
		/// The IL, ML and OL courses share clip 5 of the pitch-reaction table whatever the side;
		/// any other course picks 4 for Right and 3 otherwise.
		/// </summary>
		private void HitByPitch(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
		{
			global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse pitchingCourseFromBatter = atbatData.GetPitchingCourseFromBatter(precompiledData);
			if (pitchingCourseFromBatter == global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.IL || pitchingCourseFromBatter == global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.ML || pitchingCourseFromBatter == global::Zentenix.Baseball.ConstBaseballScene.PitchingCourse.OL)
			{
				BaseballAnimationOverrideClip.ClipInfo clipInfo = this.animationOverrideClip[ConstAnimationClipName.B_IPB];
				dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(5));
			}
			else
			{
				PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
				RightAndLeft concreteStrikesType = playerSpec.GetConcreteStrikesType();
				if (concreteStrikesType == RightAndLeft.Right)
				{
					BaseballAnimationOverrideClip.ClipInfo clipInfo = this.animationOverrideClip[ConstAnimationClipName.B_IPB];
					dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(4));
				}
				else
				{
					BaseballAnimationOverrideClip.ClipInfo clipInfo = this.animationOverrideClip[ConstAnimationClipName.B_IPB];
					dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(3));
				}
			}
		}
		/// <summary>
		/// A ball adds a clip only when the batter bunted; any other swing type leaves the result
		/// clip out.
		/// </summary>
		private void Ball(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			if (atbatData.SwingType == global::Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt)
			{
				this.MissedBunt(dict, atbatData);
			}
		}
		/// <summary>
		/// Same rule as Ball: a strike adds a clip only for a bunt attempt.
		/// </summary>
		private void Strike(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			if (atbatData.SwingType == global::Zentenix.Baseball.ConstBaseballScene.SwingType.Bunt)
			{
				this.MissedBunt(dict, atbatData);
			}
		}
		/// <summary>
		/// Only Pitbat scenes get a missed-bunt clip; a squeeze play always takes index 1,
		/// otherwise the side-based indices match the non-squeeze branch of StrikeOut.
		/// </summary>
		private void MissedBunt(System.Collections.Generic.Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			if (atbatData.SceneType == global::Zentenix.Baseball.ConstBaseballScene.SceneType.Pitbat)
			{
				BaseballAnimationOverrideClip.ClipInfo clipInfo = this.animationOverrideClip[ConstAnimationClipName.B_FAN_BUNT];
				PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Batter.PersonalInfo);
				RightAndLeft concreteStrikesType = playerSpec.GetConcreteStrikesType();
				if (atbatData.IsSqueezePlay)
				{
					dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(1));
				}
				else if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Home)
				{
					if (concreteStrikesType == RightAndLeft.Right)
					{
						dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(6));
					}
					else
					{
						dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(8));
					}
				}
				else if (concreteStrikesType == RightAndLeft.Right)
				{
					dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(5));
				}
				else
				{
					dict.Add(clipInfo.originalClipName, clipInfo.GetAssetPath(7));
				}
			}
		}
		/// <summary>
		/// Returns 18 when the ball position has a positive x component and 19 when x is zero or
		/// negative, since the dot with Vector3.right is just target.x.
		/// </summary>
		private int GetFlyAnimationClipIndex(global::UnityEngine.Vector3 target)
		{
			int clipIndex = 19;
			if (global::UnityEngine.Vector3.Dot(target, global::UnityEngine.Vector3.right) > 0f)
			{
				clipIndex = 18;
			}
			return clipIndex;
		}
	}
}
