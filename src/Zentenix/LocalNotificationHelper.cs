using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Local notifications of the app (ApplicationCore.Notifications): "BP / MP / AP / GP / stamina
	/// recovered", "trainer has come", "construction finished". Each kind is kept under a key with
	/// its time and message; every change re-registers all pending ones with the platform service
	/// (LocalNotificationService, which can only register and clear all). The player can switch
	/// each Setting off in the options; the choice is saved in PlayerPrefs.
	/// </summary>
	public class LocalNotificationHelper : MonoBehaviour
	{
		/// <summary>One entry per option row (0..6), in this order.</summary>
		public enum Setting
		{
			BP = 0,
			MP,
			AP,
			GP,
			Stamina,
			Trainer,
			Construction,
		}

		public enum NotifyKey
		{
			BP,
			MP,
			AP,
			GP,
			Stamina1,
			Stamina2,
			Trainer,
			Construction,
		}

		private const string SettingPrefKey = "LocalNotificationSetting";
		/// <summary>The platform service accepts actions up to 24 hours ahead.</summary>
		private static readonly TimeSpan MaxDelay = TimeSpan.FromHours(24);
		private const string ConstructionTextKey = "OPTION_NOTICE_CONSTRUCTION_COMPLETE";

		private readonly Dictionary<NotifyKey, KeyValuePair<DateTime, string>> pending = new Dictionary<NotifyKey, KeyValuePair<DateTime, string>>();
		private readonly bool[] enable = new bool[7];

		void Awake()
		{
			// 既定は全て有効
			int bits = PlayerPrefs.GetInt(SettingPrefKey, (1 << enable.Length) - 1);
			for (int i = 0; i < enable.Length; i++)
			{
				enable[i] = (bits & (1 << i)) != 0;
			}
		}

		static Setting SettingOf(NotifyKey key)
		{
			switch (key)
			{
				case NotifyKey.BP: return Setting.BP;
				case NotifyKey.MP: return Setting.MP;
				case NotifyKey.AP: return Setting.AP;
				case NotifyKey.GP: return Setting.GP;
				case NotifyKey.Stamina1:
				case NotifyKey.Stamina2: return Setting.Stamina;
				case NotifyKey.Trainer: return Setting.Trainer;
			}
			return Setting.Construction;
		}

		public bool IsEnable(Setting setting)
		{
			int i = (int)setting;
			return i >= 0 && i < enable.Length && enable[i];
		}

		public void SetEnable(Setting setting, bool isEnable)
		{
			int i = (int)setting;
			if (i >= 0 && i < enable.Length)
			{
				enable[i] = isEnable;
				Register();
			}
		}

		public void SaveSetting()
		{
			int bits = 0;
			for (int i = 0; i < enable.Length; i++)
			{
				if (enable[i]) bits |= 1 << i;
			}
			PlayerPrefs.SetInt(SettingPrefKey, bits);
			PlayerPrefs.Save();
		}

		/// <summary>Notifies after the given seconds.</summary>
		public void Set(NotifyKey key, long seconds, string text)
		{
			Put(key, seconds, -1, text);
		}

		/// <summary>Notifies after the remaining time given as text ("hh:mm:ss" etc.).</summary>
		public void Set(NotifyKey key, string remainingTime, string text)
		{
			Put(key, (long)TimeUtility.StrToTimeSpan(remainingTime).TotalSeconds, -1, text);
		}

		/// <summary>Notifies after the given seconds unless the event has ended by then (endAt: end date).</summary>
		public void Set(NotifyKey key, long seconds, string endAt, string text)
		{
			long untilEnd = -1;
			DateTime end;
			if (!string.IsNullOrEmpty(endAt) && DateTime.TryParse(endAt, CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
			{
				untilEnd = Math.Max(0L, (long)(end - DateTime.Now).TotalSeconds);
			}
			Put(key, seconds, untilEnd, text);
		}

		/// <summary>Notifies after the given seconds unless the event ends earlier (endAt: seconds until the end).</summary>
		public void Set(NotifyKey key, long seconds, long endAt, string text)
		{
			Put(key, seconds, Math.Max(0L, endAt), text);
		}

		/// <summary>Construction: one notification when the last running task of the home town completes.</summary>
		public void Set(List<TaskInfo> tasks)
		{
			long latest = 0;
			if (tasks != null)
			{
				foreach (var task in tasks)
				{
					long remain = (long)TimeUtility.StrToTimeSpan(task.compTime).TotalSeconds;
					if (remain > latest) latest = remain;
				}
			}
			if (latest <= 0)
			{
				Reset(NotifyKey.Construction);
				return;
			}
			Put(NotifyKey.Construction, latest, -1, MonoBehaviourSingleton<TextManager>.Instance.GetText(ConstructionTextKey));
		}

		public void Reset(NotifyKey key)
		{
			if (pending.Remove(key))
			{
				Register();
			}
		}

		/// <summary>An owner level-up fills BP and MP again, so their recovery notices are dropped.</summary>
		public void ResetOnOwnerLevelup()
		{
			bool removed = pending.Remove(NotifyKey.BP);
			removed |= pending.Remove(NotifyKey.MP);
			if (removed)
			{
				Register();
			}
		}

		void Put(NotifyKey key, long seconds, long untilEnd, string text)
		{
			// 回復済み、またはイベント終了後なら通知しない
			if (seconds <= 0 || (untilEnd >= 0 && seconds > untilEnd))
			{
				Reset(key);
				return;
			}
			pending[key] = new KeyValuePair<DateTime, string>(DateTime.Now.AddSeconds(seconds), text);
			Register();
		}

		/// <summary>Registers every pending, enabled and future notification anew.</summary>
		void Register()
		{
			if (Application.platform != RuntimePlatform.Android)
			{
				return;
			}
			var service = LocalNotificationService.Instance;
			service.ClearAllLocalNotifications();
			DateTime now = DateTime.Now;
			foreach (var pair in pending)
			{
				if (!IsEnable(SettingOf(pair.Key))) continue;
				TimeSpan delay = pair.Value.Key - now;
				if (delay <= TimeSpan.Zero || delay > MaxDelay) continue;
				service.RegisterLocalNotification(pair.Value.Key, pair.Value.Value);
			}
		}
	}
}
