/*
 * Keeps animation clips by clip name so lookups return null when a name is absent. SetCache swaps
 * in a whole dictionary, AddCache merges one in, and ClearCache empties the cache before waiting
 * for Resources.UnloadUnusedAssets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 野球場にいるキャラの再生を行っているアニメーションクリップをキャッシュするクラス。
	/// ステージに移動した場合にクリップのキャッシュが消えていアニメーションが再生されないケースを修正するために作成。
	/// </summary>
	public class BaseballAnimationClipCache : MonoBehaviour
	{
		Dictionary<string, AnimationClip> animationResourceDict = new Dictionary<string, AnimationClip>();

		public void SetCache(Dictionary<string, AnimationClip> dict)
		{
			// Stores the caller's dictionary itself, so later AddCache or ClearCache calls change
			// that same object.
			animationResourceDict = dict;
		}

		public void AddCache(Dictionary<string, AnimationClip> dict)
		{
			foreach (var pair in dict)
			{
				// Dictionary.Add throws on a clip name that is already cached.
				animationResourceDict.Add(pair.Key, pair.Value);
			}
		}

		public bool Contains(string clipName)
		{
			return (animationResourceDict != null) ? animationResourceDict.ContainsKey(clipName) : false;
		}

		public AnimationClip GetClip(string clipName)
		{
			return (animationResourceDict != null && animationResourceDict.ContainsKey(clipName)) ? animationResourceDict[clipName] : null;
		}

		public IEnumerator ClearCache()
		{
			if (animationResourceDict != null)
			{
				animationResourceDict.Clear();
			}
			yield return Resources.UnloadUnusedAssets();
		}
	}
}
