/*
 * Holds, per original clip name, a list of replacement clip asset paths, one per index, reachable
 * by list position or by original name. Name lookup builds a dictionary from innerData on first
 * use and keeps it, so later edits to innerData are not seen by name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// バットを切り替えた際に入れ替えるAnimationClipをデータ化したアセット。
	/// BaseballAnimationOverrideクラスで使われる。
	/// </summary>
	public class BaseballAnimationOverrideClip : ScriptableObject
	{
		[System.Serializable]
		public class ClipInfo
		{
			public string originalClipName;
			public List<string> overrideClipName;

			/// <summary>
			/// バットに合わせたClipのAssetパスを返す。
			/// </summary>
			/// <returns>The asset path.</returns>
			/// <param name="index">Index.</param>
			public string GetAssetPath(int index)
			{
				// A negative index passes this check, and the list indexer then throws
				// ArgumentOutOfRangeException.
				if (index < overrideClipName.Count) {
					return overrideClipName [index];
				}

				throw new System.IndexOutOfRangeException("Please check animation_override_clip.xls.");
			}
		}

		private Dictionary<string, ClipInfo> innerDict;

		/// <summary>
		/// 内部データ。
		/// </summary>
		public List<ClipInfo> innerData = new List<ClipInfo>();

		/// <summary>
		/// リストの番号指定でアクセスする。
		/// </summary>
		public ClipInfo this[int index] {
			get { return innerData[index]; }
		} 

		/// <summary>
		/// 名前検索でアクセスする。
		/// 遅めなので気をつけて。
		/// </summary>
		public ClipInfo this[string clipname] {
			get {
				if(innerDict == null) {
					MakeDictionary();
				}
				// An unknown name logs an error and yields null, so callers must check the result.
				if(innerDict.ContainsKey(clipname)) {
					return innerDict[clipname];
				}
				Debug.LogError("not found clipname[ " + clipname + " ].");
				return null;
			}
		}

		private void MakeDictionary() {
			innerDict = new Dictionary<string, ClipInfo>();
			foreach(ClipInfo info in innerData) {
				// A duplicate originalClipName makes Add throw ArgumentException.
				innerDict.Add(info.originalClipName, info);
			}
		}
	}
}
