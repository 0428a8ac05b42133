using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 野球標準アニメーションListクラス.
	/// </summary>
	public class BaseballAnimationDefaultClipList : ScriptableObject
	{
		//////////////////////////////////////////////////////
		// data

		/// <summary>
		/// 状態.
		/// </summary>
		[System.Serializable]
		public class State
		{
			public int fullPathHash;	// フルパスハッシュ値
			public string stateName;	// 状態名
			public string clipName;	// クップ名
		}

		public List<State> states = new List<State>();

		/// <summary>
		/// 状態Dictionary
		/// </summary>
		Dictionary<int/*fullPathHash*/, State> dict;

		//////////////////////////////////////////////////////
		// インタフェース

		/// <summary>
		/// フルパスハッシュからクリップネームに変換.
		/// </summary>
		/// <param name="fullPathHash"></param>
		/// <returns></returns>
		public string StateHashToClipName(int fullPathHash)
		{
			// The lookup is built lazily on the first call, and later changes to states are not
			// seen. A duplicate fullPathHash in states makes Add throw.
			if (dict == null)
			{
				dict = new Dictionary<int/*statehash*/, State>();
				foreach (State state in states)
				{
					dict.Add(state.fullPathHash, state);
				}
			}

			// 存在しなかったら、空文字列を返す
			if (dict.ContainsKey(fullPathHash))
			{
				return dict[fullPathHash].clipName;
			}
			else
			{
				// An unknown hash gives an empty string, not null.
				return string.Empty;
			}
		}
	} // BaseballAnimationDefaultClipList
} // Zentenix
