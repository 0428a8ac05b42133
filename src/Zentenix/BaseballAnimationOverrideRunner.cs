/*
 * Builds the runner's clip override table for one at-bat. GetPair runs StartUp, TrunBase, StopBase
 * and HomeIn in that order, and only StopBase and HomeIn write into the dictionary. StopBase adds
 * round-stop and sliding-out variants that depend on the batted result, SceneHash and the runner
 * actions. HomeIn always adds exactly one R_HOMEIN variant chosen from the team side and the game
 * situation.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballAnimationOverrideRunner : IBaseballAnimationOverride
	{
		public BaseballAnimationOverrideClip animationOverrideClip;

		public BaseballAnimationOverrideRunner()
		{
		}

		public Dictionary<string, string> GetPair(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
		{
			Dictionary<string, string> animationOverride = new Dictionary<string, string>();

			StartUp(atbatData);
			TrunBase(atbatData);
			StopBase(animationOverride, atbatData);
			HomeIn(animationOverride, atbatData);

			return animationOverride;
		}

		private void StartUp(BaseballSceneAtBatData atbatData)
		{
		}
		
		private void TrunBase(BaseballSceneAtBatData atbatData)
		{
		}
		
		private void StopBase(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
            // Only a hit gets round-stop overrides, picked deterministically from SceneHash: 7
            // gives 7 % 3 = 1 (Straight for stop 2) and 7 % 2 = 1 (Straight for stop 3), while 6
            // gives remainders 0 and 0 and adds neither. C# % keeps the sign, so a hash of -5
            // gives -2 and -1 and adds nothing.
            if (atbatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Hit)
			{
				BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.R_ROUND_STOP_2];
				
				if (atbatData.SceneHash % 3 == 1)
				{
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerRoundStop2Type.Straight));
				}
				else if (atbatData.SceneHash % 3 == 2)
                {
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerRoundStop2Type.Curve));
				}
				
				BaseballAnimationOverrideClip.ClipInfo animationClip3 = animationOverrideClip[ConstAnimationClipName.R_ROUND_STOP_3];
                
				if (atbatData.SceneHash % 2 == 1)
				{
					dict.Add(animationClip3.originalClipName, animationClip3.GetAssetPath((int)ConstBaseballScene.RunnerRoundStop3Type.Straight));
				}
			}
			
			// Runs for every batted result. Only the first runner with the Foot_R_SLD_5 slide
			// produces the sliding-out override; the break stops a second match from calling Add
			// with the same key, which would throw.
			for (int i = 0; i < atbatData.runnerActionInfoList.Count; i++)
			{
				if (atbatData.runnerActionInfoList[i].SlidingType == ConstBaseballCommon.SlidingType.Foot_R_SLD_5)
				{
					BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.R_SLIDING_OUT];
					
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerScissorFootSlidingOutType.N_Attitude));
					break;
				}
			}
		}

		private void HomeIn(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.R_HOMEIN];

			// Away uses the Center variants and any other side the Edge variants; within each, the
			// just-home-in check wins over isReversal, and the front-facing variant is the
			// fallback.
			if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Away)
			{
				if (BaseballSceneQuery.IsJustHomeIn(atbatData))
				{
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerHomeInType.Winning_Taekwon_Suction_Center));
				}
				else if (atbatData.isReversal)
				{
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerHomeInType.Winning_Scissor_Jump_Center));
				}
				else
				{
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerHomeInType.Winning_Front_Facing_Center));
				}
			}
			else
			{
				if (BaseballSceneQuery.IsJustHomeIn(atbatData))
				{
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerHomeInType.Winning_Taekwon_Suction_Edge));
				}
				else if (atbatData.isReversal)
				{
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerHomeInType.Winning_Scissor_Jump_Edge));
				}
				else
				{
					dict.Add(animationClip.originalClipName, animationClip.GetAssetPath((int)ConstBaseballScene.RunnerHomeInType.Winning_Front_Facing_Edge));
				}
			}
		}
	}
}
