/*
 * Builds the base umpire's clip override table for one at-bat. GetPair creates an empty
 * dictionary, then five helpers each look up one clip in animationOverrideClip and add its
 * originalClipName mapped to the asset path for a chosen variant index. Only Idle varies between
 * calls, drawing its index from BaseballRandom, while the others always pick one fixed enum
 * variant. animationOverrideClip must be assigned before GetPair runs, and each helper must use a
 * different clip name, because Dictionary.Add throws on a repeated key.
 */
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballAnimationOverrideBaseUmpire : IBaseballAnimationOverride
	{
		/// <summary>
		/// Clip catalogue indexed by clip-name constants; each ClipInfo turns a variant index into
		/// the asset path stored as the dictionary value.
		/// </summary>
		public BaseballAnimationOverrideClip animationOverrideClip;
	
		public BaseballAnimationOverrideBaseUmpire()
		{
		}
		
		public Dictionary<string, string> GetPair(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
		{
			Dictionary<string, string> animationOverride = new Dictionary<string, string>();
			
			Idle(animationOverride, atbatData);
			Stance(animationOverride);
			BaseBatted(animationOverride, atbatData);
			FieldingSafeCall(animationOverride, atbatData);
            FieldingOutCall(animationOverride, atbatData);

            return animationOverride;
		}
		
		private void Idle(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
			// The index is drawn from BaseballRandom under the "UmpireIdle" tag and selects one of
			// the U_ACT variants.
			int assetIndex = BaseballRandom.Range(0, 2, "UmpireIdle");
            BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_ACT];
            dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
		
		private void Stance(Dictionary<string, string> dict)
		{
			int assetIndex = (int)ConstBaseballScene.UmpireBaseSetType.Define;

			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_SET];
			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
		
		private void BaseBatted(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_ACT_RUN_1];
			int assetIndex = (int)ConstBaseballScene.UmpireActRun1Type.Define;
			
			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
		
		private void FieldingSafeCall(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			int assetIndex = (int)ConstBaseballScene.UmpireClSafeType.Act_Both_Arms_1;
			
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_CL_SAFE];
			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
		
		private void FieldingOutCall(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
		{
			int assetIndex = (int)ConstBaseballScene.UmpireClOutType.Act_R_Arm_2;
			
			BaseballAnimationOverrideClip.ClipInfo animationClip = animationOverrideClip[ConstAnimationClipName.U_CL_OUT];
			dict.Add(animationClip.originalClipName, animationClip.GetAssetPath(assetIndex));
		}
	}
}
