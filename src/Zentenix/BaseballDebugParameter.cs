/*
 * Debug settings asset that groups override blocks for ball control, pitcher and batter
 * animations, takeback timing and release times. The pitcher and batter blocks can name clips
 * either by an assigned AnimationClip or by a string. Their getters use the clip when
 * animationClipEnabled is set and the clip exists, otherwise the string when cardIdEnabled is set
 * and the string is non-null, and otherwise return an empty string or zero.
 */
using UnityEngine;
using Zentenix;
using Zentenix.Baseball;

namespace Zentenix
{
public class BaseballDebugParameter : ScriptableObject
{
	[System.Serializable]
	public class BallControlledData
	{
		public bool isOverride;
		[Range(0f,1f)]
		public float speedRatio;
		/// <summary>
		/// The Inspector caps blendRatio at 0.9, while speedRatio may reach 1.
		/// </summary>
		[Range(0f,0.9f)]
		public float blendRatio;
	}
	
	[System.Serializable]
	public class PitcherPersonalAnimationData
	{
		/// <summary>
		/// True when either source is enabled, even if the matching clip or string is null, so the
		/// name getters can still return empty while this reports an override.
		/// </summary>
		public bool IsOverride{ get { return animationClipEnabled || cardIdEnabled; } }
		
		public string TrwWuClipName {
			get {
				if(animationClipEnabled && trwWu != null){ return trwWu.name; }
				if(cardIdEnabled && trwWuStr != null){ return trwWuStr; }
				return string.Empty;
			}
		}
		public string TrwSpClipName {
			get {
				if(animationClipEnabled && trwSp != null){ return trwSp.name; }
				if(cardIdEnabled && trwSpStr != null){ return trwSpStr; }
				return string.Empty;
			}
		}
		
		public float WuReleaseTime {
			get {
				// Release time follows the same source choice as the clip name; for example, with
				// both flags on, trwWu null and trwWuStr set, this returns wuStrReleaseTime.
				if(animationClipEnabled && trwWu != null){ return wuReleaseTime; }
				if(cardIdEnabled && trwWuStr != null){ return wuStrReleaseTime; }
				return 0f;
			}
		}
		public float SpReleaseTime {
			get {
				if(animationClipEnabled && trwSp != null){ return spReleaseTime; }
				if(cardIdEnabled && trwSpStr != null){ return spStrReleaseTime; }
				return 0f;
			}
		}
		
		/// <summary>
		/// HideInInspector keeps these public fields out of the default Inspector; they are still
		/// serialized with the asset.
		/// </summary>
		[HideInInspector] public bool          animationClipEnabled;
		[HideInInspector] public AnimationClip trwWu;
		[HideInInspector] public AnimationClip trwSp;
		
		[HideInInspector] public float      wuReleaseTime;
		[HideInInspector] public float      spReleaseTime;
		
    	[HideInInspector] public bool       cardIdEnabled;
		[HideInInspector] public int        cardId;
		
		[HideInInspector] public string     trwWuStr;
		[HideInInspector] public string     trwSpStr;
		[HideInInspector] public float      wuStrReleaseTime;
		[HideInInspector] public float      spStrReleaseTime;
	}
	
	[System.Serializable]
	public class BatterPersonalAnimationData
	{
		public bool IsOverride{ get { return animationClipEnabled || cardIdEnabled; } }
		public string ActClipName {
			get {
				// Batter clip names use the same order: the assigned clip first, then the string,
				// else empty.
				if(animationClipEnabled && act != null){ return act.name; }
				if(cardIdEnabled && actStr != null){ return actStr; }
				return string.Empty;
			}
		}
		public string SetClipName {
			get {
				if(animationClipEnabled && set != null){ return set.name; }
				if(cardIdEnabled && setStr != null){ return setStr; }
				return string.Empty;
			}
		}
		public string TbClipName {
			get {
				if(animationClipEnabled && takeback != null){ return takeback.name; }
				if(cardIdEnabled && takebackStr != null){ return takebackStr; }
				return string.Empty;
			}
		}
		
		[HideInInspector] public bool          animationClipEnabled;
		[HideInInspector] public AnimationClip act;
		[HideInInspector] public AnimationClip set;
		[HideInInspector] public AnimationClip takeback;
		
    	[HideInInspector] public bool          cardIdEnabled;
		[HideInInspector] public int           cardId;
		
		[HideInInspector] public string        actStr;
		[HideInInspector] public string        setStr;
		[HideInInspector] public string        takebackStr;
	}
	
	[System.Serializable]
	public class TakebackAnimationData
	{
		public bool isOverride;
		public float time;
		
		/// <summary>
		/// normalizedTime is limited to 0–1 by the Range attribute, while time has no such limit.
		/// </summary>
		public bool isOverrideNormalizedTime;
		[Range(0f,1f)]
		public float normalizedTime;
		
		public int baseSpeed;
		public int maxSpeed;
	}
	
	[System.Serializable]
	public class ReleaseTimeData
	{
		public bool isOverride;
		public float windupTime;
		public float setupTime;
	}
	
	public BallControlledData           ballControlledData;
	public PitcherPersonalAnimationData pitcherPersonalAnimationData;
	public BatterPersonalAnimationData  batterPersonalAnimationData;
	public TakebackAnimationData        takebackAnimationData;
	public ReleaseTimeData              releaseTimeData;
	
}
}
