/*
 * Finds the first event on an animation clip whose string parameter equals the event type's enum
 * name, and returns null when nothing matches or the clip is null.
 */
namespace Zentenix
{
	using UnityEngine;

	public class AnimationClipUtility
	{
		public static AnimationEvent GetAnimationEvent(AnimationClip animationClip, BaseballEventMessage.MessageType eventType)
		{
			if (animationClip != null)
			{
				for (int i = 0; i < animationClip.events.Length; i++)
				{
					if (animationClip.events[i].stringParameter.Equals(eventType.ToString()))
					{
						return animationClip.events[i];
					}
				}
			}

			// ないので null;
			return null;
		}
	}
}
