/*
 * ScriptableObject listing animation event data per clip name: message type, timing, and a hand
 * position and rotation. GetEventInfo builds a lookup dictionary on its first call, logs duplicate
 * clip names and keeps the first entry, and returns null for unknown clips.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 野球アニメーションイベント情報リストクラス.
	/// </summary>
	public class BaseballAnimationEventInfoList : ScriptableObject
	{
		//////////////////////////////////////////////////////
		// data

		/// <summary>
		/// アニメーションイベント情報.
		/// </summary>
		[System.Serializable]
		public class EventInfo
		{
			public string clipName;
			public BaseballEventMessage.MessageType messageType;
			public float time;
			public float length;

			/// <summary>
			/// Rightポジション.
			/// </summary>
			public Vector3 position;
			public Quaternion rotation;
			public Vector3 grabOffset;
			public bool worldSpace;

			/// <summary>
			/// ポジション取得.
			/// </summary>
			/// <param name="behavior"></param>
			/// <returns></returns>
			public Vector3 GetPosition(BaseballBehavior behavior)
			{
				// Mirrors the stored right-handed position across x for any other throw type. For
				// example, (0.2, 1, 0.5) becomes (-0.2, 1, 0.5).
				return (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.Right) ? position :
					new Vector3(-position.x, position.y, position.z);
			}
		} // EventInfo

		public List<EventInfo> eventInfo = new List<EventInfo>();

		//////////////////////////////////////////////////////
		// 内部変数

		Dictionary<string/*clipname*/, EventInfo> eventInfoDict;

		//////////////////////////////////////////////////////
		// ゲッター

		/// <summary>
		/// アニメーションイベント情報取得.
		/// </summary>
		/// <param name="clipName"></param>
		/// <returns></returns>
		public EventInfo GetEventInfo(string clipName)
		{
			// Built only once, so entries added to eventInfo after the first lookup are never
			// found.
			if (eventInfoDict == null)
			{
				eventInfoDict = new Dictionary<string, EventInfo>();
				foreach (EventInfo ev in eventInfo)
				{
					if (eventInfoDict.ContainsKey(ev.clipName))
					{
						Debug.LogError(string.Format("key[ {0} ] already exists.", ev.clipName));
					}
					else
					{
						eventInfoDict.Add(ev.clipName, ev);
					}
				}
			}

			return eventInfoDict.ContainsKey(clipName) ? eventInfoDict[clipName] : null;
		}
	} // BaseballAnimationEventInfoList
} // Zentenix
