using System.Collections;
using Zentenix.Scout;

namespace Zentenix
{
public partial class ScoutAnimationManager
{
	/// <summary>
	/// スカウト件数に合わせたパック演出: one card opens the 1PACK effect, several cards the 10PACK
	/// effect. A skip in the 10PACK effect is kept in resultWindowState, so the mini-card result
	/// that follows knows of it.
	/// </summary>
	private IEnumerator CoTypeScoutAnimStart()
	{
		if (hitInfoObjects.Count > 1)
		{
			yield return StartCoroutine(TenPackScout(isSkip =>
			{
				if (isSkip)
				{
					resultWindowState = ScoutResultState.Skip;
				}
			}));
		}
		else
		{
			yield return StartCoroutine(OnePackScout(hitInfoObjects[0]));
		}
	}
}
}
