/*
 * Static helpers over Unity PlayerPrefs, with each entry stored under the name of a Key member.
 * Flags are stored as the ints 1 and 0, and any other value, or an absent key, reads as disabled.
 * Every setter saves to disk immediately.
 */
using UnityEngine;

namespace Zentenix {
	public class BaseballPlayerPrefs : MonoBehaviour {
		public enum Key {
			NightGameEnable,
			MobileEnable,
			MobileStadiumEnforced,
			Timescale,
			TinyResult,
			AlwaysTineResult,
			SceneLoopMode,
			DebugSceneId,
			ShowFixSeconds
		}

		public static bool IsEnable(Key key) {
			return UnityEngine.PlayerPrefs.GetInt(key.ToString(), 0) == 1;
		}
		/// <summary>
		/// Also shows the change in BaseballMessageBox when one exists and logs it, for example
		/// "TinyResult =&gt; Enable".
		/// </summary>
		public static void Set(Key key, bool enable) {
			UnityEngine.PlayerPrefs.SetInt(key.ToString(), enable ? 1 : 0);
			UnityEngine.PlayerPrefs.Save();
			if(BaseballMessageBox.Instance != null) {
				BaseballMessageBox.Instance.DrawText = string.Format("{0} => {1}\n", key.ToString(), enable ? "Enable" : "Disable");
			}
			Debug.Log(string.Format("{0} => {1}\n", key.ToString(), enable ? "Enable" : "Disable"));
		}
		/// <summary>
		/// Reads then writes, so a key that was never set becomes enabled.
		/// </summary>
		public static void Toggle(Key key) {
			Set(key, !IsEnable(key));
		}
		public static void SetFloat(Key key, float val) {
			UnityEngine.PlayerPrefs.SetFloat(key.ToString(), val);
			UnityEngine.PlayerPrefs.Save();
		}
		/// <summary>
		/// A missing key reads as 0.0f here and as an empty string in GetString.
		/// </summary>
		public static float GetFloat(Key key) {
			return UnityEngine.PlayerPrefs.GetFloat(key.ToString(), 0.0f);
		}
		public static void SetString(Key key, string val) {
			UnityEngine.PlayerPrefs.SetString(key.ToString(), val);
			UnityEngine.PlayerPrefs.Save();
		}
		public static string GetString(Key key) {
			return UnityEngine.PlayerPrefs.GetString(key.ToString(), string.Empty);
		}
	}
}
