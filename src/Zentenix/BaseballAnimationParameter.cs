using UnityEngine;
using System.Collections.Generic;
using Zentenix.Baseball;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Zentenix
{
	public class BaseballAnimationParameter : ScriptableObject
	{
		[System.Serializable]
		public class AnimationInfo
		{
			public string									animationName;
			public float									length;
			public float									moveDistance;
			public float									moveDistanceXY;
			public Vector3									moveDirectionXY;
			public float									totalMoveDistance;
			public float									animationSpeedParSeconds;
			public List<EventInfo>							eventInfo;
		}

		[System.Serializable]
		public class EventInfo
		{
			public string									eventName;
			public float									time;
			public float									moveDistance;
			public Vector3									moveOffset;
			public Vector3									globeOffset;
		}

		public List<AnimationInfo>							animationInfoListFielder;
		public List<AnimationInfo>							animationInfoListRunner;
		public List<AnimationInfo>							animationInfoListBatter;
		public List<AnimationInfo>							animationInfoListPitcher;
		public List<AnimationInfo>							animationInfoListCatcher;
		public List<AnimationInfo>							animationInfoListUmpire;
		public List<AnimationInfo>							animationInfoListBall;

		public static AnimationInfo GetAnimationInfo(List<AnimationInfo> list, string animationName)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i].animationName == animationName)
				{
					return list[i];
				}
			}

			return null;
		}

		public static EventInfo GetEventInfo(AnimationInfo animationInfo, string eventName)
		{
			for (int i = 0; i < animationInfo.eventInfo.Count; i++)
			{
				if (animationInfo.eventInfo[i].eventName == eventName)
				{
					return animationInfo.eventInfo[i];
				}
			}
			
			return null;
		}
	
	}
}
