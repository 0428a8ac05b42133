/*
 * Keeps BGM and SE volume and mute settings in static fields that are read from PlayerPrefs the
 * first time any getter or LoadMuteBgm runs. They are written back only when Save is called, and
 * setters change memory alone. Mute flags are stored as the ints MuteOff and MuteOn because
 * PlayerPrefs has no bool type.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 音量
	/// </summary>
	public static class SoundVolume
	{
		//Key定義
		public static string KeyVolumeBgm = "KeyVolumeBgm";
		public static string KeyVolumeSe = "KeyVolumeSe";
		public static string KeyMuteSe = "KeyMuteSe";
		public static string KeyMuteBgm = "KeyMuteBgm";
		//デフォルト音量
		public static float DefaultMasterVolume = 1.0f;
		public static float DefaultBgmVolume = 0.5f;
		public static float DefaultSeVolume = 0.75f;
		//マスター音量
		public static float Master = DefaultMasterVolume;
		public static int MuteOff = 0;
		public static int MuteOn = 1;

		#region ユーザー音量
		/// <summary>
		/// Bgm
		/// </summary>
		private static float currentBgm = DefaultBgmVolume;
		public static float Bgm
		{
			get
			{
				if (!IsInitialized)
				{
					Load();
				}
				return currentBgm;
			}
			set
			{
				currentBgm = value;
			}
		}
		/// <summary>
		/// SE
		/// </summary>
		private static float currentSe = DefaultSeVolume;
		public static float Se
		{
			get
			{
				if (!IsInitialized)
				{
					Load();
				}
				return currentSe;
			}
			set
			{
				currentSe = value;
			}
		}
		/// <summary>
		/// Only Load sets this, and it is never cleared, so each run reads PlayerPrefs in full at
		/// most once.
		/// </summary>
		private static bool IsInitialized = false;
		/// <summary>
		/// SEのミュート状態(true:ミュート)
		/// </summary>
		private static int currentMuteSe = MuteOff;
		public static bool IsMuteSe
		{
			get
			{
				if (!IsInitialized)
				{
					Load();
				}
				// Any stored int other than MuteOn, such as 2, reads as not muted.
				return (currentMuteSe == MuteOn);
			}
			set
			{
				currentMuteSe = value ? MuteOn : MuteOff;
			}
		}
		/// <summary>
		/// BGMのミュート状態(true:ミュート)
		/// </summary>
		private static int currentMuteBgm = MuteOff;
		public static bool IsMuteBgm
		{
			get
			{
				if (!IsInitialized)
				{
					Load();
				}
				return (currentMuteBgm == MuteOn);
			}
			set
			{
				currentMuteBgm = value ? MuteOn : MuteOff;
			}
		}
		#endregion
		/// <summary>
		/// ロード
		/// </summary>
		private static void Load()
		{
			// Each read below falls back to its default when the key is absent, so a first launch
			// gives Bgm 0.5 and Se 0.75, both unmuted.
			IsInitialized = true;
			currentBgm = PlayerPrefs.GetFloat(KeyVolumeBgm, DefaultBgmVolume);
			currentSe = PlayerPrefs.GetFloat(KeyVolumeSe, DefaultSeVolume);
			currentMuteBgm = PlayerPrefs.GetInt(KeyMuteBgm, MuteOff);
			currentMuteSe = PlayerPrefs.GetInt(KeyMuteSe, MuteOff);
		}

		/// <summary>
		/// Re-reads only the BGM mute flag and drops any unsaved in-memory value; on a first call,
		/// Load also reads the other settings.
		/// </summary>
		public static void LoadMuteBgm()
		{
			if (!IsInitialized)
			{
				Load();
			}
			currentMuteBgm = PlayerPrefs.GetInt(KeyMuteBgm, MuteOff);
		}

		/// <summary>
		/// セーブ
		/// </summary>
		public static void Save()
		{
			// PlayerPrefs.Save is not called here, so writing to disk follows Unity's own timing.
			PlayerPrefs.SetFloat(KeyVolumeBgm, currentBgm);
			PlayerPrefs.SetFloat(KeyVolumeSe, currentSe);
			PlayerPrefs.SetInt(KeyMuteBgm, currentMuteBgm);
			PlayerPrefs.SetInt(KeyMuteSe, currentMuteSe);
		}
	}
}
